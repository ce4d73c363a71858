/*
 * View model for a paid ask-a-question form bound through PropertyChanged. Subjects come from a
 * bundled asset. Choosing a subject filters the same asset into Questions and records the category
 * on the shared clsAskQuestion. Choosing a question records its id there. On submit the code
 * checks the network and a saved login, validates the fields, stamps user and time data, and hands
 * the request plus a payment order to the platform payment service.
 */
using birthData.Gen_Classes;
using birthData.Interfaces;
using birthData.Models;
using birthData.Pages;
using birthData_Lordenex.Interfaces;
using birthData_Lordenex.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace birthData.ViewModels
{
    /// <summary>
    /// All form state lives in the ask object, which is what gets saved for later or sent to
    /// payment.
    /// </summary>
    public class askQuestionVM : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private clsAskQuestion _ask = new clsAskQuestion();
        private List<QuesSubject> _subjects;
        private List<topics> _Questions;
        private QuesSubject _selectedQuesCat;
        private topics _selectedQuestion;
        public clsAskQuestion ask { get => _ask; set => _ask = value; }
        public List<QuesSubject> Subjects
        {
            get { return _subjects; }
            set
            {
                _subjects = value;
                OnPropertyChanged("Subjects");
            }
        }
        public List<topics> Questions
        {
            get
            {
                return _Questions;
            }
            set
            {
                _Questions = value;
                OnPropertyChanged("Questions");
            }
        }
        private string jsonstring { get; set; }
        public ICommand btnSearchPlace { get; set; }
        public ICommand btnSubmit { get; set; }
        /// <summary>
        /// Setting a subject reloads Questions and ask.catid before notifying, so bindings see the
        /// new question list in the same change.
        /// </summary>
        public QuesSubject selectedQuesCat
        {
            get
            {
                return _selectedQuesCat;
            }
            set
            {
                _selectedQuesCat = value;
                getCategoryQuestion(_selectedQuesCat);
                OnPropertyChanged("selectedQuesCat");
            }
        }
        public topics selectedQuestion
        {
            get
            {
                return _selectedQuestion;
            }
            // Not announced through PropertyChanged; a null selection leaves ask.qid at its
            // previous value.
            set
            {
                _selectedQuestion = value;
                if (_selectedQuestion != null)
                    ask.qid = _selectedQuestion.ID;
            }
        }
        public double Amount { get; set; }
        public double Discount { get; set; }
        public string priceString { get; set; }
        public askQuestionVM()
        {
            // Subjects are loaded before the ask fields are filled, so bindings have a list as
            // soon as the page binds.
            getCategory();
            clsUserDetails user = new clsUserDetails();
            auth passw = new auth();
            passw.secretKey = clsApi.secretKey;
            passw.apiKey = clsApi.apiKey;
            ask.token = birthData.Gen_Classes.clsGen.Token;
            ask.uid = birthData.Gen_Classes.clsGen.userid;

            jsonstring = JsonConvert.SerializeObject(passw);
            btnSubmit = new Command(SubmitButton);
            // Date of birth defaults to now until the user edits it.
            ask.dob = DateTime.Now;
            ask.email = user.Email;
            ask.name = user.Name;
            ask.phone = user.Phone;
            ask.lstEvents = new List<string>();
            ask.lstEventsdt = new List<DateTime>();
        }
        /// <summary>
        /// The asset holds many rows per subject; grouping by sid and keeping the first gives one
        /// entry per subject, e.g. rows with sid 1, 1, 2 yield two subjects.
        /// </summary>
        public void getCategory()
        {
            string str = DependencyService.Get<IAppFiles>().readassets("allsubject.sub");
            Subjects = JsonConvert.DeserializeObject<List<QuesSubject>>(str)
            .GroupBy(x => x.sid).ToList().Select(x => x.First())
            .ToList();
        }
        /// <summary>
        /// Rereads the same asset as topics and keeps rows whose sid matches; a null subject throws
        /// inside the try and is swallowed, leaving Questions and catid unchanged.
        /// </summary>
        private void getCategoryQuestion(QuesSubject cat)
        {
            try
            {
                string str = DependencyService.Get<IAppFiles>().readassets("allsubject.sub");
                Questions = JsonConvert.DeserializeObject<List<topics>>(str)
                .Where(x => x.sid == cat.sid).ToList();
                ask.catid = cat.sid;
            }
            catch (Exception ex) { }
        }
        private void SubmitButton(object obj)
        {
            // Offline submits stop here with a toast before any state is touched.
            if (!clsGen.NetConnected) { DependencyService.Get<IToastMessage>().Show("Internet Required", true); return; }
            // Without stored login credentials the filled form is saved under "savedAskQuestion"
            // and the login page opens, so nothing is charged.
            if (Preferences.ContainsKey("LoginCredential") == false)
            {
                Preferences.Set("savedAskQuestion", JsonConvert.SerializeObject(ask));
                Application.Current.MainPage.Navigation.PushAsync(new loginuser(true));
                return;
            }
            if (checkentry() == false) return;


            DateTime dt = DateTime.Now;
            ask.dt = dt;
            ask.uid = birthData.Gen_Classes.clsGen.userid;
            ask.token = birthData.Gen_Classes.clsGen.Token;
            ask.appname = clsGen.appname;
            clsPayment cl = new clsPayment();
            // PaidAmount is made a whole number and multiplied by 100 to express it in the
            // currency's smallest unit, e.g. 499 becomes 49900.
            cl.amount = Convert.ToInt32(ask.PaidAmount)*100;
            // Receipt is six random letters from the 52-character set below.
            cl.receipt = randomeNumber(6);
            cl.currency = "INR";
            cl.payment_capture = "0";
            DependencyService.Get<IPayment>().payemntviaRazorPay(ask, cl);
        }
        /// <summary>
        /// Builds a string of length characters, each picked independently from upper and lower
        /// case letters; a new Random is created per call.
        /// </summary>
        private string randomeNumber(int length)
        {
            const string chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";

            var random = new Random();
            return new string(Enumerable.Repeat(chars, length)
                .Select(x => x[random.Next(x.Length)]).ToArray());
        }
        /// <summary>
        /// Checks run in order and stop at the first failure, showing one toast. Email only needs
        /// an "@" and a "." anywhere, and phone only needs at least 10 characters, with no digit
        /// check.
        /// </summary>
        private bool checkentry()
        {
            if (string.IsNullOrEmpty(ask.name)) { DependencyService.Get<IToastMessage>().Show("Invalid Name", false); return false; }
            if (string.IsNullOrEmpty(ask.email) || (ask.email.Contains("@") == false || ask.email.Contains(".") == false)) { DependencyService.Get<IToastMessage>().Show("Invalid Email Id", false); return false; }
            if (string.IsNullOrEmpty(ask.phone) || ask.phone.Length < 10) { DependencyService.Get<IToastMessage>().Show("Invalid Mobile No.", false); return false; }
            if (string.IsNullOrEmpty(ask.catid)) { DependencyService.Get<IToastMessage>().Show("Select Category", false); return false; }
            if (selectedQuestion == null) { DependencyService.Get<IToastMessage>().Show("Select Question", false); return false; }
            return true;
        }
        /// <summary>
        /// Blank-only checks on name, email and phone, each with its own toast; weaker than
        /// checkentry.
        /// </summary>
        private bool checkRequiredFields()
        {
            if (string.IsNullOrEmpty(ask.name))
            {
                DependencyService.Get<IToastMessage>().Show("Name Cannot be Blank", false);
                return false;
            }
            if (string.IsNullOrEmpty(ask.email))
            {
                DependencyService.Get<IToastMessage>().Show("Email Id Cannot be Blank", false);
                return false;
            }
            if (string.IsNullOrEmpty(ask.phone))
            {
                DependencyService.Get<IToastMessage>().Show("Mobile No. Cannot be Blank", false);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Setters pass explicit names, so CallerMemberName is only used when a caller omits the
        /// argument.
        /// </summary>
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyname = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyname));
            }
        }
    }
}
