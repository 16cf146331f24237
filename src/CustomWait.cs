/*
 * Shows a WaitWindow on its own STA background thread while the calling thread keeps working,
 * through one lazily created instance. Start launches that thread and marks the window as open in
 * a static flag. Stop queues a close on the window's dispatcher and marks it closed. IsRunning
 * combines that flag with the thread's state. Start does nothing while the flag records an open
 * window, so calls are expected to alternate Start, then Stop.
 */
using System;
using System.Threading;
using System.Windows.Threading;

namespace ZALLALIA
{
    public class CustomWait
    {
        private static readonly Object syncLock = new Object();
        private static CustomWait _instance = null;
        private CustomWait() { }

        public static CustomWait Instance
        {
            get
            {
                // The outer check skips the lock once the instance exists; the inner check keeps
                // two threads that both passed the outer one from each creating an instance.
                if (_instance == null)
                {
                    lock (syncLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new CustomWait();
                        }
                    }
                }

                return _instance;
            }
        }

        public static void Start()
        {
            // Returns without opening a second window while the flag still records one as open.
            if (B_WINDOW_CLOSED == false)
            {
                return;
            }

            Instance.CreateWaitWindow();
            B_WINDOW_CLOSED = false;
        }

        public static void Stop()
        {
            Thread.Sleep(100);
            Instance.CloseWaitWindow();
            B_WINDOW_CLOSED = true;
        }

        public static bool IsRunning()
        {
            return Instance.IsWorking();
        }

        private static WaitWindow waitWinow;        
        private Thread waitThread;
        private static bool B_WINDOW_CLOSED = true;

        public void CreateWaitWindow()
        {
            waitWinow = null;
            waitThread = new Thread(new ThreadStart(ShowWaitWindow));
            // WPF windows need an STA thread, and as a background thread it does not keep the
            // process alive once foreground threads end.
            waitThread.SetApartmentState(ApartmentState.STA);
            waitThread.IsBackground = true;
            waitThread.Start();
            Thread.Sleep(100);    //Wait for Window initail UI
        }

        private void ShowWaitWindow()
        {
            try
            {
                waitWinow = new WaitWindow();
                // ShowDialog runs this thread's message loop and returns only after the window
                // closes, which then ends the thread.
                waitWinow.ShowDialog();
            }
            catch (Exception e)
            {
                waitWinow?.Close();
                // ResetAbort cancels the abort, so the exception is not rethrown at the end of the
                // catch block.
                if (e is ThreadAbortException)
                    Thread.ResetAbort();
            }
        }

        private void CloseWaitWindow()
        {
            // A window thread still starting up is waited for, so its window is closed too.
            while (waitWinow == null && waitThread != null && waitThread.IsAlive)
            {
                Thread.Sleep(10);
            }
            if (waitWinow == null)
            {
                return;
            }

            // The window belongs to the wait thread, so Close is queued on that thread's
            // dispatcher rather than called here; BeginInvoke returns without waiting for it.
            waitWinow.Dispatcher.BeginInvoke(new Action(() =>
            {
                waitWinow.Close();
            }));
        }

        private bool IsWorking()
        {
            if (B_WINDOW_CLOSED || waitThread == null)
            {
                return false;
            }

            // ThreadState is a set of bit flags; the thread counts as running while the Stopped
            // bit is clear.
            if ((waitThread.ThreadState & ThreadState.Stopped) == 0)
            {
                return true;
            }

            return false;
        }
    }
}
