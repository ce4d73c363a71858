/*
 * Plain data for one banner: id, image URL, start and end dates, a navigation URL, and an API key
 * and secret.
 */
using System;

namespace birthData.Models
{
    class clsbanner
    {
        public string bannerId { get; set; }
        public string bannerURL { get; set; }

        public DateTime startDate { get; set; }
        public DateTime endDate { get; set; }

        public string navURL { get; set; }


        public string apiKey { get; set; }
        public string secretKey { get; set; }
    }
}
