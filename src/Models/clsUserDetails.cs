/*
 * User and device record. It inherits Token and Userid from clsValidateUser and adds contact and
 * password fields, login fields, dates, and activation, block, payment, session and exit values.
 * appname is copied from clsGen when an instance is created. AppVersion is read live on each
 * access, and appkey is a fixed string.
 */
using Xamarin;
using System;
using System.Net.Http;
using static birthData.Gen_Classes.clsGen;

namespace birthData.Models
{
    public class clsUserDetails : clsValidateUser
    {


        /// <summary>
        /// A field initialiser, so later changes to clsGen.appname do not reach instances that
        /// already exist.
        /// </summary>
        public string appname = birthData.Gen_Classes.clsGen.appname;

        // Basic Details
        public string Name { get; set; }
        public string Email { get; set; }
        public string password { get; set; }
        public string Phone { get; set; }
        // Login Details as Server
        public string prod_id { get; set; }
        public string device_id { get; set; }
        public string device_name { get; set; }
        public string ip { get; set; }
        public bool login_status { get; set; }

        // Local Database
        public DateTime logindate { get; set; }
        /// <summary>
        /// These DateTime fields hold DateTime.MinValue until assigned.
        /// </summary>
        public DateTime logoutdate { get; set; }
        public DateTime startdate { get; set; }
        public DateTime lastSyncedDate { get; set; }
        public bool editor { get; set; }

        public string AppVersion
        {
            get
            {
                // Read on every access from Xamarin.Essentials version tracking, so it is never
                // stored in the object.
                return Xamarin.Essentials.VersionTracking.CurrentVersion;
            }
        }

        public string appkey
        {
            // Get-only with a constant value, so nothing can assign it.
            get { return "YOUR_APP_KEY"; }
        }

        /// <summary>
        /// Unlike appkey, this one is settable.
        /// </summary>
        public string a_key
        {
            get;
            set;
        }

        public bool activation { get; set; }
        public string devId { get; set; }
        public bool blocked { get; set; }
        public int sno { get; set; }

        public string sessionid { get; set; }

        public bool loginStatus { get; set; }

        public bool paymentStatus { get; set; }

        public bool exitType { get; set; }
    }
}
