namespace birthData.Models
{
    /// <summary>
    /// One row of a numerology match list: what was matched, its number and the results.
    /// </summary>
    public class clsresult
    {
        public string Name { get; set; }
        public string No { get; set; }
        public string Result { get; set; }
        public string Result1 { get; set; }
    }
}
