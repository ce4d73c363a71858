namespace birthData.Models
{
    /// <summary>
    /// One text of a house's signification (Common/getHouseSig): ctype 0 the opening line,
    /// 1 karmic, 2 physical, 3 mental (comma-separated items).
    /// </summary>
    public class housesignification
    {
        public int houseno { get; set; }
        public int ctype { get; set; }
        public string text { get; set; }
    }
}
