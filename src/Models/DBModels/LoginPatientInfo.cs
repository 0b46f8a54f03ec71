/*
 * Holds a patient's profile and sign-in fields, covering contact details, password and security
 * code, with age and date of birth stored as two separate values.
 */
using System;

namespace FightDiabetes.Models.DBModels
{
    public class LoginPatientInfo
    {
        public int Id { get; set; }
        public string NameOfPatient { get; set; }
        public int AgeOfPatient { get; set; }
        public DateTime DateOfBirth { get; set; }
        public string Sex { get; set; }
        public string MobileNo { get; set; }
        public string EmailId { get; set; }
        public string Password { get; set; }
        public string SecuirityCode { get; set; }
        public bool AnonymousUseProfile { get; set; }
        public string RemarksAboutPatient { get; set; }
    }
}
