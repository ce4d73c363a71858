/*
 * Holds data models for questions and topics. For name, email, phone, msg and PaidAmount,
 * clsAskQuestion stores each new value and then calls the inherited OnPropertyChanged with that
 * property's name. Its other properties are plain auto-properties. topics inherits sid and
 * subjecteng from QuesSubject and can clone itself shallowly.
 */
#region namespaces
using birthData.Gen_Classes;
using System;
using System.Collections.Generic;

#endregion namespaces
namespace birthData_Lordenex.Models
{

    /// <summary>
    /// Only the five properties with backing fields raise change notifications. Setting id, status,
    /// PaymentStatus or any other auto-property after binding sends no notification.
    /// </summary>
    public class clsAskQuestion : birthData.Models.BaseViewModel
    {
        string _name;
        string _email;
        string _phone;
        string _msg;
        double _paidAmount;
        public string uid { get; set; }
        public string id { get; set; }
        public string token { get; set; }
        public DateTime dt { get; set; }
        public string name { get { return _name; } set { _name = value; OnPropertyChanged(nameof(name)); } }
        public int gender { get; set; }
        public string email { get { return _email; } set { _email = value; OnPropertyChanged(nameof(email)); } }
        public string phone { get { return _phone; } set { _phone = value; OnPropertyChanged(nameof(phone)); } }
        public string catid { get; set; }
        public string qid { get; set; }
        public string msg { get { return _msg; } set { _msg = value; OnPropertyChanged(nameof(msg)); } }
        public string country { get; set; }
        public string place { get; set; }

        public int lang { get; set; }
        public int status { get; set; }
        public DateTime dob { get; set; }
        public TimeSpan tob { get; set; }
        public string appname { get; set; }
        /// <summary>
        /// These lists stay null until assigned, so callers must create them before adding items.
        /// </summary>
        public List<string> lstEvents { get; set; }
        public List<DateTime> lstEventsdt { get; set; }
        public double PaidAmount { get { return _paidAmount; } set { _paidAmount = value; OnPropertyChanged(nameof(PaidAmount)); } }
        public bool PaymentStatus { get; set; }
        public string paymentrefid { get; set; }
        public string orderid { get; set; }
    }

    public class QuesSubject
    {
        public string sid { get; set; }
        public string subjecteng { get; set; }
    }

    public class topics : QuesSubject
    {
        /// <summary>
        /// MemberwiseClone copies every field, including sid and subjecteng from QuesSubject.
        /// Because every field is a string, setting a property on the copy leaves the original
        /// unchanged.
        /// </summary>
        public topics ShallowCopy()
        {
            return (topics)this.MemberwiseClone();
        }

        public string ID { get; set; }
        public string topiceng { get; set; }
        public string positivehouse { get; set; }
        public string negativehouse { get; set; }
        public string supportinghosue { get; set; }
        public string topictexteng { get; set; }
        public string planets { get; set; }
        public string Pl1 { get; set; }
        public string PlHouse1 { get; set; }
        public string PlHouse2 { get; set; }
        public string Pl2 { get; set; }
    }
}
