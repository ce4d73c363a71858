// The start: plays the phone on a console. Commands: tap NAME|N, type NAME|N TEXT, pick NAME|N ITEM,
// back, quit (an alert is answered by tapping its button).
using System;

namespace birthData.Host
{
    public static class Program
    {
        public static void Main()
        {
            var phone = Phone.Start();
            while (true)
            {
                Console.Write(phone.Screen());
                Console.Write("> ");
                var line = Console.ReadLine();
                if (line == null || !phone.Do(line)) break;
            }
        }
    }
}
