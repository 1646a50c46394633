/*
 * Lists a doctor's appointment slots under one header per calendar day and starts booking when a
 * slot's button is tapped. The constructor keeps the slots inside the requested date range and
 * indexes them by day in IndexedTableItems. Section counts, row counts, item lookup and day
 * headers all read that dictionary, or the dates array copied from its keys, by position. Each
 * bound row stores its slot as JSON on the Book button. The button handler reads the slot back,
 * requires a signed-in user and then opens the clinic or home appointment screen.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using HealthBooking.BL.EntityManagers;
using HealthBooking.Droid.Sections.Appointment;
using HealthBooking.Droid.Sections.SignIn;
using HealthBooking.Utilities;
using HealthBooking.Utilities.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Android;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using static Android.Support.V7.Widget.RecyclerView;

namespace HealthBooking.Droid.Support.Adapters
{
	 public class DoctorProfileDetailAdapter : SectionedRecyclerViewAdapter<AppointmentData>
	{
        /// <summary>
        /// Keys are dates at midnight, and each list holds that day's slots in their input order.
        /// </summary>
        Dictionary<DateTime, List<AppointmentData>> IndexedTableItems;
        private Activity context;
        private DoctorData profile;
        /// <summary>
        /// The keys are copied once and the dictionary is never changed afterwards, so index n here
        /// names the same day as the n-th entry that GetItem and RowsInSection read.
        /// </summary>
        private DateTime[] dates;

        public DoctorProfileDetailAdapter(Activity context, DoctorData profile, List<AppointmentData> items, DateTime[] dateRange)
        {
            this.context = context;
            this.profile = profile;

            IndexedTableItems = new Dictionary<DateTime, List<AppointmentData>>();
            // The upper bound is the last date plus 22 hours, and both ends are inclusive. For a
            // range from Monday 00:00 to Wednesday 00:00, a Wednesday 21:30 slot is kept and a
            // 22:30 slot is dropped. dateRange needs at least one element, or the indexing throws.
            var range = new DateTime[]
            {
                dateRange[0],
                dateRange[dateRange.Length - 1].AddHours(22)
            };

            foreach (var item in items)
            {
                if (item.Date >= range[0] && item.Date <= range[range.Length - 1])
                {
                    // Dropping the time puts all slots on one calendar day under one key; days
                    // without slots in range get no section.
                    DateTime d = new DateTime(item.Date.Year, item.Date.Month, item.Date.Day);
                    if (IndexedTableItems.ContainsKey(d))
                    {
                        IndexedTableItems[d].Add(item);
                    }
                    else
                    {
                        IndexedTableItems.Add(d, new List<AppointmentData> { item });

                    }
                }
            }
            dates = IndexedTableItems.Keys.ToArray();
        }

        public override AppointmentData GetItem(IndexPath indexPath)
        {

            // ElementAt walks the dictionary from its start; a null ItemIndex falls back to the
            // day's first slot.
            return IndexedTableItems.ElementAt(indexPath.SectionIndex).Value[indexPath.ItemIndex.GetValueOrDefault()];
        }

        public override RecyclerView.ViewHolder OnCreateItemViewHolder(ViewGroup parent)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.lytProfileDetailAdapterItem, parent, false);

            return new ItemViewHolder(context, profile, itemView);
        }

        public override void OnBindItemViewHolder(RecyclerView.ViewHolder holder, IndexPath indexPath)
        {
            var viewHolder = holder as ItemViewHolder;

            var data = GetItem(indexPath);
            // The whole slot travels with the button as JSON in its Tag, so the click handler,
            // attached once per holder, books whichever slot the recycled row currently shows.
            var jsonSerialized = JsonConvert.SerializeObject(data);
            viewHolder.txtTime.Text = DateUtils.FormatDateTimeHourMinutes(data.Date);
            viewHolder.txtKm.Text = StringUtils.GetFormattedDistance(data.Distance);
            viewHolder.txtPrice.Text = data.Cost;
            viewHolder.txtSymbol.Text = data.Currency;
            viewHolder.btnBook.Tag = jsonSerialized;
        }

        public override bool ShowHeader
        {
            // Every day section gets a header.
            get { return true; }
        }

        public override int RowsInSection(int section)
        {
            var dt = IndexedTableItems.Keys.ElementAt(section);
            return IndexedTableItems[dt].Count();
        }

        public override int NumbersOfSections()
        {
            return IndexedTableItems.Count;
        }

        public override RecyclerView.ViewHolder OnCreateSectionViewHolder(ViewGroup parent)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.lytSectionAdapterItem, parent, false);
            return new SectionViewHolder(itemView);
        }

        public override void OnBindSectionViewHolder(RecyclerView.ViewHolder holder, int section)
        {
            var viewHolder = holder as SectionViewHolder;

            var dt = dates[section];
            var day = DateUtils.FormatWeekDay(dt);
            var date = DateUtils.FormatDateTimeDayMonth(dt);
            viewHolder.txtDay.Text = day;
            viewHolder.txtDate.Text = date;
        }

        internal class ItemViewHolder : RecyclerView.ViewHolder
        {
            private Activity context;
            private DoctorData profile;

            public TextView txtTime { get; set; }
            public TextView txtKm { get; set; }
            public TextView txtPrice { get; set; }
            public TextView txtSymbol { get; set; }
            public Button btnBook { get; set; }

            /// <summary>
            /// Every holder receives the same activity and doctor profile from the adapter, and the
            /// activity is used to start the booking and sign-in screens.
            /// </summary>
            public ItemViewHolder(Activity context, DoctorData profile, View itemView) : base(itemView)
            {
                this.context = context;
                this.profile = profile;

                txtTime = itemView.FindViewById<TextView>(Resource.Id.txtHourSlot);
                txtPrice = itemView.FindViewById<TextView>(Resource.Id.txtDetailPrice);
                txtKm = itemView.FindViewById<TextView>(Resource.Id.txtDistanceSlot);
                txtSymbol = itemView.FindViewById<TextView>(Resource.Id.txtDoctorPriceSymbolSlot);
                btnBook = itemView.FindViewById<Button>(Resource.Id.btnBook);
                btnBook.Click += BtnBook_Click;
            }

            private void BtnBook_Click(object sender, EventArgs e)
            {
                var appointmentJson = (string)(sender as Button).Tag;

                var appointment = JsonConvert.DeserializeObject<AppointmentData>(appointmentJson);
                // Without a signed-in user the sign-in screen opens and the tap ends here; nothing
                // in this class resumes the booking afterwards.
                var canBook = HandleSignedInUser(appointment.Type);
                if (!canBook)
                    return;

                // Clinic slots go to AppointmentActivity, and every other slot type goes to
                // HomeAppointmentActivity.
                if (appointment.Type == HealthBooking.BL.Enum.SlotType.Clinic)
                {
                    Book(appointment);
                }
                else
                {
                    BookHome(appointment);
                }
            }

            private void Book(AppointmentData data)
            {
                var intent = new Intent(context, typeof(AppointmentActivity));
                // The doctor and slot are passed as JSON strings under "Doctor" and "Appointment",
                // the same keys the home booking path uses.
                intent.PutExtra("Doctor", JsonConvert.SerializeObject(profile));
                intent.PutExtra("Appointment", JsonConvert.SerializeObject(data));
                // Both booking flows use the same request code, so the hosting activity's result
                // handler cannot tell them apart by code.
                context.StartActivityForResult(intent, Utils.AppCodes.REQUEST_APPOINTMENT_DETAIL);
            }

            private void BookHome(AppointmentData data)
            {
                var intent = new Intent(context, typeof(HomeAppointmentActivity));
                intent.PutExtra("Doctor", JsonConvert.SerializeObject(profile));
                intent.PutExtra("Appointment", JsonConvert.SerializeObject(data));
                context.StartActivityForResult(intent, Utils.AppCodes.REQUEST_APPOINTMENT_DETAIL);
            }

            private bool HandleSignedInUser(HealthBooking.BL.Enum.SlotType type)
            {
                // The slot type goes along as JSON under "DashboardType". ClearTop closes any
                // activities above an existing SignInHomeActivity in the task.
                if (!UserManager.Instance.HasActiveUser)
                {
                    var intent = new Intent(Application.Context, typeof(SignInHomeActivity));
                    intent.PutExtra("DashboardType", JsonConvert.SerializeObject(type));
                    intent.SetFlags(ActivityFlags.ClearTop);
                    context.StartActivity(intent);
                    return false;
                }
                return true;
            }
        }

        internal class SectionViewHolder : RecyclerView.ViewHolder
        {
            public TextView txtDate { get; set; }
            public TextView txtDay { get; set; }

            public SectionViewHolder(View itemView) : base(itemView)
            {
                txtDay = itemView.FindViewById<TextView>(Resource.Id.txtDay);
                txtDate = itemView.FindViewById<TextView>(Resource.Id.txtDate);
            }
        }
    }
}
