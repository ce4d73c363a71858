/*
 * Contract that takes a question and its payment details and starts a Razorpay payment for them.
 */
using birthData_Lordenex.Models;

namespace birthData_Lordenex.Interfaces
{
    public interface IPayment
    {
        void payemntviaRazorPay(clsAskQuestion qustion, clsPayment payment);
    }
}
