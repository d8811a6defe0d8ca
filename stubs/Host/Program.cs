// The app's start on this machine, as a phone's launcher: the platform stand-in, then new App(),
// start, and the screen printed as text once it settles.
using System;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Phone.Launch();
            UiThread.Invoke(() =>
            {
                foreach (var line in Screen.Describe())
                    Console.WriteLine(line);
            });
            return 0;
        }
    }
}
