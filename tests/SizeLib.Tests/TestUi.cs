using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SizeLib.Tests
{
    /// <summary>
    /// Windows Forms helpers for the tests: a temporary application-data folder, and a timer that
    /// closes the windows that the code under test opens modally (the licence check's About form
    /// among them).
    /// </summary>
    internal static class TestUi
    {
        public static readonly string AppData = Path.Combine(Path.GetTempPath(), "sizelib-tests-" + Guid.NewGuid().ToString("N"));

        static TestUi()
        {
            // Mono takes the application-data folder from XDG_CONFIG_HOME.
            Directory.CreateDirectory(AppData);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", AppData);
        }

        public static string SizePosFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Draterio!SizePos"); }
        }

        /// <summary>
        /// Runs the action while a timer hands each open form to the step, until the step returns
        /// true for it.
        /// </summary>
        public static void Driving(Func<Form, bool> step, Action action)
        {
            var done = new List<Form>();
            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        if (!done.Contains(open) && step(open))
                        {
                            done.Add(open);
                            break;
                        }
                    }
                };
                timer.Start();
                action();
            }
        }

        /// <summary>
        /// Runs the action while a timer closes each open form that matches, and returns the forms
        /// it closed, in order.
        /// </summary>
        public static List<Form> Closing(Func<Form, bool> match, Action action)
        {
            var closed = new List<Form>();
            Driving(open =>
            {
                if (!match(open))
                    return false;
                closed.Add(open);
                open.Close();
                return true;
            }, action);
            return closed;
        }

        public static int AboutShown;

        public static T Licensed<T>(Func<T> make)
        {
            T made = default(T);
            AboutShown += Closing(f => f.GetType().Name == "FrmAbout", () => made = make()).Count;
            return made;
        }

        public static void Show(Form form)
        {
            form.Show();
            Application.DoEvents();
        }

        public static void Resize(Form form, double x, double y, Size start)
        {
            form.ClientSize = new Size((int)Math.Round(start.Width * x), (int)Math.Round(start.Height * y));
            Application.DoEvents();
        }
    }

    /// <summary>
    /// A form with an SLResizer, built in the order that designer code uses.
    /// </summary>
    internal class ResizerForm : Form
    {
        public readonly IContainer Parts = new Container();
        public readonly Draterio.Windows.Forms.SizeLib.v3.SLResizer Resizer;

        public ResizerForm(params Control[] controls) : this(AutoScaleMode.Inherit, controls)
        {
        }

        public ResizerForm(AutoScaleMode mode, params Control[] controls)
        {
            Resizer = TestUi.Licensed(() => new Draterio.Windows.Forms.SizeLib.v3.SLResizer(Parts));
            ((ISupportInitialize)Resizer).BeginInit();
            SuspendLayout();
            Resizer.MainContainer = this;
            Resizer.MainContainerStartSize = new Size(400, 300);
            AutoScaleMode = mode;
            ClientSize = new Size(400, 300);
            Controls.AddRange(controls);
            ((ISupportInitialize)Resizer).EndInit();
            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Parts.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A control with a property of each PropertyType, for the resizer's extra property items.
    /// </summary>
    public class Gauge : Control
    {
        public int Number { get; set; }
        public Point Spot { get; set; }
        public Size Area { get; set; }
        public Image Picture { get; set; }
        public Font Lettering { get; set; }
    }
}
