namespace birthData.Gen_Classes
{
    public enum weekdaytoNumber
    {
        FIRST,
        SECOND,
        THIRD,
        FOURTH,
        LAST = -1,
    }

    /// <summary>
    /// Named as System.DayOfWeek names its days, in its order.
    /// </summary>
    public enum weekdays
    {
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday,
    }
}
