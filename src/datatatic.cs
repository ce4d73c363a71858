/*
 * Supplies a fixed in-memory list of seven sample birthdata records filled with contact details,
 * birth date and place.
 */
using System.Collections.Generic;
using birthData.Models;

namespace birthData
{
    class datatatic
    {

        

        /// <summary>
        /// Builds a new list on each call, so edits by one caller never show up in a later call.
        /// </summary>
        public static IEnumerable<birthdata> Get()
        {
            // Date, Month and Year are separate zero-padded strings, and Userid is a string from
            // "1" to "7". One photo path sits under a Source folder while the rest are bare file
            // names.
            var data = new List<birthdata>
            {
                new birthdata {Userid = "1",Name="Arun Mehta", PhotoUrl= "Source/p1.jpg",Email="arun.mehta@mail.example",Phone="5550100001",Country="India",Date="29",Month="02",Year="1993",Place="Delhi"},
                new birthdata {Userid = "2",Name="Vikas Rao", PhotoUrl= "p2.jpg",Email="vikas.rao@mail.example",Phone="5550100002",Country="India",Date="30",Month="06",Year="1995",Place="Delhi"},
                new birthdata {Userid = "3",Name="Neha Gupta", PhotoUrl= "p3.jpg",Email="neha.gupta@mail.example",Phone="5550100003",Country="India",Date="12",Month="05",Year="1998",Place="Delhi"},
                new birthdata {Userid = "4",Name="Rohit Nair", PhotoUrl= "p1.jpg",Email="rohit.nair@mail.example",Phone="5550100004",Country="India",Date="15",Month="08",Year="1995",Place="Delhi"},
                new birthdata {Userid = "5",Name="Pooja Iyer", PhotoUrl= "p2.jpg",Email="pooja.iyer@mail.example",Phone="5550100005",Country="India",Date="03",Month="10",Year="1999",Place="Delhi"},
                new birthdata {Userid = "6",Name="Karan Malhotra", PhotoUrl= "p3.jpg",Email="karan.malhotra@mail.example",Phone="5550100006",Country="India",Date="26",Month="12",Year="2001",Place="Delhi"},
                new birthdata {Userid = "7",Name="Sunil Joshi", PhotoUrl= "p2.jpg",Email="sunil.joshi@mail.example",Phone="5550100007",Country="India",Date="13",Month="04",Year="2003",Place="Delhi"},

            };

            return data;
        }
        

       
    }
}
