/*
 * Turns one QA question into a QuoteRequestQuestionsViewGroup. That group holds the answer input
 * view, the title of the section that will wrap it, whether that section's right button shows and
 * what it does, and any per-answer detail sections. Get dispatches on question.Type to one builder
 * per kind. Option builders deserialize AnswerJson into typed answer lists, feed them to a
 * CheckBoxGroup adapter, and wire the group's selection events to show or hide the matching detail
 * sections. Text and date builders read AnswerJson as the raw prior value, and
 * QuoteRequestQuestionsManager places the returned views into its container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Droid.Helpers;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;

namespace Zalvenia.ElreRio.Droid.Screens.QuoteRequest
{
    public static class QuoteRequestQuestionsFactory
    {
        public static QuoteRequestQuestionsViewGroup Get(Context context, QA question, INavigator navigator)
        {
            QuoteRequestQuestionsViewGroup resultView = null;
            // A type with no case leaves resultView null; the manager skips null results, so such
            // a question gets no view at all.
            switch (question.Type)
            {
                case QAType.Date:
                    resultView = GetDateQuestionView(context, question);                    
                    break;

                case QAType.Text:
                    resultView = GetTextQuestionView(context, question);
                    break;

                case QAType.TextNumeric:
                    resultView = GetTextQuestionView(context, question, true);
                    break;

                case QAType.BasicOption:
                    {
                        resultView = GetBasicQuestionView(context, question);
                        break;
                    }

                case QAType.VehicleOption:
                    {
                        resultView = GetVehicleQuestionView(context, question, navigator);
                        break;
                    }


                case QAType.HouseOption:
                    {
                        resultView = GetPropertyQuestionView(context, question, navigator);
                        break;
                    }

                // Both beneficiary variants share one builder.
                case QAType.BeneficiaryOption:
                case QAType.BeneficiaryOptionWhoNotTravelling:
                    {
                        resultView = GetBeneficiaryQuestionView(context, question, navigator);
                        break;
                    }
                
                case QAType.Attachments:
                    {
                        resultView = GetAttachmentsQuestionView(context, question);
                        break;
                    }
                case QAType.PDFAttachments:
                    {
                        resultView = GetAttachmentsPDFQuestionView(context, question);
                        break;
                    }
                case QAType.Notes:
                    {
                        resultView = GetNotesQuestionView(context, question);
                        break;
                    }
            }

            return resultView;
        }

        static QuoteRequestQuestionsViewGroup GetBeneficiaryQuestionView(Context context, QA question, INavigator navigator)
        { 
            // Multiple selection is the inverse of IsSingleChoice. QuestionId ties the view back
            // to its QA when answers are extracted later.
            var resultView = new CheckBoxGroup(context)
            {
                IsMultipleSelection = !question.IsSingleChoice,
                QuestionId = question.QAId
            };
            var answers = JsonConvert.DeserializeObject<List<BeneficiaryAnswerJson>>(question.AnswerJson);
            // An empty beneficiary list cannot be rendered, so it stops the whole build with an
            // exception.
            if (answers.Count == 0)
            {
                throw new Exception("You must have at least one beneficiary to create a quote request");
            }

            var adapter = new BeneficiaryOptionsCheckBoxGroupAdapter(context)
            {
                Data = answers
            };

            resultView.Adapter = adapter;

            // Detail sections are built from the same answers list as the adapter, so detail
            // section i matches checkbox position i, which the selection events depend on.
            var detailViews = GetDetailSections<BeneficiaryAnswerJson, Dependant>(context, answers, question.Title);
            SetQuestionSectionEvents(resultView, detailViews);

            // The right button opens the dependants profile screen. If the navigator is null, the
            // click does nothing.
            var allViews = new QuoteRequestQuestionsViewGroup()
            {
                SectionTitle = question.Title,
                RightButtonHidden = false,
                QuestionView = resultView,
                DetailViews = detailViews,
                RightButtonCallback = () => { navigator?.NavigateTo((int)ScreenKey.ProfileDependants, false); }
            };

            return allViews;
        }

        /// <summary>
        /// Same shape as the beneficiary builder, but with property answers and Property details,
        /// and a right button that leads to the property profile screen.
        /// </summary>
        static QuoteRequestQuestionsViewGroup GetPropertyQuestionView(Context context, QA question, INavigator navigator)
        {
            var resultView = new CheckBoxGroup(context)
            {
                IsMultipleSelection = !question.IsSingleChoice,
                QuestionId = question.QAId
            };
            var answers = JsonConvert.DeserializeObject<List<PropertyAnswerJson>>(question.AnswerJson);
            if (answers.Count == 0)
            {
                throw new Exception("You must have at least one property to create a quote request");
            }

            var adapter = new PropertyOptionsCheckBoxGroupAdapter(context)
            {
                Data = answers
            };

            resultView.Adapter = adapter;

            var detailViews = GetDetailSections<PropertyAnswerJson, Property>(context, answers, question.Title);
            SetQuestionSectionEvents(resultView, detailViews);

            var allViews = new QuoteRequestQuestionsViewGroup()
            {
                SectionTitle = question.Title,
                RightButtonHidden = false,
                QuestionView = resultView,
                DetailViews = detailViews,
                RightButtonCallback = () => { navigator?.NavigateTo((int)ScreenKey.ProfileProperty, false); }
            };

            return allViews;
        }

        /// <summary>
        /// Same shape again, for vehicles with Vehicle details, and a right button that opens the
        /// vehicle profile screen.
        /// </summary>
        static QuoteRequestQuestionsViewGroup GetVehicleQuestionView(Context context, QA question, INavigator navigator)
        {
            var resultView = new CheckBoxGroup(context)
            {
                IsMultipleSelection = !question.IsSingleChoice,
                QuestionId = question.QAId
            };
            var answers = JsonConvert.DeserializeObject<List<VehicleAnswerJson>>(question.AnswerJson);
            if (answers.Count == 0)
            {
                throw new Exception("You must have at least one vehicle to create a quote request");
            }

            var adapter = new VehicleOptionsCheckBoxGroupAdapter(context)
            {
                Data = answers
            };

            resultView.Adapter = adapter;

            var detailViews = GetDetailSections<VehicleAnswerJson, Vehicle>(context, answers, question.Title);
            SetQuestionSectionEvents(resultView, detailViews);

            var allViews = new QuoteRequestQuestionsViewGroup()
            {
                SectionTitle = question.Title,
                RightButtonHidden = false,
                QuestionView = resultView,
                DetailViews = detailViews,
                RightButtonCallback = () => { navigator?.NavigateTo((int)ScreenKey.ProfileVehicle, false); }
            };

            return allViews;

        }

        /// <summary>
        /// Builds one SectionView per answer, each showing the answer's Detail inside a
        /// SectionDetailsView. Titles number the sections from 1: a section name of "Vehicle" with
        /// two answers gives "Vehicle 1" and "Vehicle 2". The returned order must be kept, because
        /// selection events look sections up by position.
        /// </summary>
        static IEnumerable<SectionView> GetDetailSections<TModel,TDetailModel>(Context context, IEnumerable<TModel> answers, string sectionName) where TModel : IAnswerObject<TDetailModel> where TDetailModel : IAnswerDetailsObject
        {
            var result = new List<SectionView>();
            for (int i = 0; i < answers.Count(); i++)
            {
                var answer = answers.ElementAt(i);

                var view = new SectionDetailsView(context, answer.Detail);
                var detail = new SectionView(context)
                {
                    ContentView = view,
                    Title = $"{sectionName} {i + 1}"
                };
                // Detail sections never show a right button. Their starting visibility follows
                // IsChosen, so answers that are already chosen open expanded.
                detail.RightButton.Visibility = ViewStates.Gone;
                detail.Visibility = (!answer.IsChosen) ? ViewStates.Gone : ViewStates.Visible;               
                result.Add(detail);
            }
            return result;
        }

        /// <summary>
        /// The event argument is used as an index into detailSections: selecting position 1 shows
        /// the second detail section, and deselecting it hides that section again. The handlers
        /// capture detailSections and keep it alive for as long as the group holds them.
        /// </summary>
        static void SetQuestionSectionEvents(CheckBoxGroup checkboxGroup, IEnumerable<SectionView> detailSections)
        {
            checkboxGroup.OnItemSelected += (sender, e) =>
            {
                detailSections.ElementAt(e).Visibility = ViewStates.Visible;

            };

            checkboxGroup.OnItemDeselected += (sender, e) =>
            {
                detailSections.ElementAt(e).Visibility = ViewStates.Gone;
            };
        }

        static QuoteRequestQuestionsViewGroup GetBasicQuestionView(Context context, QA question)
        {
            var questionCheckboxView = new CheckBoxGroup(context)
            {
                IsMultipleSelection = !question.IsSingleChoice,
                QuestionId = question.QAId
            };
            // Basic options get no detail sections and no right button. Unlike the other option
            // builders, this one does not check for an empty answer list.
            var answers = JsonConvert.DeserializeObject<List<SimpleAnswerJson>>(question.AnswerJson);

            var checkboxAdapter = new BasicOptionsCheckBoxGroupAdapter(context)
            {
                Data = answers
            };

            questionCheckboxView.Adapter = checkboxAdapter;

            var allViews = new QuoteRequestQuestionsViewGroup()
            {
                SectionTitle = question.Title,
                RightButtonHidden = true,
                QuestionView = questionCheckboxView,
                DetailViews = new List<SectionView>()
            };

            return allViews;
        }

        static QuoteRequestQuestionsViewGroup GetTextQuestionView(Context context, QA question, bool isNumberic = false)
        {
            // AnswerJson is used here as plain prefilled text and is not parsed as JSON; a null or
            // empty value leaves the field blank.
            var textFilled = string.Empty;
            if (!string.IsNullOrEmpty(question.AnswerJson))
            {
                textFilled = question.AnswerJson;
            }

            var editText = new Views.QuoteRequest.EditText(context)
            {
                Text = textFilled,
                Hint = question.Title,
                QuestionId = question.QAId                
            };

            if (isNumberic)
            {
                // Numeric mode lets the user enter digits with a decimal point.
                editText.InputType = Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagDecimal;
            }
            editText.SetBackgroundColor(Color.White);

            var allViews = new QuoteRequestQuestionsViewGroup()
            {
                SectionTitle = question.Title,
                RightButtonHidden = true,
                QuestionView = editText,
                DetailViews = new List<SectionView>()
            };

            return allViews;
        }

        static QuoteRequestQuestionsViewGroup GetDateQuestionView(Context context, QA question)
        {
            // The date defaults to today. A stored answer is parsed with Convert.ToDateTime, which
            // uses the current culture and throws FormatException on text it cannot read.
            var initialDate = DateTime.Today;
            if (!string.IsNullOrEmpty(question.AnswerJson))
            {
                initialDate = Convert.ToDateTime(question.AnswerJson);
            }
            var dateInputedText = new DateEditText(context)
            {
                Value = initialDate,
                Hint = question.Title,
                QuestionId = question.QAId
            };

            dateInputedText.SetBackgroundColor(Color.White);

            var allViews = new QuoteRequestQuestionsViewGroup()
            {
                SectionTitle = question.Title,
                RightButtonHidden = true,
                QuestionView = dateInputedText,
                DetailViews = new List<SectionView>()
            };

            return allViews;
        }

        private static QuoteRequestQuestionsViewGroup GetAttachmentsQuestionView(Context context, QA question)
        {
            // Nothing is prefilled from AnswerJson here. The manager adds this view to the
            // container as is, without wrapping it in a SectionView.
            var attachmentView = new AttachmentSectionView(context)
            {
                Title = question.Title,
            };

            var allViews = new QuoteRequestQuestionsViewGroup()
            {
                SectionTitle = question.Title,
                RightButtonHidden = true,
                QuestionView = attachmentView,
                DetailViews = new List<SectionView>()
            };

            return allViews;
        }
        private static QuoteRequestQuestionsViewGroup GetAttachmentsPDFQuestionView(Context context, QA question)
        {
            // Same as the plain attachments builder, with OnlyPDF set on the view.
            var attachmentView = new AttachmentPDFSectionView(context)
            {
                Title = question.Title,
                OnlyPDF = true
            };

            var allViews = new QuoteRequestQuestionsViewGroup()
            {
                SectionTitle = question.Title,
                RightButtonHidden = true,
                QuestionView = attachmentView,
                DetailViews = new List<SectionView>()
            };

            return allViews;
        }

        private static QuoteRequestQuestionsViewGroup GetNotesQuestionView(Context context, QA question)
        {
            // Notes use a multi-line edit text three lines tall, in a box 100 dp high that fills
            // the parent's width, with a Done action on the keyboard. Nothing is prefilled from
            // AnswerJson, and no QuestionId is set.
            var mainView = new Android.Support.V7.Widget.AppCompatEditText(context);
            mainView.WithMultipleLineDescriptionStyle();
            mainView.SetLines(3);
            mainView.FocusableInTouchMode = true;
            mainView.ImeOptions = Android.Views.InputMethods.ImeAction.Done;
            mainView.SetRawInputType(Android.Text.InputTypes.ClassText);
            mainView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, (int)UnitConverter.ConvertDpToPx(context, 100));
            var allViews = new QuoteRequestQuestionsViewGroup()
            {
                SectionTitle = question.Title,
                RightButtonHidden = true,
                QuestionView = mainView,
                DetailViews = new List<SectionView>()
            };

            return allViews;
        }

    }
}
