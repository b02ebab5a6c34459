namespace NinjaLogOut.UserControls.Clock.Example
{
    using System;
    using System.Windows;

    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var clock = new Clock();
            var window = new Window {Title = "Clock", Content = clock, SizeToContent = SizeToContent.WidthAndHeight};
            // Loaded runs on the UI thread with the dispatcher running, as Start requires.
            window.Loaded += (sender, e) => clock.Start();
            window.Closed += (sender, e) => clock.Stop();
            new Application().Run(window);
        }
    }
}
