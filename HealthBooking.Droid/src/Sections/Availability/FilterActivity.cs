/*
 * Lets the user narrow a list by four ranges (availability, cost, proximity, rating) and an urgent
 * switch, then saves the choice to Xamarin.Essentials Preferences and hands it back to the caller
 * as JSON extras. OnCreate reads any list and SlotType sent in the intent, and SetFilters then
 * takes the stored type and shapes the sliders. The slider events write each moved thumb back into
 * the shared filterData list by a fixed index. Save persists that list and the type, and returns
 * them under the same extra keys that OnCreate reads. Clean returns every range to its bounds.
 */
using System;
using System.Collections.Generic;
using Android.Widget;
using Newtonsoft.Json;
using Xamarin.RangeSlider.Common;
using HealthBooking.BL.Enum;
using HealthBooking.Droid.Models;
using Android.Support.V7.App;
using Android.OS;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Support.V7.Widget;
using Xamarin.Essentials;
using HealthBooking.Utilities;

namespace HealthBooking.Droid.Sections.Availability
{
    [Activity(Label = "AvailabilityActivity", Theme = "@style/HealthBooking.Base", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = Android.Views.SoftInput.AdjustResize)]
    public class FilterActivity : AppCompatActivity
    {
        /// <summary>
        /// The four range sliders are looked up once in OnCreate and are reused by SetFilters,
        /// ResetFilters and the value handlers.
        /// </summary>
        private Xamarin.RangeSlider.RangeSliderControl sliderAvailability;
        private Xamarin.RangeSlider.RangeSliderControl sliderCost;
        private Xamarin.RangeSlider.RangeSliderControl sliderProximity;
        private Xamarin.RangeSlider.RangeSliderControl sliderRating;
        
        /// <summary>
        /// Holds at least four entries in a fixed order: 0 availability, 1 cost, 2 proximity, 3
        /// rating. Every slider setup, change handler, label formatter and the save step relies on
        /// that order, so an intent list in any other order or with fewer items breaks them all.
        /// </summary>
        private List<FilterData> filterData;

        /// <summary>
        /// Saved as an int under "filter_type" and returned as JSON under "SlotType".
        /// </summary>
        private SlotType type = SlotType.NONE;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.ActivityCompanyFilter);

            sliderAvailability = FindViewById<Xamarin.RangeSlider.RangeSliderControl>(Resource.Id.availabilitySlider);
            sliderCost = FindViewById<Xamarin.RangeSlider.RangeSliderControl>(Resource.Id.costSlider);
            sliderProximity = FindViewById<Xamarin.RangeSlider.RangeSliderControl>(Resource.Id.proximitySlider);
            sliderRating = FindViewById<Xamarin.RangeSlider.RangeSliderControl>(Resource.Id.ratingSlider);

            ImageView imgCancel = FindViewById<ImageView>(Resource.Id.imgCancel);
            TextView cleanButton = FindViewById<TextView>(Resource.Id.tv_clean);
            Button saveButton = FindViewById<Button>(Resource.Id.btn_save);
            SwitchCompat switcher = FindViewById<SwitchCompat>(Resource.Id.urgentSwitch);

            // Each handler is attached once here, and the screen's behaviour after creation runs
            // only through these four events and the slider events.
            imgCancel.Click += ImgCancel_Click;
            cleanButton.Click += CleanButton_Click;
            saveButton.Click += SaveButton_Click;
            switcher.CheckedChange += UrgentSwitch_CheckedChange;
            
            // When the caller sends no "FilterData" extra, the list is null here and is built
            // in SetFilters.
            filterData = Intent.HasExtra("FilterData") ? JsonConvert.DeserializeObject<List<FilterData>>(Intent.GetStringExtra("FilterData")) : null;

            // The SlotType passed in is used only until SetFilters replaces it with the stored
            // "filter_type" value; without the extra it stays NONE.
            type = Intent.HasExtra("SlotType") ? JsonConvert.DeserializeObject<SlotType>(Intent.GetStringExtra("SlotType")) : type;
            
            // SetFilters must run after the sliders are found and after filterData and type are
            // taken from the intent, because it reads all three.
            SetFilters();

