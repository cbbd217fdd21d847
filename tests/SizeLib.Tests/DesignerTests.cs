/*
 * Runs the library's design-time jobs in the DesignHost designer and checks their effects.
 * Designing loads a fresh surface, which also sets a design-time licence context, and puts the
 * caller's context back afterwards. Exclude builds a step that is passed to TestUi.Driving
 * alongside the verb call, to work the Resize Wizard. DropDown plays both the property grid's
 * context and the editor service for SLPropertyUITypeEditor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Draterio.Windows.Forms.SizeLib.v3;
using Xunit;

namespace SizeLib.Tests
{
    /// <summary>
    /// The design-time jobs, in the designer host of examples/DesignHost.
    /// </summary>
    public class DesignerTests
    {
        public DesignerTests()
        {
            // The designer host's licence check writes under the temporary application-data folder.
            Directory.CreateDirectory(TestUi.AppData);
        }

        private static void Designing(Action<DesignSurface, SLResizer> test)
        {
            // Load replaces LicenseManager.CurrentContext, so the saved context is restored even
            // when the test throws.
            LicenseContext saved = LicenseManager.CurrentContext;
            try
            {
                using (DesignSurface surface = new DesignSurface())
                {
                    // Load runs inside the using block, so the surface and its components are
                    // disposed after each test.
                    test(surface, DesignHost.Program.Load(surface));
                }
            }
            finally
            {
                LicenseManager.CurrentContext = saved;
            }
        }

        /// <summary>
        /// Excludes one control in the Resize Wizard and presses the button. Without a window
        /// manager the wizard is never activated, so the step raises its activation first.
        /// </summary>
        private static Func<Form, bool> Exclude(string name, string button)
        {
            // The lambda captures this flag, so activation is raised only on the first call for
            // this Exclude step.
            bool activated = false;
            return wizard =>
            {
                // Any form other than the wizard gets false.
                if (wizard.GetType().Name != "PPageResizeWizard")
                    return false;
                if (!activated)
                {
                    // OnActivated is protected, so it is reached by reflection. It raises
                    // Activated, as a real activation would.
                    typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wizard, new object[] { EventArgs.Empty });
                    activated = true;
                }
                // The wizard is worked only once its Opacity has reached 1; until then the step
                // returns false.
                if (wizard.Opacity < 1)
                    return false;
                // Selecting by a string works only if the list's items equal the control names.
                ListBox included = (ListBox)wizard.Controls["LstInControls"];
                included.SelectedItem = name;
                ((Button)wizard.Controls["BtnExclude"]).PerformClick();
                ((Button)wizard.Controls[button]).PerformClick();
                return true;
            };
        }

        [Fact]
        public void ResizeWizardOkWritesTheExclusionBackAndCancelDiscardsIt()
        {
            Designing((surface, resizer) =>
            {
                // Excluding textBox1 and pressing OK must clear only its Resize flag. label1,
                // which sits inside a tab page, keeps Resize and takes its scale from its parent
                // container.
                TestUi.Driving(Exclude("textBox1", "BtnOk"), () => DesignHost.Program.Invoke(surface, "Resize Wizard"));
                Assert.False(resizer.Controls.FromControlName("textBox1").Resize);
                Assert.True(resizer.Controls.FromControlName("button1").Resize);
                Assert.True(resizer.Controls.FromControlName("label1").Resize);
                Assert.Equal(ScaleSource.ParentContainer, resizer.Controls.FromControlName("label1").ScaleSource);

                // A second run that excludes button1 but cancels must leave button1 included and
                // keep the earlier exclusion.
                TestUi.Driving(Exclude("button1", "BtnCancel"), () => DesignHost.Program.Invoke(surface, "Resize Wizard"));
                Assert.True(resizer.Controls.FromControlName("button1").Resize);
                Assert.False(resizer.Controls.FromControlName("textBox1").Resize);
            });
        }

        [Fact]
        public void PropertyPickerListsOnlyTheAskedTypeAndItsPathIsAccepted()
        {
            // The item goes into an entry whose control is a Button. The editor reaches that
            // control through the item's Parent.
            SLControl entry = new SLControl { Control = new Button() };
            SLPropertyItem item = new SLPropertyItem();
            entry.Properties.Add(item);
            foreach (PropertyType type in new[] { PropertyType.Font, PropertyType.Numeric, PropertyType.Image, PropertyType.Size, PropertyType.Point })
            {
                item.PropertyType = type;
                DropDown dropDown = new DropDown(item);
                // The same object serves as both context and service provider. Because the context
                // is not null, the empty value is not used.
                string path = (string)new SLPropertyUITypeEditor().EditValue(dropDown, dropDown, "");

                Assert.NotEmpty(dropDown.Leaves);
                foreach (string leaf in dropDown.Leaves)
                {
                    // Assigning every leaf checks that Property accepts each path the picker
                    // offers.
                    item.Property = leaf;
                }
                // DropDownControl selected the first leaf and pressed OK, so EditValue returns
                // that path.
                Assert.Equal(dropDown.Leaves[0], path);
                item.Property = path;
            }
        }

        [Fact]
        public void CleanStoredFormValuesDeletesTheSprFilesOnly()
        {
            // There are two .spr files and one other file. The verb must delete the first two and
            // keep the third.
            Directory.CreateDirectory(TestUi.SizePosFolder);
            string[] stored = { Path.Combine(TestUi.SizePosFolder, "A.Form1.spr"), Path.Combine(TestUi.SizePosFolder, "B.Form2.spr") };
            string kept = Path.Combine(TestUi.SizePosFolder, "notes.txt");
            foreach (string file in stored)
                File.WriteAllText(file, "<Form1 />");
            File.WriteAllText(kept, "kept");
            Designing((surface, resizer) =>
            {
                // The verb shows a message box, and exactly one matching form must be closed while
                // it runs.
                var closed = TestUi.Closing(f => f.GetType().Name.Contains("MessageBox"), () => DesignHost.Program.Invoke(surface, "Clean Stored Form Values"));
                Assert.Single(closed);
            });
            // These are checked after Designing returns, once the surface is disposed.
            Assert.False(File.Exists(stored[0]) || File.Exists(stored[1]));
            Assert.True(File.Exists(kept));
        }

        [Fact]
        public void OnTheDesignTimeLicencePathAComponentIsMadeInTheEvaluationPeriod()
        {
            Designing((surface, resizer) =>
            {
                // The site shows that CreateComponent made the resizer despite the licence check.
                // The .eval record shows that the check reached the evaluation monitor. The test
                // passes only while the recorded first use is under 15 days old.
                Assert.NotNull(resizer.Site);
                Assert.True(File.Exists(Path.Combine(TestUi.AppData, "EvaluationMonitor", "ozzy.sizelibnet.v305.eval")));
            });
        }

        /// <summary>
        /// The designer's drop-down for one property item: it shows the picker in a window, takes
        /// the paths of the tree's leaves, selects the first and presses OK.
        /// </summary>
        private class DropDown : ITypeDescriptorContext, IWindowsFormsEditorService
        {
            private readonly SLPropertyItem Item;
            public readonly List<string> Leaves = new List<string>();

            public DropDown(SLPropertyItem item)
            {
                Item = item;
            }

            /// <summary>
            /// This runs while EditValue waits. The picker is shown in a window before its tree is
            /// searched, and with no leaves, no button is pressed.
            /// </summary>
            public void DropDownControl(Control control)
            {
                using (Form window = new Form())
                {
                    window.Controls.Add(control);
                    TestUi.Show(window);
                    TreeView tree = (TreeView)control.Controls.Find("TrvProperties", true)[0];
                    List<TreeNode> leaves = new List<TreeNode>();
                    AddLeaves(tree.Nodes, leaves);
                    leaves.ForEach(leaf => Leaves.Add(leaf.FullPath));
                    if (leaves.Count > 0)
                    {
                        tree.SelectedNode = leaves[0];
                        ((Button)control.Controls.Find("BtnOk", true)[0]).PerformClick();
                    }
                }
            }

            /// <summary>
            /// The walk is depth-first in tree order, so Leaves[0] is the node that gets selected
            /// and returned.
            /// </summary>
            private static void AddLeaves(TreeNodeCollection nodes, List<TreeNode> leaves)
            {
                foreach (TreeNode node in nodes)
                {
                    if (node.Nodes.Count == 0)
                        leaves.Add(node);
                    else
                        AddLeaves(node.Nodes, leaves);
                }
            }

            /// <summary>
            /// Nothing needs closing here: DropDownControl returns by itself once its window is
            /// disposed.
            /// </summary>
            public void CloseDropDown()
            {
            }

            public DialogResult ShowDialog(Form dialog)
            {
                return DialogResult.None;
            }

            public object GetService(Type serviceType)
            {
                // Only the editor service is offered, which is the one service EditValue asks for.
                return serviceType == typeof(IWindowsFormsEditorService) ? this : null;
            }

            public IContainer Container
            {
                get { return null; }
            }

            public object Instance
            {
                // EditValue casts Instance to SLPropertyItem, so this must return the item.
                get { return Item; }
            }

            public PropertyDescriptor PropertyDescriptor
            {
                get { return TypeDescriptor.GetProperties(Item)["Property"]; }
            }

            public bool OnComponentChanging()
            {
                return true;
            }

            public void OnComponentChanged()
            {
            }
        }
    }
}
