/*
 * Plain data pair of an image string and a name.
 */
namespace birthData.Models
{
    public class category
    {
        public string img { get; set; }
        public string name { get; set; }
    }
}
