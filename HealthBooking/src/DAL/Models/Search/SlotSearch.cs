/*
 * Holds one search hit, which joins a doctor's id, name, image, specialty, languages and integer
 * Rating and Comments values with one availability slot. The constructor's parameters share the
 * property names, so each this-qualified assignment copies its same-named argument.
 */
using HealthBooking.BL.Models.Appointements;

namespace HealthBooking.DAL.Models.Search
{
    public class SlotSearch
    {
        public string DoctorID { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
        public string Specialty { get; set; }
        public string[] Languages { get; set; }
        public int Rating { get; set; }
        public int Comments { get; set; }
        public AvailabilitySlot Slot { get; set; }

        public SlotSearch(string DoctorID, string Name, string Image, string Specialty, string[] Languages, int Rating, int Comments, AvailabilitySlot Slot)
        {
            this.DoctorID = DoctorID;
            this.Name = Name;
            this.Image = Image;
            this.Specialty = Specialty;
            this.Languages = Languages;
            this.Rating = Rating;
            this.Comments = Comments;
            this.Slot = Slot;
        }
    }
}
