/*
 * Plain data for one category: an identifier string plus its display name in six languages, one
 * property per language.
 */
namespace birthData.Models
{
 public   class CatRem
    {
        public string catid { get; set; }
        public string catEng { get; set; }

        public string catHin { get; set; }
        public string catMar { get; set; }
        public string catPun { get; set; }
        public string catTamil { get; set; }
        public string catKannada { get; set; }
    }
}
