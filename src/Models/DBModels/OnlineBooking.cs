/*
 * Holds one booking record as plain settable properties, with no validation or logic of its own.
 */
using System;

namespace FightDiabetes.Models.DBModels
{
    public class OnlineBooking
    {
        public int Id { get; set; }
        public int PatientInfoId { get; set; }
        public string BookingStatus { get; set; }
        public DateTime DateAndTime { get; set; }
        public string SufferingFrom { get; set; }
        public string AnyComments { get; set; }
        /// <summary>
        /// PrescriptionId is a non-nullable int, so an unset value reads as zero.
        /// </summary>
        public int PrescriptionId { get; set; }
        public string BookingId { get; set; }
    }
}
