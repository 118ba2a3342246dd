// Stand-in for the phone itself: the console that starts HouseholdBook and reads commands, one a line.
using System;
using System.Windows;

namespace PhoneHost
{
    public static class Program
    {
        public static int Main()
        {
            Phone phone = new Phone(Console.Out);
            try
            {
                phone.Launch();
                phone.Print();
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    if (!phone.Run(line))
                        return 0;
                    phone.Print();
                }
                phone.Close();
                return 0;
            }
            catch (Exception exception)
            {
                // Unlike Silverlight, handlers cannot mark this handled; the host then ends with
                // 1.
                Application.Current?.RaiseUnhandledException(exception);
                Console.WriteLine(exception);
                return 1;
            }
        }
    }
}
