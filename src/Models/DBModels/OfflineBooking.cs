/*
 * Records one offline appointment, tying a patient through PatientInfoId to a chamber through
 * ChamberInfosId, with a text status, the booked date and time, and a prescription reference.
 */
using System;

namespace FightDiabetes.Models.DBModels
{
    public class OfflineBooking
    {
        public int Id { get; set; }
        public int PatientInfoId { get; set; }
        public string BookingStatus { get; set; }
        public DateTime DateAndTime { get; set; }
        public string SufferingFrom { get; set; }
        public string AnyComments { get; set; }
        public string PrescriptionId { get; set; }
        public int ChamberInfosId { get; set; }
        public string BookingId { get; set; }
    }
}
