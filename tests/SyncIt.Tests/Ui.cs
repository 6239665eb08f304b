using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SyncIt.Formulare;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyncIt.Tests
{
    /// <summary>
    /// Drives the forms as the program joins them: on an STA thread with the WinForms context, so the
    /// workers report back to the thread that made the form, and with SyncIt.xml beside SyncIt.exe.
    /// </summary>
    internal static class Ui
    {
        public static string ExeOrdner => Path.GetDirectoryName(typeof(FormMain).Assembly.Location);

        public static string XmlDatei => Path.Combine(ExeOrdner, "SyncIt.xml");

        /// <summary>
        /// One UI thread for all tests: Mono posts every WindowsFormsSynchronizationContext to the
        /// thread that made the first one.
        /// </summary>
        private static readonly BlockingCollection<Action> arbeit = UiThreadStarten();

        /// <summary>
        /// The answers still waiting for their dialog; a test's end drops them, so none answers the
        /// next test's dialog.
        /// </summary>
        private static readonly System.Collections.Generic.List<System.Windows.Forms.Timer> antworten = [];

        private static BlockingCollection<Action> UiThreadStarten()
        {
            var schlange = new BlockingCollection<Action>();
            var thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (var aufgabe in schlange.GetConsumingEnumerable()) aufgabe();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return schlange;
        }

        public static void Lauf(Action rumpf)
        {
            Exception fehler = null;
            using var fertig = new ManualResetEventSlim();
            arbeit.Add(() =>
            {
                try { rumpf(); }
                catch (Exception e) { fehler = e; }
                finally
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
                    antworten.ForEach(timer => timer.Dispose());
                    antworten.Clear();
                    fertig.Set();
                }
            });
            fertig.Wait();
            if (fehler != null) throw new Exception(fehler.Message, fehler);
        }

        public static void Warte(Func<bool> bis, int sekunden = 30)
        {
            var ende = DateTime.Now.AddSeconds(sekunden);
            while (!bis())
            {
                if (DateTime.Now > ende) throw new TimeoutException("Gewartet ohne Ergebnis");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Answers the next dialog the code opens modally: the handler gets it once it is shown.
        /// </summary>
        public static void Antworte<T>(Action<T> antwort, Func<T, bool> welcher = null) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            antworten.Add(timer);
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f.Modal && (welcher == null || welcher(f)));
                if (dialog == null) return;
                timer.Dispose();
                antwort(dialog);
            };
            timer.Start();
        }

        /// <summary>
        /// Answers the next MessageBox with the button of that result and returns its text.
        /// </summary>
        public static Func<string> MessageBoxAntworten(DialogResult ergebnis)
        {
            string text = null;
            Antworte<Form>(box =>
            {
                text = Feld<string>(box, "msgbox_text");
                box.DialogResult = ergebnis;
            }, box => box.GetType().DeclaringType == typeof(MessageBox));
            return () => text;
        }

        public static System.Collections.Generic.IEnumerable<T> Alle<T>(Control control) where T : Control =>
            control.Controls.Cast<Control>().SelectMany(c => (c is T t ? new[] { t } : new T[0]).Concat(Alle<T>(c)));

        public static T Feld<T>(object objekt, string name) =>
            (T)objekt.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objekt);

        public static object Rufe(object objekt, string name, params object[] argumente) =>
            objekt.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(objekt, argumente);
    }
}
