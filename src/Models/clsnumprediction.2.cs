/*
 * Plain data of three strings: id, paragraph and prediction text.
 */
namespace birthData.Models
{
   public class clsnumprediction
    {
        public string id { get; set; }

        public string paragraph { get; set; }

        public string prediction { get; set; }
    }
}
