/*
 * Starts the WPF application: OnStartup runs the bootstrapper, hooks a dispatcher handler that
 * turns unhandled UI-thread exceptions into message boxes, then asks whether to continue if
 * another process with the same name is running. OnExit removes the handler again. When navigation
 * content finishes loading, OnLoadCompleted creates a private Win32 heap through the nested Heap
 * P/Invoke class, writes a running total to the trace, destroys the heap and shuts the application
 * down.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;

namespace Sistema
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            try
            {
                // If the bootstrapper throws, the catch below shows its message, and neither the
                // handler nor the instance check runs.
                new Otus.Boot.Bootstrapper().Run();
                Dispatcher.UnhandledException += OnDispatcherUnhandledException;
                VerificarSistemaEmExecucao();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        private static void VerificarSistemaEmExecucao()
        {
            // The count includes the current process, so a result above one means another process
            // with the same executable name exists.
            if (System.Diagnostics.Process.GetProcessesByName(
                    System.Diagnostics.Process.GetCurrentProcess().ProcessName).Length > 1)
            {
                if (MessageBox.Show("O sistema já está em execução neste computador. Deseja iniciar uma nova instância?",
                        "Atenção", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                {
                    // Any answer other than Yes shuts the application down.
                    Current.Shutdown();
                }
            }
        }

        protected override void OnLoadCompleted(System.Windows.Navigation.NavigationEventArgs e)
        {
            // A maximum size of 0 makes the heap growable, and the flag makes heap functions raise
            // exceptions instead of returning null on failure.
            var hHeap = Heap.HeapCreate(Heap.HeapFlags.HEAP_GENERATE_EXCEPTIONS, 0, 0);
            System.Diagnostics.Trace.WriteLine(AppDomain.CurrentDomain.FriendlyName + " heap created");
            const long MB100 = 0x6400000;
            ulong position = 0;
            try
            {
                for (int i = 0; i < 1000; i++)
                {
                    // Each pass adds 104,857,600, so iteration #0 logs 104,857,600 and iteration
                    // #999 logs 104,857,600,000, which fits in a ulong.
                    position += MB100;
                    System.Diagnostics.Trace.WriteLine($"Iter #{i} {position:n0} ");
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Exception " + ex.Message);
            }

            // Runs whether or not the loop threw, because the catch swallows the exception.
            Heap.HeapDestroy(hHeap);

            System.Diagnostics.Trace.WriteLine("destroyed");
            Current.Shutdown();
        }
    
        private void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            MessageBox.Show(e.Exception is OutOfMemoryException ? "Memória insuficiente." : $"Uma exceção não gerenciada aconteceu.\n{e.Exception.Message}",
                "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            // Marking the exception handled keeps the application running after the message is
            // shown.
            e.Handled = true;
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // Detaches the handler that OnStartup attached.
            Dispatcher.UnhandledException -= OnDispatcherUnhandledException;
            base.OnExit(e);
        }

        public class Heap
        {
            /// <summary>
            /// SetLastError lets Marshal.GetLastWin32Error read the failure code after any of these
            /// calls.
            /// </summary>
            [DllImport("kernel32.dll", EntryPoint = "HeapCreate", SetLastError = true)]
            public static extern IntPtr HeapCreate(HeapFlags flOptions, uint dwInitialsize, uint dwMaximumSize);

            [DllImport("kernel32.dll", EntryPoint = "HeapAlloc", SetLastError = true)]
            public static extern IntPtr HeapAlloc(IntPtr hHeap, HeapFlags dwFlags, uint dwSize);

            [DllImport("kernel32.dll", EntryPoint = "HeapFree", SetLastError = true)]
            public static extern bool HeapFree(IntPtr hHeap, HeapFlags dwFlags, IntPtr lpMem);

            [DllImport("kernel32.dll", EntryPoint = "HeapDestroy", SetLastError = true)]
            public static extern bool HeapDestroy(IntPtr hHeap);

            [DllImport("kernel32.dll", EntryPoint = "GetProcessHeap", SetLastError = true)]
            public static extern IntPtr GetProcessHeap();

            [Flags]
            public enum HeapFlags
            {
                HEAP_NO_SERIALIZE = 0x00000001,
                HEAP_GENERATE_EXCEPTIONS = 0x00000004,
                HEAP_ZERO_MEMORY = 0x00000008
            }
        }
    }
}
