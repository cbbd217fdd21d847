/*
 * Drives the sample application's forms and small SLSizePos forms end to end. Sample forms are
 * opened, resized or zoomed, and their controls are compared with the scales applied.
 * Position-saving forms are shown, moved, closed and reopened to check the .spr files written to
 * and read back from TestUi.SizePosFolder. PosForm lets a test set SLSizePos options before the
 * form is attached, and Store writes a hand-made file first. Together these stage the missing,
 * broken, options-off and other-screen cases. Tests that need to start without a stored file
 * delete it first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Draterio.Windows.Forms.SizeLib.v3;
using SizeLibNetSample;
using Xunit;

namespace SizeLib.Tests
{
    public class SampleTests
    {
        /// <summary>
        /// Allows one pixel either way, since scaled bounds are rounded to whole pixels.
        /// </summary>
        private static void AssertNear(double expected, double actual)
        {
            Assert.InRange(actual, expected - 1, expected + 1);
        }

        [Fact]
        public void StartWindowOpensEachSampleAndExitCloses()
        {
            using (Form1 start = new Form1())
            {
                TestUi.Show(start);
                // The button names and sample types are paired by index, so both arrays must stay
                // in the same order.
                string[] buttons = { "Button1", "Button4", "Button5", "Button2" };
                Type[] samples = { typeof(Form2), typeof(Form3), typeof(Form4), typeof(Form5) };
                for (int i = 0; i < buttons.Length; i++)
                {
                    Button button = (Button)start.Controls[buttons[i]];
                    // Clicking opens a sample, and Closing collects the forms other than the start
                    // window that close during the click, so each click must open the sample of
                    // the same index.
                    var closed = TestUi.Closing(f => f != start, () => button.PerformClick());
                    Assert.Contains(closed, f => f.GetType() == samples[i]);
                }

                ((Button)start.Controls["Button3"]).PerformClick();
                // The exit button leaves the start window hidden.
                Assert.False(start.Visible);
            }
        }

        [Fact]
        public void Form2ScalesControlsFontsAndImagesAndKeepsMovedControls()
        {
            using (Form2 form = TestUi.Licensed(() => new Form2()))
            {
                TestUi.Show(form);
                Size start = form.ClientSize;
                Control label = form.Controls["Label2"];
                Button button = (Button)form.Controls["button2"];
                Control group = form.Controls["GroupBox1"];
                Control check = group.Controls["CheckBox1"];
                Control radio = group.Controls["RadioButton2"];
                Rectangle labelFirst = label.Bounds;
                Point checkFirst = check.Location;
                Point radioFirst = radio.Location;
                float font = label.Font.Size;
                Size image = button.Image.Size;

                TestUi.Resize(form, 2, 1.5, start);
                AssertNear(labelFirst.Left * 2, label.Left);
                AssertNear(labelFirst.Width * 2, label.Width);
                AssertNear(labelFirst.Top * 1.5, label.Top);
                AssertNear(labelFirst.Height * 1.5, label.Height);
                // The label's font grows by 1.5, the smaller of the two scales.
                Assert.Equal(font * 1.5, label.Font.Size, 1);
                // The image width doubles exactly, and the height is rounded after multiplying by
                // 1.5.
                Assert.Equal(new Size(image.Width * 2, (int)Math.Round(image.Height * 1.5)), button.Image.Size);

                ((Button)group.Controls["Button1"]).PerformClick();
                TestUi.Resize(form, 1, 1, start);
                AssertNear(radioFirst.X, check.Left);
                AssertNear(radioFirst.Y, check.Top);
                AssertNear(checkFirst.X, radio.Left);
                AssertNear(checkFirst.Y, radio.Top);
            }
        }

        [Fact]
        public void Form3ZoomScalesTheFieldsOfCtlZoom()
        {
            using (Form3 form = TestUi.Licensed(() => new Form3()))
            {
                TestUi.Show(form);
                TrackBar zoom = (TrackBar)form.Controls["TrackBar1"];
                Control ctl = form.Controls["CtlZoom1"];
                Control label = ctl.Controls["Label2"];
                Rectangle first = label.Bounds;
                float font = label.Font.Size;

                // Setting the track bar to 200 doubles the zoomed control's fields, and DoEvents
                // lets the change be processed before the asserts.
                zoom.Value = 200;
                Application.DoEvents();
                Assert.Equal(new Size(448, 400), ctl.Size);
                Assert.Equal(new Rectangle(first.X * 2, first.Y * 2, first.Width * 2, first.Height * 2), label.Bounds);
                Assert.Equal(font * 2, label.Font.Size, 1);

                zoom.Value = 50;
                Application.DoEvents();
                // At 50, each side is halved with integer division, matching how the expected
                // values are built.
                Assert.Equal(new Rectangle(first.X / 2, first.Y / 2, first.Width / 2, first.Height / 2), label.Bounds);
            }
        }

        [Fact]
        public void Form4ScalesItsColumnWidths()
        {
            using (Form4 form = TestUi.Licensed(() => new Form4()))
            {
                TestUi.Show(form);
                DataGridView grid = (DataGridView)form.Controls["DataGridView1"];
                int[] widths = { grid.Columns[0].Width, grid.Columns[1].Width, grid.Columns[2].Width };

                // Column widths follow only the horizontal scale, so a factor of 2 across and 1.5
                // down doubles them.
                TestUi.Resize(form, 2, 1.5, form.ClientSize);
                for (int i = 0; i < widths.Length; i++)
                {
                    Assert.Equal(widths[i] * 2, grid.Columns[i].Width);
                }
            }
        }

        [Fact]
        public void Form5OpenedFromTheStartWindowComesBackWhereItWasLeft()
        {
            // The file name is the form's full type name with .spr, and it is deleted first so the
            // second opening reads only what the first one stored.
            string file = Path.Combine(TestUi.SizePosFolder, "SizeLibNetSample.Form5.spr");
            File.Delete(file);
            Rectangle moved = new Rectangle(50, 60, 500, 300);
            Rectangle reopened = Rectangle.Empty;
            int labelWidth = 0, clientWidth = 0;
            using (Form1 start = new Form1())
            {
                TestUi.Show(start);
                // As on a desktop, where the active start window becomes the modal sample's owner.
                using (Form5 form = TestUi.Licensed(() => new Form5()))
                {
                    // Driving lets the modal dialog run. The callback acts only once the dialog
                    // itself is visible, then moves the dialog, lets the move be processed, and
                    // closes it, returning true when done.
                    TestUi.Driving(f =>
                    {
                        if (f != form || !f.Visible)
                            return false;
                        f.Bounds = moved;
                        Application.DoEvents();
                        f.Close();
                        return true;
                    }, () => form.ShowDialog(start));
                }
                // Closing the dialog has written the stored file.
                Assert.True(File.Exists(file));

                using (Form5 form = TestUi.Licensed(() => new Form5()))
                {
                    TestUi.Driving(f =>
                    {
                        if (f != form || !f.Visible)
                            return false;
                        reopened = f.Bounds;
                        labelWidth = f.Controls["Label2"].Width;
                        clientWidth = f.ClientSize.Width;
                        f.Close();
                        return true;
                    }, () => form.ShowDialog(start));
                    Assert.Equal(moved, reopened);
                    Assert.Equal(FormWindowState.Normal, form.WindowState);
                    // The label width is checked against the reopened client width, showing the
                    // resizer scaled the label to the restored size.
                    AssertNear(64.0 * clientWidth / 328, labelWidth);
                }
            }
        }

        [Fact]
        public void AFormOutsideANamespaceWithAPlainSizePosComesBackWhereItWasLeft()
        {
            Rectangle moved = new Rectangle(70, 80, 400, 250);
            Exception raised = null;
            // Any exception raised while loading or saving would reach this handler, and the test
            // expects none.
            System.Threading.ThreadExceptionEventHandler report = (sender, e) => raised = e.Exception;
            Application.ThreadException += report;
            try
            {
                using (PlainPosForm form = new PlainPosForm())
                {
                    TestUi.Show(form);
                    form.Bounds = moved;
                    Application.DoEvents();
                    form.Close();
                }
                using (PlainPosForm form = new PlainPosForm())
                {
                    TestUi.Show(form);
                    Assert.Equal(moved, form.Bounds);
                }
            }
            finally
            {
                Application.ThreadException -= report;
            }
            Assert.Null(raised);
            // With no namespace, the stored file is named from the type name twice, once for the
            // namespace part and once for the class.
            Assert.True(File.Exists(Path.Combine(TestUi.SizePosFolder, "PlainPosForm.PlainPosForm.spr")));
        }

        private static string Stored(string name)
        {
            // Stored files for PosForm go under SizeLib., followed by the form name.
            return Path.Combine(TestUi.SizePosFolder, "SizeLib." + name + ".spr");
        }

        private static void Store(string xml)
        {
            // The folder is created first so the write works even before any form has saved.
            Directory.CreateDirectory(TestUi.SizePosFolder);
            File.WriteAllText(Stored("PosForm"), xml);
        }

        [Fact]
        public void OptionsTurnedOffStoreMinValueAndTheFormKeepsItsOwnValues()
        {
            File.Delete(Stored("PosForm"));
            using (PosForm form = new PosForm(pos =>
            {
                pos.SaveFormSize = false;
                pos.SaveFormPosition = false;
                pos.SaveWindowState = false;
                pos.CatchResolutionChanges = false;
            }))
            {
                TestUi.Show(form);
                form.Bounds = new Rectangle(70, 80, 400, 250);
                Application.DoEvents();
                form.Close();
            }
            XmlDocument stored = new XmlDocument();
            stored.Load(Stored("PosForm"));
            foreach (string name in new[] { "Top", "Left", "Height", "Width", "WindowState", "ScreenHeight", "ScreenWidth" })
            {
                // Each switched-off value is stored as int.MinValue.
                Assert.Equal(int.MinValue.ToString(), stored.DocumentElement.GetAttribute(name));
            }

            using (PosForm form = new PosForm(pos => { }))
            {
                TestUi.Show(form);
                // On reopening, those values are not applied, and the form keeps its designed
                // bounds and Normal state.
                Assert.Equal(PosForm.Designed, form.Bounds);
                Assert.Equal(FormWindowState.Normal, form.WindowState);
            }
        }

        [Fact]
        public void AStoredScreenSizeOtherThanTheWorkingAreaScalesTheStoredBounds()
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            // The stored screen is half the working area. On a 1920 by 1080 area, the stored
            // values are 960 and 540, both scales are 2, and the bounds become (20,40,300,200).
            Store(string.Format("<PosForm Top=\"20\" Left=\"10\" Height=\"100\" Width=\"150\" WindowState=\"0\" ScreenHeight=\"{0}\" ScreenWidth=\"{1}\" />", area.Height / 2, area.Width / 2));
            using (PosForm form = new PosForm(pos => { }))
            {
                TestUi.Show(form);
                double x = area.Width / (double)(area.Width / 2);
                double y = area.Height / (double)(area.Height / 2);
                // Convert.ToInt32 rounds to the nearest integer, which handles odd working-area
                // sizes, where the halved screen makes the scale slightly above 2.
                Assert.Equal(new Rectangle(Convert.ToInt32(10 * x), Convert.ToInt32(20 * y), Convert.ToInt32(150 * x), Convert.ToInt32(100 * y)), form.Bounds);
            }
        }

        [Fact]
        public void AMissingOrBrokenFileLeavesTheFormAsDesigned()
        {
            File.Delete(Stored("PosForm"));
            using (PosForm form = new PosForm(pos => { }))
            {
                TestUi.Show(form);
                Assert.Equal(PosForm.Designed, form.Bounds);
            }

            // The stored text is cut off mid-tag, so it is not valid XML, and the form must still
            // open as designed.
            Store("<PosForm Top=\"twenty\"");
            using (PosForm form = new PosForm(pos => { }))
            {
                TestUi.Show(form);
                Assert.Equal(PosForm.Designed, form.Bounds);
            }
        }
    }

    /// <summary>
    /// A form with an SLSizePos; its stored values go to SizeLib.PosForm.spr.
    /// </summary>
    internal class PosForm : Form
    {
        /// <summary>
        /// The bounds the form is built with, which tests expect back when nothing stored is
        /// applied.
        /// </summary>
        public static readonly Rectangle Designed = new Rectangle(30, 40, 300, 200);
        /// <summary>
        /// Owns the SLSizePos and is disposed with the form.
        /// </summary>
        private readonly IContainer Parts = new Container();

        public PosForm(Action<SLSizePos> options)
        {
            // Options are applied to the component before it is attached to the form.
            SLSizePos sizePos = TestUi.Licensed(() => new SLSizePos(Parts));
            options(sizePos);
            sizePos.MainContainer = this;
            Name = "PosForm";
            // Manual start position keeps Windows from placing the form elsewhere, so Bounds is
            // what appears when nothing stored is applied.
            StartPosition = FormStartPosition.Manual;
            Bounds = Designed;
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
}

/// <summary>
/// A form declared outside any namespace, with no dot in its title, whose SLSizePos is made
/// without a container.
/// </summary>
internal class PlainPosForm : Form
{
    /// <summary>
    /// Made without a container, so this form disposes it itself in Dispose.
    /// </summary>
    private readonly SLSizePos SizePos;

    public PlainPosForm()
    {
        SizePos = SizeLib.Tests.TestUi.Licensed(() => new SLSizePos());
        SizePos.MainContainer = this;
        // Font scaling is set explicitly, and the test expects saving and restoring to raise no
        // exception with this form.
        AutoScaleMode = AutoScaleMode.Font;
        Name = "PlainPosForm";
        Text = "Plain";
        StartPosition = FormStartPosition.Manual;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            SizePos.Dispose();
        }
        base.Dispose(disposing);
    }
}
