using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.Windows.AppLifecycle;

namespace WelbeTix
{
    /// <summary>
    /// Own entry point (instead of the XAML compiler's): a second activation of the app (a tel: link, a pinned
    /// contact tile) is redirected to the running instance, where App.OnActivatedEvent handles it.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Marks the UI thread as single-threaded apartment, which COM and WinUI require of the
        /// thread that runs Application.Start.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Runs before any WinRT call below, including AppInstance.
            WinRT.ComWrappersSupport.InitializeComWrappers();
            // The first process to register "WelbeTix" owns the key; every later launch finds that
            // instance and is not current.
            AppInstance instance = AppInstance.FindOrRegisterForKey("WelbeTix");
            if (!instance.IsCurrent)
            {
                AppActivationArguments activation = AppInstance.GetCurrent().GetActivatedEventArgs();
                // Waiting keeps this process alive until the running instance has received the
                // activation.
                Task.Run(() => instance.RedirectActivationToAsync(activation).AsTask()).Wait();
                return;
            }
            Application.Start(p =>
            {
                // Lets awaits in App resume on the UI thread.
                SynchronizationContext.SetSynchronizationContext(new DispatcherQueueSynchronizationContext(DispatcherQueue.GetForCurrentThread()));
                new App();
            });
        }
    }
}