            // The switch shows on for URGENT only, as CheckedChange stores it. Setting it raises
            // CheckedChange, which then rewrites type to URGENT or NONE.
            switcher.Checked = type == SlotType.URGENT;
        }

        /// <summary>
        /// Applies the stored type, builds the default four-entry list when none arrived, and
        /// places every slider from that list.
        /// </summary>
        private void SetFilters()
        {
            // When nothing is stored, the type passed in stays.
            type = (SlotType)Preferences.Get("filter_type", (int)type);

            // These keys must match the ones in SaveButton_Click character for character, or a
            // saved value is never read back. When a key is missing, the AppUtils default is used.
            int filterMinAvalability = Preferences.Get("filter_min_avalability", AppUtils.DEFAULT_MIN_AVAILABILITY);
            int filterMaxAvalability = Preferences.Get("filter_max_avalability", AppUtils.DEFAULT_MAX_AVAILABILITY);
            int filterMinCost = Preferences.Get("filter_min_cost", AppUtils.DEFAULT_MIN_COST);
            int filterMaxCost = Preferences.Get("filter_max_cost", AppUtils.DEFAULT_MAX_COST);
            int filterMinProximity = Preferences.Get("filter_min_proximity", AppUtils.DEFAULT_MIN_PROXIMITY);
            int filterMaxProximity = Preferences.Get("filter_max_proximity", AppUtils.DEFAULT_MAX_PROXIMITY);
            int filterMinRating = Preferences.Get("filter_min_rating", AppUtils.DEFAULT_MIN_RATING);
            int filterMaxRating = Preferences.Get("filter_max_rating", AppUtils.DEFAULT_MAX_RATING);

            // A list that comes through the intent keeps its own Current values. The stored ranges
            // read above only seed a list that is built here.
            if (filterData == null)
            {
                // In each entry the AppUtils bounds come first and the stored lower and upper
                // values are the last two numbers. The final string is the unit that the label
                // formatters append.
                filterData = new List<FilterData>()
                {
                    new FilterData(Resources.GetString(Resource.String.AvailabilityTitle), AppUtils.DEFAULT_MIN_AVAILABILITY, AppUtils.DEFAULT_MAX_AVAILABILITY, AppUtils.DEFAULT_MIN_AVAILABILITY, AppUtils.DEFAULT_MAX_AVAILABILITY, filterMinAvalability, filterMaxAvalability, " h"),
                    new FilterData(Resources.GetString(Resource.String.CostTitle), AppUtils.DEFAULT_MIN_COST, AppUtils.DEFAULT_MAX_COST, AppUtils.DEFAULT_MIN_COST, AppUtils.DEFAULT_MAX_COST, filterMinCost, filterMaxCost, "€"),
                    new FilterData(Resources.GetString(Resource.String.ProximityTitle), AppUtils.DEFAULT_MIN_PROXIMITY, AppUtils.DEFAULT_MAX_PROXIMITY, AppUtils.DEFAULT_MIN_PROXIMITY, AppUtils.DEFAULT_MAX_PROXIMITY, filterMinProximity, filterMaxProximity, " Km"),
                    new FilterData(Resources.GetString(Resource.String.RatingTitle), AppUtils.DEFAULT_MIN_RATING, AppUtils.DEFAULT_MAX_RATING, AppUtils.DEFAULT_MIN_RATING, AppUtils.DEFAULT_MAX_RATING, filterMinRating, filterMaxRating, "")
                };
            }

            #region Setup Sliders
            // The bounds come from the Default values and the thumbs from the Current values.
            // StepValue 1 keeps the thumbs on whole numbers, which the int casts in the handlers
            // expect.
            sliderAvailability.SetRangeValues(filterData[0].DefaultLowerValue, filterData[0].DefaultUpperValue);
            sliderAvailability.SetSelectedMinValue(filterData[0].CurrentLowerValue);
            sliderAvailability.SetSelectedMaxValue(filterData[0].CurrentUpperValue);
            sliderAvailability.FormatLabel = FormatAvailabiltyLabel;
            sliderAvailability.StepValue = 1f;

            sliderCost.SetRangeValues(filterData[1].DefaultLowerValue, filterData[1].DefaultUpperValue);
            sliderCost.SetSelectedMinValue(filterData[1].CurrentLowerValue);
            sliderCost.SetSelectedMaxValue(filterData[1].CurrentUpperValue);
            sliderCost.FormatLabel = FormatCostLabel;
            sliderCost.StepValue = 1f;

            sliderProximity.SetRangeValues(filterData[2].DefaultLowerValue, filterData[2].DefaultUpperValue);
            sliderProximity.SetSelectedMinValue(filterData[2].CurrentLowerValue);
            sliderProximity.SetSelectedMaxValue(filterData[2].CurrentUpperValue);
            sliderProximity.FormatLabel = FormatProximityLabel;
            sliderProximity.StepValue = 1f;

            sliderRating.SetRangeValues(filterData[3].DefaultLowerValue, filterData[3].DefaultUpperValue);
            sliderRating.SetSelectedMinValue(filterData[3].CurrentLowerValue);
            sliderRating.SetSelectedMaxValue(filterData[3].CurrentUpperValue);
            sliderRating.FormatLabel = FormatRatingLabel;
            sliderRating.StepValue = 1f;

            #region Value Change Listeners

            // The listeners are attached only after the initial values are set, so setting up the
            // sliders writes nothing back into filterData through them.
            sliderAvailability.LowerValueChanged += SliderAvailability_LowerValueChanged;
            sliderAvailability.UpperValueChanged += SliderAvailability_UpperValueChanged;

            sliderCost.LowerValueChanged += SliderCost_LowerValueChanged;
            sliderCost.UpperValueChanged += SliderCost_UpperValueChanged;

            sliderProximity.LowerValueChanged += SliderProximity_LowerValueChanged;
            sliderProximity.UpperValueChanged += SliderProximity_UpperValueChanged;

            sliderRating.LowerValueChanged += SliderRating_LowerValueChanged;
            sliderRating.UpperValueChanged += SliderRating_UpperValueChanged;

            #endregion

            #endregion
        }

        /// <summary>
        /// Moves every slider to its full Default range and leaves filterData alone. It subscribes
        /// no listeners again, because SetFilters has already done that once.
        /// </summary>
        private void ResetFilters()
        {
            #region Setup Sliders
            sliderAvailability.SetRangeValues(filterData[0].DefaultLowerValue, filterData[0].DefaultUpperValue);
            sliderAvailability.SetSelectedMinValue(filterData[0].DefaultLowerValue);
            sliderAvailability.SetSelectedMaxValue(filterData[0].DefaultUpperValue);
            sliderAvailability.FormatLabel = FormatAvailabiltyLabel;
            sliderAvailability.StepValue = 1f;

            sliderCost.SetRangeValues(filterData[1].DefaultLowerValue, filterData[1].DefaultUpperValue);
            sliderCost.SetSelectedMinValue(filterData[1].DefaultLowerValue);
            sliderCost.SetSelectedMaxValue(filterData[1].DefaultUpperValue);
            sliderCost.FormatLabel = FormatCostLabel;
            sliderCost.StepValue = 1f;

            sliderProximity.SetRangeValues(filterData[2].DefaultLowerValue, filterData[2].DefaultUpperValue);
            sliderProximity.SetSelectedMinValue(filterData[2].DefaultLowerValue);
            sliderProximity.SetSelectedMaxValue(filterData[2].DefaultUpperValue);
            sliderProximity.FormatLabel = FormatProximityLabel;
            sliderProximity.StepValue = 1f;

            sliderRating.SetRangeValues(filterData[3].DefaultLowerValue, filterData[3].DefaultUpperValue);
            sliderRating.SetSelectedMinValue(filterData[3].DefaultLowerValue);
            sliderRating.SetSelectedMaxValue(filterData[3].DefaultUpperValue);
            sliderRating.FormatLabel = FormatRatingLabel;
            sliderRating.StepValue = 1f;

            #endregion
        }

        #region Slider Change Listeners

        /// <summary>
        /// Each change handler copies one thumb into the matching filterData entry. The cast to int
        /// drops any fraction, so 4.9 would become 4.
        /// </summary>
        private void SliderAvailability_UpperValueChanged(object sender, EventArgs e)
        {
            filterData[0].CurrentUpperValue = (int)sliderAvailability.GetSelectedMaxValue();
        }

        private void SliderAvailability_LowerValueChanged(object sender, EventArgs e)
        {
            filterData[0].CurrentLowerValue = (int)sliderAvailability.GetSelectedMinValue();
        }

        /// <summary>
        /// Appends the entry's unit to the thumb value. An availability of 12 shows as "12 h", a
        /// cost of 30 as "30€", and a rating as the bare number because its unit is empty.
        /// </summary>
        private string FormatAvailabiltyLabel(Thumb thumb, float val)
        {
            return val.ToString() + filterData[0].Format;
        }

        private void SliderCost_UpperValueChanged(object sender, EventArgs e)
        {
            filterData[1].CurrentUpperValue = (int)sliderCost.GetSelectedMaxValue();
        }

        private void SliderCost_LowerValueChanged(object sender, EventArgs e)
        {
            filterData[1].CurrentLowerValue = (int)sliderCost.GetSelectedMinValue();
        }

        private string FormatCostLabel(Thumb thumb, float val)
        {
            return val.ToString() + filterData[1].Format;
        }

        private void SliderProximity_UpperValueChanged(object sender, EventArgs e)
        {
            filterData[2].CurrentUpperValue = (int)sliderProximity.GetSelectedMaxValue();
        }

        private void SliderProximity_LowerValueChanged(object sender, EventArgs e)
        {
            filterData[2].CurrentLowerValue = (int)sliderProximity.GetSelectedMinValue();
        }

        private string FormatProximityLabel(Thumb thumb, float val)
        {
            return val.ToString() + filterData[2].Format;
        }

        private void SliderRating_UpperValueChanged(object sender, EventArgs e)
        {
            filterData[3].CurrentUpperValue = (int)sliderRating.GetSelectedMaxValue();
        }

        private void SliderRating_LowerValueChanged(object sender, EventArgs e)
        {
            filterData[3].CurrentLowerValue = (int)sliderRating.GetSelectedMinValue();
        }

        private string FormatRatingLabel(Thumb thumb, float val)
        {
            return val.ToString() + filterData[3].Format;
        }

        /// <summary>
        /// Also runs when OnCreate sets the switch, so the type that Save uses comes from here
        /// whenever the switch's state changes.
        /// </summary>
        private void UrgentSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Turning the switch off clears the type to NONE, whatever type was passed in; OnCreate
            // shows NONE as off.
            type = e.IsChecked ? SlotType.URGENT : SlotType.NONE;
        }

        #endregion

        #region Buttons Handlers
        private void SaveButton_Click(object sender, EventArgs e)
        {
            // For a HOMECARE type nothing is written to Preferences, yet the list and type are
            // still returned to the caller below.
            if (type != SlotType.HOMECARE)
            {
                Preferences.Set("filter_type", (int)type);

                if (filterData != null)
                {
                    Preferences.Set("filter_min_avalability", filterData[0].CurrentLowerValue);
                    Preferences.Set("filter_max_avalability", filterData[0].CurrentUpperValue);

                    Preferences.Set("filter_min_cost", filterData[1].CurrentLowerValue);
                    Preferences.Set("filter_max_cost", filterData[1].CurrentUpperValue);

                    Preferences.Set("filter_min_proximity", filterData[2].CurrentLowerValue);
                    Preferences.Set("filter_max_proximity", filterData[2].CurrentUpperValue);

                    Preferences.Set("filter_min_rating", filterData[3].CurrentLowerValue);
                    Preferences.Set("filter_max_rating", filterData[3].CurrentUpperValue);
                }
            }

            // The extras use the same keys and JSON form that OnCreate reads, so the caller can
            // send this result straight back in.
            Intent returnData = new Intent();
            returnData.PutExtra("FilterData", JsonConvert.SerializeObject(filterData));
            
            returnData.PutExtra("SlotType", JsonConvert.SerializeObject(type));
            // The caller receives these extras only on Result.Ok. Leaving through the cancel
            // button sets no result here.
            SetResult(Result.Ok, returnData);
            Finish();
        }

        private void CleanButton_Click(object sender, EventArgs e)
        {
            // Each entry resets its own values, and ResetFilters then moves the sliders. Neither
            // step touches the urgent switch or type, and nothing is saved until Save.
            foreach (FilterData d in filterData)
            {
                d.Reset();
            }

            ResetFilters();
        }

        /// <summary>
        /// Closes the screen as the Back key does, without saving anything.
        /// </summary>
        private void ImgCancel_Click(object sender, EventArgs e)
        {
            OnBackPressed();
        }

        #endregion
    }
}
