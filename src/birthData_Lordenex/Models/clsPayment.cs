namespace birthData_Lordenex.Models
{
    /// <summary>
    /// A payment order as the payment service takes it: amount in paise.
    /// </summary>
    public class clsPayment
    {
        public int amount { get; set; }
        public string receipt { get; set; }
        public string currency { get; set; }
        public string payment_capture { get; set; }
    }
}
