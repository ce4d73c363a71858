namespace birthData_Lordenex.Models
{
    public class clsPayment
    {
    }
}
