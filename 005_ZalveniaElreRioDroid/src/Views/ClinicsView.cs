/*
 * Hosts a vertical RecyclerView over one ClinicsAdapter that lives as long as the view. The
 * adapter's item clicks are forwarded to ClinicItemListClicked, which is read at tap time, and
 * ReloadClinicList swaps in a new list.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Widget;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Droid.Views
{
    /// <summary>
    /// The list of clinics under the map; a tapped clinic goes to ClinicItemListClicked.
    /// </summary>
    public class ClinicsView : FrameLayout
    {
        private readonly ClinicsAdapter _adapter = new ClinicsAdapter();

        public Action<ClinicInfo> ClinicItemListClicked { get; set; }

        public Color HighlightColor
        {
            get => _adapter.HighlightColor;
            // Rows already on screen keep their old colour until the next reload rebinds them.
            set => _adapter.HighlightColor = value;
        }

        public ClinicsView(Context context) : base(context)
        {
            Initialize(context);
        }

        public ClinicsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        private void Initialize(Context context)
        {
            var recyclerView = new RecyclerView(context);
            recyclerView.SetLayoutManager(new LinearLayoutManager(context));
            recyclerView.SetAdapter(_adapter);
            _adapter.OnItemClick = clinic => ClinicItemListClicked?.Invoke(clinic);
            AddView(recyclerView);
        }

        public void ReloadClinicList(List<ClinicInfo> clinics)
        {
            // The list reference is held, not copied. NotifyDataSetChanged rebinds every row, and
            // a null list shows no rows.
            _adapter.Items = clinics;
            _adapter.NotifyDataSetChanged();
        }
    }
}
