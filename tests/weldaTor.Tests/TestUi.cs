using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace weldaTor.Tests
{
    /// <summary>
    /// Drives the forms as a user would, without a person: pumps messages, answers message boxes,
    /// reaches designer fields and raises the protected mouse and drag handlers.
    /// </summary>
    public static class TestUi
    {
        /// <summary>
        /// Pumps the message loop until the condition holds; fails after the timeout.
        /// </summary>
        public static void WaitUntil(Func<bool> condition, int milliseconds = 5000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(sw.ElapsedMilliseconds < milliseconds, "timed out waiting");
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Pumps the message loop for a while, so queued work reaches the UI thread.
        /// </summary>
        public static void Pump(int milliseconds = 300)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Answers every message box that opens on the test's thread (CI has no user), with
        /// Result, and records its text. TestDb.Fresh starts one for each test.
        /// </summary>
        [ThreadStatic]
        public static BoxAnswerer Boxes;

        public sealed class BoxAnswerer : IDisposable
        {
            private readonly Timer timer = new Timer();
            public readonly System.Collections.Generic.List<string> Texts = new System.Collections.Generic.List<string>();
            public DialogResult Result = DialogResult.No;

            public BoxAnswerer()
            {
                timer.Interval = 50;
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        if (f.GetType().Name.Contains("MessageBox") && f.Visible)
                        {
                            Texts.Add(Field<string>(f, "msgbox_text"));
                            f.DialogResult = Result;
                        }
                    }
                };
                timer.Start();
            }

            public void Dispose()
            {
                timer.Dispose();
            }
        }

        /// <summary>
        /// A private or protected field of the object or its base classes (null when missing).
        /// </summary>
        public static T Field<T>(object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (fi != null)
                {
                    return (T)fi.GetValue(target);
                }
            }
            return default(T);
        }

        /// <summary>
        /// Calls a private or protected method, as the control's own event plumbing would.
        /// </summary>
        public static object Call(object target, string name, params object[] args)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo mi = t.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                if (mi != null)
                {
                    return mi.Invoke(target, args);
                }
            }
            throw new MissingMethodException(target.GetType().Name, name);
        }
    }
}
