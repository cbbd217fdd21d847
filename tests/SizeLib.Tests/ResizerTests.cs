/*
 * Exercises the resizer through a test form. Each test builds controls at known bounds and puts
 * them on a ResizerForm. It shows the form with TestUi and resizes the client area by chosen
 * factors relative to a starting size. It then compares the controls' bounds, fonts, images and
 * custom properties with what those factors predict. Per-control settings go on the control's
 * entry in form.Resizer.Controls, looked up with FromControl. Some tests resize back to factor 1
 * to check that each step is computed from the stored base layout, not from the last scaled one.
 */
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
        /// <summary>
        /// Every button made here is 100 by 30, and the worked numbers in the tests below rely on
        /// that size.
        /// </summary>
        private static Button NewButton(int left, int top)
        {
            return new Button { Left = left, Top = top, Width = 100, Height = 30, Text = "Button" };
        }

        /// <summary>
        /// Allows one pixel either way, because scaled bounds are rounded to whole pixels while the
        /// expected value is computed in doubles.
        /// </summary>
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
                // The starting size is read only after the form is shown, so the factors below are
                // measured against the laid-out window.
                TestUi.Show(form);
                Size start = form.ClientSize;
                // The checkbox sits inside the group box, so the list covers both a top-level
                // control and a nested one.
                Control[] controls = { button, text, group, check };
                Rectangle[] first = Array.ConvertAll(controls, c => c.Bounds);
                float[] fonts = Array.ConvertAll(controls, c => c.Font.Size);

                // The expected scales are measured from the client size actually reached, so the
                // asserts don't depend on the requested size being met exactly.
                TestUi.Resize(form, 2, 1.5, start);
                double x = form.ClientSize.Width / (double)start.Width;
                double y = form.ClientSize.Height / (double)start.Height;
                for (int i = 0; i < controls.Length; i++)
                {
                    AssertNear(first[i].Left * x, controls[i].Left);
                    AssertNear(first[i].Width * x, controls[i].Width);
                    AssertNear(first[i].Top * y, controls[i].Top);
                    AssertNear(first[i].Height * y, controls[i].Height);
                    // Fonts follow the smaller of the two scales, so with 2 across and 1.5 down a
                    // font grows by 1.5.
                    Assert.Equal(fonts[i] * Math.Min(x, y), controls[i].Font.Size, 1);
                }

                // Going back to factor 1 must give the exact first bounds and fonts, which shows
                // that each resize works from the stored base and not from the previous scaled
                // values.
                TestUi.Resize(form, 1, 1, start);
                for (int i = 0; i < controls.Length; i++)
                {
                    Assert.Equal(first[i], controls[i].Bounds);
                    Assert.Equal(fonts[i], controls[i].Font.Size, 1);
                }
            }
        }

        [Fact]
        public void TheFirstComponentInANewLicenceContextShowsTheAboutFormThenResizes()
        {
            // A fresh LicenseContext makes this the first component in its context, and the saved
            // one is restored in finally so other tests see the usual context.
            LicenseContext saved = LicenseManager.CurrentContext;
            LicenseManager.CurrentContext = new LicenseContext();
            try
            {
                int shown = TestUi.AboutShown;
                Button button = NewButton(20, 10);
                using (ResizerForm form = new ResizerForm(button))
                {
                    // Building the form's resizer shows the about form once.
                    Assert.Equal(shown + 1, TestUi.AboutShown);
                    // A second component made in the same context leaves the count unchanged.
                    TestUi.Licensed(() => new SLSizePos()).Dispose();
                    Assert.Equal(shown + 1, TestUi.AboutShown);

                    TestUi.Show(form);
                    TestUi.Resize(form, 2, 2, form.ClientSize);
                    // With the button at (20,10,100,30) and a factor of 2, the bounds become
                    // (40,20,200,60).
                    Assert.Equal(new Rectangle(40, 20, 200, 60), button.Bounds);
                }
            }
            finally
            {
                LicenseManager.CurrentContext = saved;
            }
        }

        [Fact]
        public void ControlAndImageSizeLimitsHold()
        {
            Button capped = NewButton(10, 10);
            Button floored = NewButton(10, 100);
            Button pictured = NewButton(10, 200);
            pictured.Image = new Bitmap(40, 20);
            using (ResizerForm form = new ResizerForm(capped, floored, pictured))
            {
                // A zero in a limit leaves that side open: here there is no minimum, and the size
                // is capped at 150 by 40.
                form.Resizer.Controls.FromControl(capped).ControlSize = new SLSizeSize(Size.Empty, new Size(150, 40));
                form.Resizer.Controls.FromControl(floored).ControlSize = new SLSizeSize(new Size(80, 25), Size.Empty);
                form.Resizer.Controls.FromControl(pictured).ImageSize = new SLSizeSize(new Size(30, 16), new Size(60, 0));
                TestUi.Show(form);
                Size start = form.ClientSize;

                // At factor 2, every button would become 200 by 60. The capped button stops at 150
                // by 40, and the floored one is unaffected. The 40 by 20 image would become 80 by
                // 40: its width is capped at 60, and its zero maximum height leaves 40.
                TestUi.Resize(form, 2, 2, start);
                Assert.Equal(new Size(150, 40), capped.Size);
                Assert.Equal(new Size(200, 60), floored.Size);
                Assert.Equal(new Size(60, 40), pictured.Image.Size);

                // At factor 0.5, the buttons would be 50 by 15. With no minimum, the capped button
                // reaches that size. The floored button is held at 80 by 25. The image would be 20
                // by 10 and is held at its 30 by 16 floor.
                TestUi.Resize(form, 0.5, 0.5, start);
                Assert.Equal(new Size(50, 15), capped.Size);
                Assert.Equal(new Size(80, 25), floored.Size);
                Assert.Equal(new Size(30, 16), pictured.Image.Size);
            }
        }

        [Fact]
        public void SwitchedOffPartsKeepTheirValues()
        {
            Button whole = NewButton(10, 10);
            Button across = NewButton(10, 60);
            Button down = NewButton(10, 110);
            Button font = NewButton(10, 160);
            Button image = NewButton(10, 210);
            image.Image = new Bitmap(40, 20);
            using (ResizerForm form = new ResizerForm(whole, across, down, font, image))
            {
                // Each button switches off one part. The others all start 100 by 30, so any change
                // seen comes from the parts still on.
                form.Resizer.Controls.FromControl(whole).Resize = false;
                form.Resizer.Controls.FromControl(across).ResizeHorizontally = false;
                form.Resizer.Controls.FromControl(down).ResizeVertically = false;
                form.Resizer.Controls.FromControl(font).ResizeFont = false;
                form.Resizer.Controls.FromControl(image).ResizeImage = false;
                TestUi.Show(form);
                float size = whole.Font.Size;

                // With 2 across and 1.5 down, the button with Resize off keeps (10,10,100,30) and
                // its font. With horizontal resizing off, left and width stay while top 60 becomes
                // 90 and height 30 becomes 45. With vertical resizing off, it is the reverse:
                // (20,110,200,30).
                TestUi.Resize(form, 2, 1.5, form.ClientSize);
                Assert.Equal(new Rectangle(10, 10, 100, 30), whole.Bounds);
                Assert.Equal(size, whole.Font.Size);
                Assert.Equal(new Rectangle(10, 90, 100, 45), across.Bounds);
                Assert.Equal(new Rectangle(20, 110, 200, 30), down.Bounds);
                // Top 160 becomes 240 while the font keeps its size.
                Assert.Equal(new Rectangle(20, 240, 200, 45), font.Bounds);
                Assert.Equal(size, font.Font.Size);
                // With ResizeImage off, the image keeps 40 by 20, but the button's font still
                // grows by the smaller scale, 1.5.
                Assert.Equal(new Size(40, 20), image.Image.Size);
                Assert.Equal(size * 1.5, image.Font.Size, 1);
            }
        }

        [Fact]
        public void BeforeResizeControlChangesOrIgnoresAControlAndAfterResizeGivesTheScales()
        {
            Button changed = NewButton(10, 10);
            Button ignored = NewButton(10, 60);
            using (ResizerForm form = new ResizerForm(changed, ignored))
            {
                AfterResizeEventArgs after = null;
                // The handler runs per control before it is changed. Setting NewWidth replaces the
                // computed width, and setting Ignore leaves that control's bounds and font
                // untouched.
                form.Resizer.BeforeResizeControl += (object sender, ref BeforeResizeControlEventArgs e) =>
                {
                    if (e.CurrentControl == changed)
                        e.NewWidth = 123;
                    if (e.CurrentControl == ignored)
                        e.Ignore = true;
                };
                form.Resizer.AfterResize += (sender, e) => after = e;
                TestUi.Show(form);
                float size = ignored.Font.Size;

                TestUi.Resize(form, 2, 1.5, form.ClientSize);
                // Left 10×2 = 20, top 10×1.5 = 15 and height 30×1.5 = 45 are computed as usual,
                // but the width is the 123 set in the handler.
                Assert.Equal(new Rectangle(20, 15, 123, 45), changed.Bounds);
                Assert.Equal(new Rectangle(10, 60, 100, 30), ignored.Bounds);
                Assert.Equal(size, ignored.Font.Size);
                // AfterResize reports the scales used, and FontScale is the smaller of XScale and
                // YScale.
                Assert.Equal(2, after.XScale);
                Assert.Equal(1.5, after.YScale);
                Assert.Equal(1.5, after.FontScale);
            }
        }

        [Fact]
        public void TheLayoutLeftWhileDisabledBecomesTheNewBase()
        {
            Button button = NewButton(20, 10);
            using (ResizerForm form = new ResizerForm(button))
            {
                TestUi.Show(form);
                Size start = form.ClientSize;
                // While disabled, resizing the form leaves the button where it was.
                form.Resizer.Enabled = false;
                TestUi.Resize(form, 2, 2, start);
                Assert.Equal(new Rectangle(20, 10, 100, 30), button.Bounds);

                // The button is moved while the resizer is off.
                button.Left = 60;
                form.Resizer.Enabled = true;
                TestUi.Resize(form, 3, 3, start);
                // The bounds left at re-enabling, with Left now 60, are taken as the layout for
                // the starting size. At factor 3, they become 60×3 = 180, 10×3 = 30, 100×3 = 300
                // and 30×3 = 90.
                Assert.Equal(new Rectangle(180, 30, 300, 90), button.Bounds);
            }
        }

        [Fact]
        public void AControlMovedByCodeKeepsItsNewPlace()
        {
            Button button = NewButton(20, 10);
            TabControl tabs = new TabControl { Left = 10, Top = 100, Width = 300, Height = 150 };
            TabPage page = new TabPage();
            tabs.TabPages.Add(page);
            Button inPage = NewButton(10, 10);
            page.Controls.Add(inPage);
            using (ResizerForm form = new ResizerForm(button, tabs))
            {
                TestUi.Show(form);
                Size start = form.ClientSize;
                Size pageStart = page.ClientSize;
                // The page's own scale after the first resize is kept, because the page does not
                // grow by the form's factor.
                TestUi.Resize(form, 2, 2, start);
                double before = page.ClientSize.Width / (double)pageStart.Width;
                // Both buttons are moved by code while the form is at factor 2.
                button.Left = 100;
                inPage.Left = 100;
                TestUi.Resize(form, 3, 3, start);
                // The new Left of 100 at factor 2 is turned back into a base of 50, and at factor
                // 3 it becomes 150. The other sides simply follow the factor of 3.
                Assert.Equal(new Rectangle(150, 30, 300, 90), button.Bounds);
                // The page's own scale turns the new place back into a (truncated) base.
                AssertNear((int)(100 / before) * page.ClientSize.Width / (double)pageStart.Width, inPage.Left);
            }
        }

        [Fact]
        public void ControlsOnATabPageOrABorderedPanelScaleFromTheirParent()
        {
            TabControl tabs = new TabControl { Left = 10, Top = 10, Width = 300, Height = 200 };
            TabPage page = new TabPage();
            tabs.TabPages.Add(page);
            Button inPage = new Button { Left = 10, Top = 10, Width = 100, Height = 60 };
            page.Controls.Add(inPage);
            Panel framed = new Panel { Left = 10, Top = 220, Width = 200, Height = 60, BorderStyle = BorderStyle.Fixed3D };
            Button inFrame = new Button { Left = 10, Top = 10, Width = 100, Height = 30 };
            framed.Controls.Add(inFrame);
            using (ResizerForm form = new ResizerForm(tabs, framed))
            {
                // The panel keeps its size, and the button inside is told to scale from that panel
                // rather than from the form.
                form.Resizer.Controls.FromControl(framed).Resize = false;
                form.Resizer.Controls.FromControl(inFrame).ScaleSource = ScaleSource.ParentContainer;
                TestUi.Show(form);
                // Without any setting, a control on a tab page reports ParentContainer as its
                // scale source once the form is shown.
                Assert.Equal(ScaleSource.ParentContainer, form.Resizer.Controls.FromControl(inPage).ScaleSource);
                Size pageStart = page.Size;

                TestUi.Resize(form, 2, 1.5, form.ClientSize);
                double x = page.ClientSize.Width / (double)pageStart.Width;
                double y = page.ClientSize.Height / (double)pageStart.Height;
                // The page's height ratio differs from the form's 1.5, so the asserts below show
                // that the page's ratio is the one applied.
                Assert.NotEqual(1.5, y, 2);
                AssertNear(10 * x, inPage.Left);
                AssertNear(100 * x, inPage.Width);
                AssertNear(10 * y, inPage.Top);
                AssertNear(60 * y, inPage.Height);
                // The panel keeps its size, so the button inside its border keeps its own.
                Assert.Equal(new Rectangle(10, 10, 100, 30), inFrame.Bounds);
            }
        }

        [Fact]
        public void AMinimisedFormIsNotRescaled()
        {
            Button button = NewButton(20, 10);
            // Not shown, so the form has no window and reports the window state it was given.
            using (ResizerForm form = new ResizerForm(AutoScaleMode.None, button))
            {
                Size start = form.ClientSize;
                form.WindowState = FormWindowState.Minimized;
                // While minimised, the resize leaves the button alone.
                TestUi.Resize(form, 2, 2, start);
                Assert.Equal(new Rectangle(20, 10, 100, 30), button.Bounds);

                form.WindowState = FormWindowState.Normal;
                // Back in Normal state, the resize scales from the original base: (20,10,100,30)
                // at factor 3 gives (60,30,300,90).
                TestUi.Resize(form, 3, 3, start);
                Assert.Equal(new Rectangle(60, 30, 300, 90), button.Bounds);
            }
        }

        [Fact]
        public void ControlsAddedAtRunTimeAreTrackedAndRemovedOnesDropped()
        {
            Button first = NewButton(20, 10);
            TabControl tabs = new TabControl { Left = 10, Top = 150, Width = 300, Height = 100 };
            TabPage page = new TabPage();
            tabs.TabPages.Add(page);
            using (ResizerForm form = new ResizerForm(first, tabs))
            {
                TestUi.Show(form);
                Size start = form.ClientSize;
                TestUi.Resize(form, 2, 2, start);

                Button added = new Button { Left = 40, Top = 100, Width = 200, Height = 60 };
                // Adding a control to the form registers it with the resizer at once, and removing
                // one drops it.
                form.Controls.Add(added);
                Assert.True(form.Resizer.Controls.ContainsControl(added));
                form.Controls.Remove(first);
                Assert.False(form.Resizer.Controls.ContainsControl(first));
                // A control added to a page scales from the page as it is now.
                Button inPage = NewButton(10, 10);
                page.Controls.Add(inPage);
                Size pageNow = page.ClientSize;

                TestUi.Resize(form, 1, 1, start);
                // The added button arrived while the form was at factor 2, so (40,100,200,60) was
                // stored as a base of (20,50,100,30). Going back to factor 1 gives that base.
                Assert.Equal(new Rectangle(20, 50, 100, 30), added.Bounds);
                // Once removed, the first button is no longer tracked and keeps the factor-2
                // bounds it had.
                Assert.Equal(new Rectangle(40, 20, 200, 60), first.Bounds);
                // The page-added button's width follows the page's change since it was added, not
                // since the form was first shown.
                AssertNear(100.0 * page.ClientSize.Width / pageNow.Width, inPage.Width);
            }
        }

        [Fact]
        public void PropertyItemsOfEachTypeScaleWithinTheirLimits()
        {
            // The fields give one property of each type the items below handle: numeric, point,
            // size, image and font.
            Gauge gauge = new Gauge { Left = 10, Top = 10, Width = 50, Height = 50, Number = 10, Spot = new Point(10, 10), Area = new Size(20, 20), Picture = new Bitmap(20, 10), Lettering = new Font(FontFamily.GenericSansSerif, 10) };
            using (ResizerForm form = new ResizerForm(gauge))
            {
                SLPropertyItemCollection items = form.Resizer.Controls.FromControl(gauge).Properties;
                items.Add(new SLPropertyItem(ScaleType.XScale, "Number", PropertyType.Numeric) { NumericSize = new SLNumericSize(0, 15) });
                items.Add(new SLPropertyItem(ScaleType.XScale, "Spot", PropertyType.Point) { PointSize = new SLPointSize(Point.Empty, new Point(0, 12)) });
                items.Add(new SLPropertyItem(ScaleType.XScale, "Area", PropertyType.Size) { SizeSize = new SLSizeSize(Size.Empty, new Size(30, 0)) });
                items.Add(new SLPropertyItem(ScaleType.XScale, "Picture", PropertyType.Image) { ImageSize = new SLSizeSize(Size.Empty, new Size(0, 12)) });
                items.Add(new SLPropertyItem(ScaleType.FontScale, "Lettering", PropertyType.Font) { FontSize = new SLFontSize(0, 13) });
                TestUi.Show(form);
                Size start = form.ClientSize;

                // With 2 across and 1.5 down, Number 10 becomes 20 and is capped at 15. Spot X 10
                // becomes 20, and its Y is capped at 12. Area's width 20×2 = 40 is capped at 30,
                // and its height becomes 20×1.5 = 30. The picture becomes 40 wide with its height
                // capped at 12. The 10-point font grows by 1.5 to 15 and is capped at 13.
                TestUi.Resize(form, 2, 1.5, start);
                Assert.Equal(15, gauge.Number);
                Assert.Equal(new Point(20, 12), gauge.Spot);
                Assert.Equal(new Size(30, 30), gauge.Area);
                Assert.Equal(new Size(40, 12), gauge.Picture.Size);
                Assert.Equal(13, gauge.Lettering.Size, 1);

                // Returning to factor 1 restores every original value, so the caps did not
                // overwrite the stored base.
                TestUi.Resize(form, 1, 1, start);
                Assert.Equal(10, gauge.Number);
                Assert.Equal(new Point(10, 10), gauge.Spot);
                Assert.Equal(new Size(20, 20), gauge.Area);
                Assert.Equal(new Size(20, 10), gauge.Picture.Size);
                Assert.Equal(10, gauge.Lettering.Size, 1);
            }
        }

        [Fact]
        public void AnInvalidPropertyPathIsRefused()
        {
            Gauge gauge = new Gauge();
            using (ResizerForm form = new ResizerForm(gauge))
            {
                SLPropertyItem item = new SLPropertyItem(ScaleType.XScale, "Number", PropertyType.Numeric);
                form.Resizer.Controls.FromControl(gauge).Properties.Add(item);
                // A name the control has no property for is refused when set.
                Assert.Throws<ArgumentException>(() => item.Property = "Missing");
                // Spot exists but holds a Point, which does not fit this Numeric item, so it is
                // refused too.
                Assert.Throws<ArgumentException>(() => item.Property = "Spot");

                // Designer code adds its items inside the initialisation block; the form's Load checks
                // them, and the window reports what Load throws as a thread exception.
                ((ISupportInitialize)form.Resizer).BeginInit();
                // Inside BeginInit and EndInit, the invalid name is accepted and not checked until
                // the form loads.
                form.Resizer.Controls.FromControl(gauge).Properties.Add(new SLPropertyItem(ScaleType.XScale, "Missing", PropertyType.Numeric));
                ((ISupportInitialize)form.Resizer).EndInit();
                Exception raised = null;
                System.Threading.ThreadExceptionEventHandler report = (sender, e) => raised = e.Exception;
                Application.ThreadException += report;
                try
                {
                    TestUi.Show(form);
                }
                finally
                {
                    Application.ThreadException -= report;
                }
                // The handler is removed in finally, so later tests don't collect this exception.
                Assert.IsType<ArgumentException>(raised);
            }
        }

        [Fact]
        public void TypeConvertersGiveTheGridTexts()
        {
            // A limit pair is shown as minimum and maximum separated by a semicolon.
            Assert.Equal("8;12", TypeDescriptor.GetConverter(typeof(SLFontSize)).ConvertToString(new SLFontSize(8, 12)));
            Assert.Equal("0;100", TypeDescriptor.GetConverter(typeof(SLNumericSize)).ConvertToString(new SLNumericSize(0, 100)));
            TypeConverter items = TypeDescriptor.GetConverter(typeof(SLPropertyItem));
            // A property item is shown as its property name in brackets, and an item with no
            // property as [None].
            Assert.Equal("[Width]", items.ConvertToString(new SLPropertyItem(ScaleType.XScale, "Width", PropertyType.Numeric)));
            Assert.Equal("[None]", items.ConvertToString(new SLPropertyItem()));
        }

        [Fact]
        public void AFontMinimumAloneHoldsTheFloorAndAMaximumAloneTheCeiling()
        {
            Button floor = NewButton(10, 10);
            Button ceiling = NewButton(10, 60);
            floor.Font = ceiling.Font = new Font(FontFamily.GenericSansSerif, 10);
            Gauge floorItem = new Gauge { Lettering = new Font(FontFamily.GenericSansSerif, 10) };
            Gauge ceilingItem = new Gauge { Lettering = new Font(FontFamily.GenericSansSerif, 10) };
            using (ResizerForm form = new ResizerForm(floor, ceiling, floorItem, ceilingItem))
            {
                // A zero in a font limit leaves that side open. This button only has a floor of 8,
                // and the next one only a ceiling of 12.
                form.Resizer.Controls.FromControl(floor).FontSize = new SLFontSize(8, 0);
                form.Resizer.Controls.FromControl(ceiling).FontSize = new SLFontSize(0, 12);
                form.Resizer.Controls.FromControl(floorItem).Properties.Add(new SLPropertyItem(ScaleType.FontScale, "Lettering", PropertyType.Font) { FontSize = new SLFontSize(8, 0) });
                form.Resizer.Controls.FromControl(ceilingItem).Properties.Add(new SLPropertyItem(ScaleType.FontScale, "Lettering", PropertyType.Font) { FontSize = new SLFontSize(0, 12) });
                TestUi.Show(form);
                Size start = form.ClientSize;

                // At factor 1.5, the 10-point fonts would become 15. The floor-only ones reach 15,
                // and the ceiling-only ones stop at 12.
                TestUi.Resize(form, 1.5, 1.5, start);
                Assert.Equal(15, floor.Font.Size, 1);
                Assert.Equal(15, floorItem.Lettering.Size, 1);
                Assert.Equal(12, ceiling.Font.Size, 1);
                Assert.Equal(12, ceilingItem.Lettering.Size, 1);

                // At factor 0.5, the fonts would become 5. The floor-only ones are held at 8, and
                // the ceiling-only ones reach 5.
                TestUi.Resize(form, 0.5, 0.5, start);
                Assert.Equal(8, floor.Font.Size, 1);
                Assert.Equal(8, floorItem.Lettering.Size, 1);
                Assert.Equal(5, ceiling.Font.Size, 1);
                Assert.Equal(5, ceilingItem.Lettering.Size, 1);
            }
        }
    }
}
