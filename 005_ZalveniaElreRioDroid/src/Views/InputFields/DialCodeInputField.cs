/*
 * A spinner field for choosing a country dial code from DialInfoManager's list, preselected to the
 * entry for DefaultPickerValue. The nested adapter is built from flag and country name strings,
 * and its GetView shows country name and dial code instead. CurrentDialInfo reads and writes the
 * selection by position in that same list, so the adapter and the manager must keep one order.
 */
namespace Zalvenia.ElreRio.Droid.Views.InputFields
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Android.Content;
	using Android.Support.V7.Widget;
	using Android.Util;
	using Android.Views;

	using Zalvenia.ElreRio.Core.Definition.Classes;
	using Zalvenia.ElreRio.Core.Helpers;
	using Zalvenia.ElreRio.Droid.Implementations;

	public class DialCodeInputField : InputField<Android.Widget.Spinner>
	{
		class Adapter : SimpleSpinnerAdapter
		{
			private readonly IEnumerable<DialInfo> _dialInfo;
			public Adapter(Context context, int itemResourceId, IEnumerable<DialInfo> data)
				: base(context, itemResourceId, data.Select(arg => arg.FlagEmoji + " " + arg.CountryName).ToArray())
			{
				_dialInfo = data;
			}

			public override View GetView(int position, View convertView, ViewGroup parent)
			{
				var dial = _dialInfo.ElementAt(position);
				// The item layout's root must be an AppCompatTextView; otherwise the cast yields
				// null.
				var editText = base.GetView(position, convertView, parent) as AppCompatTextView;
				// An entry with DialCode 65 shows as "CountryName (+65)".
				editText.Text = dial.CountryName + " (+" + dial.DialCode + ")";
				return editText;
			}
		}

		private const string DefaultPickerValue = "SG";
		private Adapter _adapter;

		public DialInfo CurrentDialInfo
		{
			get
			{
				// Maps the spinner's position back into the manager's list.
				return DialInfoManager.DialInfo.ElementAt(InputView.SelectedItemPosition);
			}

			set
			{
				// Looked up by country code; the selection is set only when the spinner already
				// exists.
				var index = DialInfoManager.IndexOf(value.CountryCode);
				if (InputView != null)
				{
					InputView.SetSelection(index);
				}
			}
		}

		public DialCodeInputField(Context context) 
			: base(context)
		{
			Initialize(context);
		}

		public DialCodeInputField(Context context, IAttributeSet attrs) 
			: base(context, attrs)
		{
			Initialize(context);
		}

		public DialCodeInputField(Context context, IAttributeSet attrs, int defStyleAttr) 
			: base(context, attrs, defStyleAttr)
		{
			Initialize(context);
		}

		private void Initialize(Context context)
		{
			// The same item layout is used for the closed spinner and for its dropdown rows.
			this._adapter = new Adapter(context, Resource.Layout.spinneritem_left_text, DialInfoManager.DialInfo);
			this._adapter.SetDropDownViewResource(Resource.Layout.spinneritem_left_text);
			InputView.Adapter = this._adapter;

			var index = DialInfoManager.IndexOf(DefaultPickerValue);
			InputView.SetSelection(index);
		}

		protected override Android.Widget.Spinner GetInputView(Context context)
		{
			var inputView = new AppCompatSpinner(context);
			return inputView;
		}
	}
}
