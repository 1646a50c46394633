/*
 * Holds a doctor and one offered slot for display: profile fields, comment count, rating, cost,
 * location, slot type, availability date, distance and wait times. The three constructors differ
 * in how they set AvailabilityDate and Distance. None of them sets MinWaitTime or MaxWaitTime,
 * which stay 0 until assigned.
 */
using HealthBooking.BL.Enum;
using HealthBooking.BL.Models.Appointements;
using Newtonsoft.Json;
using System;

namespace HealthBooking.Utilities.Models
{
    public class DoctorData
    {
        public String ID { set; get; }
        public String Name { set; get; }
        public String ImageURL { set; get; }
        public String Specialty { set; get; }
        public String[] Languages { set; get; }
        public int Comments { set; get; }
        public DateTime AvailabilityDate { set; get; }
        public float Rating { set; get; }
        public double Cost { set; get; }
        public Location Location { set; get; }
        public double Distance { set; get; }
        public SlotType Type { set; get; }    
        public int MinWaitTime { set; get; }
        public int MaxWaitTime { set; get; }

        public DoctorData(String ID, String Name, String ImageURL, String Specialty, String[] Languages, int Comments, float Rating, double Cost, Location Location, SlotType Type)
        {
            this.ID = ID;
            this.Name = Name;
            this.ImageURL = ImageURL;
            this.Specialty = Specialty;
            this.Languages = Languages;
            this.Comments = Comments;
            // DateTime.Now reads the device's local clock at the moment of construction, so two
            // objects built moments apart get slightly different dates.
            this.AvailabilityDate = DateTime.Now;
            this.Rating = Rating;
            this.Cost = Cost;
            this.Location = Location;
            this.Type = Type;
        }

        /// <summary>
        /// Leaves Distance at 0 until SetDistance or the setter assigns it.
        /// </summary>
        public DoctorData(String ID, String Name, String ImageURL, String Specialty, String[] Languages, int Comments, DateTime AvailabilityDate, float Rating, double Cost, Location Location, SlotType Type)
        {
            this.ID = ID;
            this.Name = Name;
            this.ImageURL = ImageURL;
            this.Specialty = Specialty;
            this.Languages = Languages;
            this.Comments = Comments;
            this.AvailabilityDate = AvailabilityDate;
            this.Rating = Rating;
            this.Cost = Cost;
            this.Location = Location;
            this.Type = Type;
        }

        /// <summary>
        /// Newtonsoft.Json uses this overload because of the attribute and matches JSON keys to
        /// parameter names. MinWaitTime and MaxWaitTime are filled only if the JSON carries them as
        /// separate keys.
        /// </summary>
        [JsonConstructor]
        public DoctorData(String ID, String Name, String ImageURL, String Specialty, String[] Languages, int Comments, DateTime AvailabilityDate, float Rating, double Cost, Location Location, double Distance, SlotType Type)
        {
            this.ID = ID;
            this.Name = Name;
            this.ImageURL = ImageURL;
            this.Specialty = Specialty;
            this.Languages = Languages;
            this.Comments = Comments;
            this.AvailabilityDate = AvailabilityDate;
            this.Rating = Rating;
            this.Cost = Cost;
            this.Location = Location;
            this.Distance = Distance;
            this.Type = Type;
        }

        /// <summary>
        /// Overwrites Distance whichever constructor built the object.
        /// </summary>
        public void SetDistance(double Distance)
        {
            this.Distance = Distance;
        }
    }
}
