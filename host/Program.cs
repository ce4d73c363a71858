// The start: plays the phone on a console. Commands: tap NAME|N, type NAME|N TEXT, pick NAME|N ITEM,
// back, quit (an alert is answered by tapping its button).
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace birthData.Host
{
    public static class Program
    {
        public static void Main()
        {
            var phone = Phone.Start();
            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();

            var shown = Show(phone);
            while (!lines.IsCompleted)
            {
                if (lines.TryTake(out var line, 100))
                {
                    if (!phone.Do(line)) break;
                    shown = Show(phone);
                }
                else if (phone.Wait(() => true) && phone.State() != shown)
                    shown = Show(phone);
            }
        }

        /// <summary>Prints the page; returns what the user sees change by (page and alerts).</summary>
        private static string Show(Phone phone)
        {
            Console.Write(phone.Screen());
            Console.Write("> ");
            return phone.State();
        }
    }
}
