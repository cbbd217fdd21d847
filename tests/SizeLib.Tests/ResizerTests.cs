using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Draterio.Windows.Forms.SizeLib.v3;
using Xunit;

namespace SizeLib.Tests
{
    public class ResizerTests
    {
        private static Button NewButton(int left, int top)
        {
            return new Button { Left = left, Top = top, Width = 100, Height = 30, Text = "Button" };
        }

        private static void AssertNear(double expected, double actual)
        {
            Assert.InRange(actual, expected - 1, expected + 1);
        }

        [Fact]
        public void ControlsFollowTheFormAndComeBack()
        {
            Button button = NewButton(20, 10);
            Label text = new Label { Left = 150, Top = 60, Width = 120, Height = 20, Text = "Label" };
            CheckBox check = new CheckBox { Left = 10, Top = 20, Width = 80, Height = 20, Text = "Check" };
            GroupBox group = new GroupBox { Left = 20, Top = 120, Width = 300, Height = 100 };
            group.Controls.Add(check);
            using (ResizerForm form = new ResizerForm(button, text, group))
            {
                TestUi.Show(form);
                Size start = form.ClientSize;
                Control[] controls = { button, text, group, check };
                Rectangle[] first = Array.ConvertAll(controls, c => c.Bounds);
                float[] fonts = Array.ConvertAll(controls, c => c.Font.Size);

                TestUi.Resize(form, 2, 1.5, start);
                double x = form.ClientSize.Width / (double)start.Width;
                double y = form.ClientSize.Height / (double)start.Height;
                for (int i = 0; i < controls.Length; i++)
                {
                    AssertNear(first[i].Left * x, controls[i].Left);
                    AssertNear(first[i].Width * x, controls[i].Width);
                    AssertNear(first[i].Top * y, controls[i].Top);
                    AssertNear(first[i].Height * y, controls[i].Height);
                    Assert.Equal(fonts[i] * Math.Min(x, y), controls[i].Font.Size, 1);
                }

                TestUi.Resize(form, 1, 1, start);
                for (int i = 0; i < controls.Length; i++)
                {
                    Assert.Equal(first[i], controls[i].Bounds);
                    Assert.Equal(fonts[i], controls[i].Font.Size, 1);
                }
            }
        }
    }
}
