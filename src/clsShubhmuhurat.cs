/*
 * Defines a nested data holder of four strings and a string list; the list stays null until
 * assigned.
 */
using System.Collections.Generic;

public class clsShubhmuhurat
{
    public class shubmuhurt
    {
        public string name { get; set; }
        public string marg_name { get; set; }
        public string dres_code { get; set; }
        public string ishtkaryarth { get; set; }
        public List<string> restricted_gharMargi { get; set; }

    }
}
