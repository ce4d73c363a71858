namespace birthData.Models
{
    public class clsresult
    {
    }
}
