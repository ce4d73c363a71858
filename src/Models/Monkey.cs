/*
 * Plain data record of four strings: name, location, details and an image URL.
 */
namespace birthData.Models
{
    class Monkey
    {
        public string Name { get; set; }
        public string Location { get; set; }
        public string Details { get; set; }
        public string ImageUrl { get; set; }
    }
}
