/*
 * Plain data pair of a secret key and an API key, both strings.
 */
namespace birthData.Models
{
   public class auth
    {
        public string secretKey { get; set; }
        public string apiKey { get; set; }
    }
}
