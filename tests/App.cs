using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// One stand-in receiver and one UI thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LorvaVex.Tests
{
    /// <summary>
    /// Runs the program as Program.Main does, appContextDevice with its own message loop on an STA
    /// thread, against the stand-in receiver (stubs/) described by a file that the test writes.
    /// </summary>
    public sealed class App : IDisposable
    {
        public static readonly string T1Target = new UpdateInfo().strTargetFWVer;
        public static readonly string T2Target = new UpdateInfo().strTargetFWVer2;
        /// <summary>Boot mode, blank header; its version block ends with the T1 target at byte 85.</summary>
        public static readonly string Boot = "present=1\nmode=boot\npid=051A\neeprom=00 00 00 00 00 00 00 00\n"
            + "blver=Hope_T1 boot loader\nfwver=" + VersionEndingAt(85, T1Target);
        public static readonly string Normal = "present=1\nmode=normal\npid=051A\neeprom=59 00 A6 67 09 BC 16 D3\nfwver=" + T1Target;
        static readonly string file = Path.Combine(Path.GetTempPath(), "lorvavex-test.dongle");

        // Mono's WinForms delivers posted messages to one UI thread per process, so every test's
        // program runs on this one, one after another.
        static readonly BlockingCollection<Action> runs = new BlockingCollection<Action>();
        static Control invoker;
        static readonly Thread ui = StartUiThread();
        readonly ManualResetEventSlim ended = new ManualResetEventSlim();

        static Thread StartUiThread()
        {
            var thread = new Thread(() =>
            {
                invoker = new Control();
                invoker.CreateControl();
                foreach (Action run in runs.GetConsumingEnumerable())
                    run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            return thread;
        }

        public App(string dongle)
        {
            Plug(dongle);
            Common.updateInfo = new UpdateInfo();
            Common.dongleconnected = Common.dongleblconnected = false;
            var started = new ManualResetEventSlim();
            runs.Add(() =>
            {
                var context = new appContextDevice();
                started.Set();
                Application.Run(context);
                ended.Set();
            });
            Assert.True(started.Wait(60000), "the UI thread is still busy");
        }

        public static string VersionEndingAt(int end, string target)
        {
            return new string('x', end - target.Length) + target;
        }

        /// <summary>
        /// Describes the receiver anew; the unique comment makes the stand-in read it again. The file
        /// is replaced whole, so the stand-in never reads it half written.
        /// </summary>
        public static void Plug(string dongle)
        {
            Environment.SetEnvironmentVariable("RECOVERDLL_DONGLE", file);
            File.WriteAllText(file + ".new", dongle + "\n# " + Guid.NewGuid() + "\n");
            if (File.Exists(file))
                File.Replace(file + ".new", file, null);
            else
                File.Move(file + ".new", file);
        }

        /// <summary>Runs the query on the UI thread; fails once the program has ended.</summary>
        public T On<T>(Func<T> query)
        {
            IAsyncResult call = invoker.BeginInvoke(query);
            WaitHandle.WaitAny(new[] { call.AsyncWaitHandle, ended.WaitHandle });
            Assert.True(call.IsCompleted, "the program has ended");
            return (T)invoker.EndInvoke(call);
        }

        public static Form Page<T>()
        {
            return Application.OpenForms.OfType<T>().Cast<Form>().LastOrDefault();
        }

        public static Control Find(string name)
        {
            return Page<ConnHeadsetandUpdater>().Controls.Find(name, true)[0];
        }

        public string Text(string control)
        {
            return On(() => Find(control).Text);
        }

        public void Click(string button)
        {
            On(() => { ((Button)Find(button)).PerformClick(); return 0; });
        }

        public void Until(Func<bool> condition, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!On(condition))
            {
                Assert.True(DateTime.Now < end, "timed out waiting");
                Thread.Sleep(100);
            }
        }

        /// <summary>Waits for the "Recovery Failed" box and presses one of its buttons.</summary>
        public void Answer(string button, int seconds = 30)
        {
            Until(() => Application.OpenForms.Cast<Form>().Any(f => f.Text == "Recovery Failed"), seconds);
            On(() =>
            {
                Form box = Application.OpenForms.Cast<Form>().First(f => f.Text == "Recovery Failed");
                box.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
                return 0;
            });
        }

        public bool Ended(int seconds = 10)
        {
            return ended.Wait(seconds * 1000);
        }

        public void Dispose()
        {
            // A failed test may leave a message box open: close it and the pages, newest first; the
            // last page to close ends the program through appContextDevice.
            if (!ended.IsSet)
                invoker.BeginInvoke((Action)(() =>
                {
                    Common.NextPage = PageIndex.Close;
                    foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToArray())
                        form.Close();
                }));
            ended.Wait(10000);
        }
    }
}
