using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using HostStandIn;
using ZWCAD.Cylaria.PowerPlugin.Global;
using ZwSoft.ZwCAD.ApplicationServices;
using Application = ZwSoft.ZwCAD.ApplicationServices.Application;

namespace PowerPlugin.Tests
{
    /// <summary>One host program runner for all tests, with the plug-in loaded and initialised as the host does it.</summary>
    public static class HostSession
    {
        private static HostRunner runner;
        private static readonly StringBuilder output = new StringBuilder();

        public static HostRunner Runner
        {
            get
            {
                if (runner == null)
                {
                    Host.Write = text => output.Append(text);
                    runner = new HostRunner(typeof(PluginCommands).Assembly);
                }
                return runner;
            }
        }

        /// <summary>Types the lines into the host program (commands, then prompt answers); returns what the editor printed.</summary>
        public static string Run(params string[] lines)
        {
            HostRunner r = Runner;
            output.Clear();
            r.Run(lines);
            return output.ToString();
        }

        public static Document NewDrawing() => Application.DocumentManager.Add("acad.dwt");
    }

    /// <summary>
    /// Drives the dialogs a command opens, as a user would: a WinForms timer started before the
    /// command finds each expected form once it is open and runs its handler once, in order.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        private readonly List<KeyValuePair<Func<Form, bool>, Action<Form>>> pending = new List<KeyValuePair<Func<Form, bool>, Action<Form>>>();
        private readonly Timer timer = new Timer { Interval = 100 };
        public List<string> Seen { get; } = new List<string>();

        public Dialogs()
        {
            DateTime started = DateTime.Now;
            timer.Tick += (sender, e) =>
            {
                // A dialog nobody expected would hang the run: after a minute every open form is closed, so the test fails instead.
                if (DateTime.Now - started > TimeSpan.FromMinutes(1))
                {
                    foreach (Form open in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList()) open.Close();
                    return;
                }
                if (pending.Count == 0) return;
                var next = pending[0];
                Form form = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && next.Key(f));
                if (form == null) return;
                pending.RemoveAt(0);
                Seen.Add(form.Text + "|" + string.Join("|", All(form).Select(c => c.Text)));
                form.BeginInvoke(new Action(() => next.Value(form)));
            };
            timer.Start();
        }

        public Dialogs On<T>(Action<T> handle) where T : Form
        {
            pending.Add(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f is T, f => handle((T)f)));
            return this;
        }

        /// <summary>A message box (any form showing this text) closed with its first button.</summary>
        public Dialogs OnMessage(string text)
        {
            pending.Add(new KeyValuePair<Func<Form, bool>, Action<Form>>(
                f => All(f).Any(c => c.Text.Contains(text)) || f.Text.Contains(text),
                f => All(f).OfType<Button>().First().PerformClick()));
            return this;
        }

        public bool Done => pending.Count == 0;

        public static IEnumerable<Control> All(Control root) => root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        public static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        public static void Click(Form form, string buttonName) => Find<Button>(form, buttonName).PerformClick();

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
