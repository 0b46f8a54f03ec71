/*
 * Holds one prescription record as plain settable properties with no behaviour of its own.
 */
using System;
using System.Web;

namespace FightDiabetes.Models.DBModels
{
    public class Prescription
    {
        public int Id { get; set; }
        public int PatientInfoId { get; set; }
        public string FileUrl { get; set; }
        public string SpecificComments { get; set; }
        /// <summary>
        /// An unset DateTime holds DateTime.MinValue.
        /// </summary>
        public DateTime PrescriptionDate { get; set; }
        public int ChamberInfoId { get; set; }
    }
}
