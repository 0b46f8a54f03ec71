/*
 * Carries one patient's details as mutable properties; nothing here checks the values or keeps
 * them consistent with each other.
 */
using System;

namespace FightDiabetes.Models.DBModels
{
    public class PatientInfo
    {
        public int Id { get; set; }
        public string NameOfPatient { get; set; }
        /// <summary>
        /// Age is stored apart from DateOfBirth, so the two can disagree.
        /// </summary>
        public int AgeOfPatient { get; set; }
        public DateTime DateOfBirth { get; set; }
        public string Sex { get; set; }
        public string MobileNo { get; set; }
        public string EmailId { get; set; }
        public bool AnonymousUseProfile { get; set; }
        public string RemarksAboutPatient { get; set; }
        public string PatientAddedOn { get; set; }
        public string ReferredBy { get; set; }
        public string PatientAddress { get; set; }
    }
}
