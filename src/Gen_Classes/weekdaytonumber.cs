namespace birthData.Gen_Classes
{
    public enum weekdaytoNumber
    {
        FIRST,
        SECOND,
        THIRD,
        FOURTH,
        LAST = FOURTH,
    }
}
