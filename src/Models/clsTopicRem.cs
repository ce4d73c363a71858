/*
 * Plain data for one topic. catid matches the field of the same name in CatRem, and tid identifies
 * the topic. The t-prefixed and r-prefixed fields each hold one text per language: Hindi, Marathi,
 * English, Punjabi, Kannada and Tamil.
 */
namespace birthData.Models
{
   public class clsTopicRem
    {
        public string catid { get; set; }
        public string tid { get; set; }
        public string thindi { get; set; }
        public string tmarathi { get; set; }
        public string tenglish { get; set; }
        public string tpunjabi { get; set; }
        public string tkannada { get; set; }
        public string ttamil { get; set; }


        public string rHindi { get; set; }
        public string rMarathi { get; set; }
        public string rEnglish { get; set; }
        public string rPunjabi { get; set; }
        public string rKannada { get; set; }
        public string rTamil { get; set; }
    }
}
