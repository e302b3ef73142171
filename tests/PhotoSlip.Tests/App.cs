using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PhotoSlip.Tests
{
    /// <summary>
    /// Runs the program's own start (Program.Main) once, up to the registration window, and keeps
    /// its static state (settings, templates, transitions) for the tests.
    /// </summary>
    public static class App
    {
        public static string StartCaptions;
        public static bool StartedUnregistered;
        public static readonly string BrowserLog = Path.Combine(Path.GetTempPath(), "photoslip-browser.log");

        /// <summary>
        /// Mono's own embedding call: the program's Application.StartupPath comes from argv[0].
        /// </summary>
        [DllImport("__Internal")]
        static extern int mono_runtime_set_main_args(int argc, string[] argv);

        public static void Start()
        {
            if (StartCaptions != null)
                return;
            // The test host is the process's exe; point argv[0] at PhotoSlip.exe beside the tests,
            // so the program finds its data as it does when started itself.
            mono_runtime_set_main_args(1, new[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PhotoSlip.exe") });
            Environment.SetEnvironmentVariable("IEXPLORE_LOG", BrowserLog);
            WhenShown<Regist>(regist =>
            {
                StartedUnregistered = ReleaseInfo.IsRegist == 1;
                StartCaptions = string.Join("|", AllControls(regist).Select(c => c.Text));
                regist.Close();
            });
            typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        /// <summary>
        /// Runs action on the first visible form of type T (that which accepts), from a timer of
        /// the running message loop (a modal dialog's loop included).
        /// </summary>
        public static void WhenShown<T>(Action<T> action, Func<T, bool> which = null) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (which == null || which(f)));
                if (form == null)
                    return;
                timer.Dispose();
                action(form);
            };
            timer.Start();
        }

        /// <summary>
        /// Closes the next message window and gives its text, for a call that shows one.
        /// </summary>
        public static string MessageOf(Action show)
        {
            string text = null;
            WhenShown<MsgBox>(box =>
            {
                text = box.MessageLab.Text.Trim();
                box.Close();
            });
            show();
            return text;
        }

        /// <summary>
        /// Runs answer on the next common dialog (file, colour) once it shows.
        /// </summary>
        public static void WhenDialogShown(Action<Form> answer)
        {
            WhenShown(answer, form => form.GetType().Name == "DialogForm");
        }

        public static Control[] AllControls(Control root)
        {
            return root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c))).ToArray();
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        public static void Call(object owner, string method, params object[] args)
        {
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(owner, args);
        }
    }

    /// <summary>
    /// A new main window over emptied photo and music lists; the template selection is put back
    /// afterwards.
    /// </summary>
    public abstract class MainWindowFixture : IDisposable
    {
        protected readonly FormMain main;
        readonly IntPtr selected;

        protected MainWindowFixture()
        {
            App.Start();
            selected = Fun.CustomInforSelected;
            Fun.FileInforList.Clear();
            Fun.MusicFileInforList.Clear();
            main = new FormMain();
            main.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            Fun.CustomInforSelected = selected;
            main.Dispose();
        }

        internal static Fun.CustomInfor Entry(IntPtr entry)
        {
            return (Fun.CustomInfor)Marshal.PtrToStructure(entry, typeof(Fun.CustomInfor));
        }
    }
}
