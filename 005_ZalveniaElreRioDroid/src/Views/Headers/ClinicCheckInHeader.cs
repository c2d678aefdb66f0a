using System;
using System.Collections.Generic;
using Android.Content;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Views.Headers
{
    /// <summary>
    /// Title header of the clinic check-in, with a button that looks for clinics again.
    /// </summary>
    public class ClinicCheckInHeader : TitleCommonHeader
    {
        public Action OnRefreshClinics { get; set; }

        public ClinicCheckInHeader(Context context) : base(context)
        {
            SetRightItems(new List<ZalveniaHeaderItem>
            {
                ZalveniaHeaderItem.CreateTextButton(context, "Refresh", () => OnRefreshClinics?.Invoke())
            });
        }
    }
}
