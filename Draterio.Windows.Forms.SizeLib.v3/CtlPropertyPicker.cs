/*
 * Lets a user pick one writable, browsable property of a requested kind (font, image, numeric,
 * point or size) from an object's graph, and yields its dot-separated path. The constructor walks
 * the object with PopulatePropertiesTree. That walk recurses through nested objects and collection
 * items and uses MyObjects as a reference list of visited objects, so cycles and shared objects
 * are expanded once; the list is cleared once the tree is built. A non-empty incoming path is then
 * preselected by SetSelectedPropertyNode. Only leaf nodes enable Ok; Ok, or a double-click on a
 * leaf, stores the node's FullPath and raises OKClicked, while Cancel raises CancelClicked.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace Draterio.Windows.Forms.SizeLib.v3
{

    [ToolboxItem(false)]
    internal class CtlPropertyPicker : System.Windows.Forms.UserControl
    {
        #region Fields

        /// <summary>
        /// Holds the path passed to the constructor until Ok replaces it with the selected node's
        /// FullPath, for example "Items.Label[1].Font". Empty means nothing is preselected.
        /// </summary>
        protected string PPropertyPath = string.Empty;

        private System.Windows.Forms.TreeView TrvProperties;
        private System.Windows.Forms.Panel PnlBottom;
        private System.Windows.Forms.Button BtnOk;
        private System.Windows.Forms.Button BtnCancel;
        private System.Windows.Forms.ImageList ImgLst;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Objects already expanded during one tree build, compared by reference; it stops
        /// recursion on cycles and is emptied once construction finishes.
        /// </summary>
        private System.Collections.ArrayList MyObjects = new System.Collections.ArrayList();

        #endregion

        #region Events

        public event EventHandler OKClicked;
        public event EventHandler CancelClicked;

        #endregion

        #region Constructor and Disposal
        /// <summary>
        /// The root is registered as visited before the walk, so a property pointing back to it is
        /// not expanded. Preselection must run after the tree is complete because it searches the
        /// finished nodes.
        /// </summary>
        public CtlPropertyPicker(PropertyType propertyType, Object objectClass, String propertyPath)
        {
            InitializeComponent();

            MyObjects.Add(objectClass);
            PopulatePropertiesTree(objectClass, TrvProperties.Nodes, propertyType);
            MyObjects.Clear();

            this.PPropertyPath = propertyPath;
            if (this.PPropertyPath != String.Empty)
                SetSelectedPropertyNode(TrvProperties.Nodes);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ResourceManager resources = new ResourceManager(typeof(CtlPropertyPicker));
            this.TrvProperties = new System.Windows.Forms.TreeView();
            this.ImgLst = new ImageList(this.components);
            this.PnlBottom = new System.Windows.Forms.Panel();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.BtnOk = new System.Windows.Forms.Button();
            this.PnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // TrvProperties
            // 
            this.TrvProperties.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TrvProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TrvProperties.ImageList = this.ImgLst;
            this.TrvProperties.Location = new System.Drawing.Point(0, 0);
            this.TrvProperties.Name = "TrvProperties";
            this.TrvProperties.PathSeparator = ".";
            this.TrvProperties.Size = new System.Drawing.Size(168, 152);
            this.TrvProperties.Sorted = true;
            this.TrvProperties.TabIndex = 0;
            this.TrvProperties.DoubleClick += new System.EventHandler(this.TrvProperties_DoubleClick);
            this.TrvProperties.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TrvProperties_AfterSelect);
            // 
            // ImgLst
            // 
            this.ImgLst.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ImgLst.ImageSize = new System.Drawing.Size(16, 16);
            this.ImgLst.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImgLst.ImageStream")));
            this.ImgLst.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // PnlBottom
            // 
            this.PnlBottom.Controls.Add(this.BtnCancel);
            this.PnlBottom.Controls.Add(this.BtnOk);
            this.PnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PnlBottom.Location = new System.Drawing.Point(0, 152);
            this.PnlBottom.Name = "PnlBottom";
            this.PnlBottom.Size = new System.Drawing.Size(168, 32);
            this.PnlBottom.TabIndex = 1;
            // 
            // BtnCancel
            // 
            this.BtnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.BtnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.BtnCancel.Location = new System.Drawing.Point(88, 5);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.TabIndex = 1;
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // BtnOk
            // 
            this.BtnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.BtnOk.Enabled = false;
            this.BtnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.BtnOk.Location = new System.Drawing.Point(5, 5);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.TabIndex = 0;
            this.BtnOk.Text = "Ok";
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // CtlPropertyPicker
            // 
            this.Controls.Add(this.TrvProperties);
            this.Controls.Add(this.PnlBottom);
            this.Name = "CtlPropertyPicker";
            this.Size = new System.Drawing.Size(168, 184);
            this.PnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns the constructor's path until Ok has been pressed, and the selected leaf's
        /// FullPath afterwards.
        /// </summary>
        public string PropertyPath
        {
            get { return this.PPropertyPath; }
        }

        /// <summary>
        /// Adds a node under MyTreeNodes for each property of MyClass that matches MyPropertyType,
        /// recursing into collections and nested objects. It returns true only if at least one
        /// matching leaf was added somewhere beneath, and callers use that result to drop branches
        /// with no match. Each property is handled inside its own try, so a getter or cast that
        /// throws skips just that property.
        /// </summary>
        private bool PopulatePropertiesTree(Object MyClass, TreeNodeCollection MyTreeNodes, PropertyType MyPropertyType)
        {
            bool blnAdded = false;

            PropertyDescriptorCollection MyPropertyDescriptors = TypeDescriptor.GetProperties(MyClass);

            for (int i = 0; i < MyPropertyDescriptors.Count; i++)
            {

                try
                {
                    PropertyDescriptor MyPropertyDescriptor = MyPropertyDescriptors[i];

                    //Exclude SLControl, because of recursion errors
                    if (MyPropertyDescriptor.PropertyType != typeof(SLControl))
                    {

                        //Special Treatment for collections
                        if (MyPropertyDescriptor.PropertyType.GetInterface("ICollection") != null)
                        {
                            // Works on a copy of the collection's items, while the collection
                            // itself is what is checked and recorded as visited. The index in
                            // each child name counts only items not seen before, so an item
                            // already visited neither gets a node nor advances the count.
                            object MyCollection = MyPropertyDescriptor.GetValue(MyClass);
                            System.Collections.ArrayList MyIList = new System.Collections.ArrayList((ICollection)MyCollection);
                            if (MyIList != null && this.MyObjectEquals(MyCollection) == false)
                            {
                                TreeNode MyCollectionNode = new TreeNode(MyPropertyDescriptor.Name);
                                // The collection is marked visited before its items are walked, so
                                // an item exposing the same collection cannot re-enter it.
                                this.MyObjects.Add(MyCollection);

                                int intListCount = 0;
                                foreach (object MyItem in MyIList)
                                {
                                    if (this.MyObjectEquals(MyItem) == false)
                                    {
                                        this.MyObjects.Add(MyItem);
                                        TreeNode MyChildNode = new TreeNode(MyItem.GetType().Name + "[" + intListCount.ToString() + "]");
                                        // A child is kept only if its subtree holds a match, but
                                        // the index still advances. For example, if item A has no
                                        // match and item B does, B is shown as "TypeOfB[1]".
                                        if (PopulatePropertiesTree(MyItem, MyChildNode.Nodes, MyPropertyType) == true)
                                        {
                                            MyCollectionNode.Nodes.Add(MyChildNode);
                                            blnAdded = true;
                                        }
                                        intListCount = intListCount + 1;
                                    }
                                }
                                // The collection node is attached only when at least one item
                                // produced a match.
                                if (MyCollectionNode.Nodes.Count > 0)
                                    MyTreeNodes.Add(MyCollectionNode);
                            }

                        }

                        //Special Treatment for Infragistics Collections (TabGroups)
                        else if (MyPropertyDescriptor.PropertyType.Namespace.IndexOf("Infragistics.") > -1 && MyPropertyDescriptor.PropertyType.Name.IndexOf("Collection") > -1)
                        {
                            object MyCollection = MyPropertyDescriptor.GetValue(MyClass);

                            if (MyCollection != null && this.MyObjectEquals(MyCollection) == false)
                            {
                                TreeNode MyCollectionNode = new TreeNode(MyPropertyDescriptor.Name);
                                this.MyObjects.Add(MyCollection);

                                // These collections are read through their "All" property, which
                                // is cast to an object array. A value of any other type throws and
                                // falls to the outer catch, skipping the property.
                                PropertyDescriptor MyChildPropertyDescriptor = TypeDescriptor.GetProperties(MyCollection)["All"];
                                if (MyChildPropertyDescriptor != null)
                                {
                                    object[] MyAllItems = (object[])MyChildPropertyDescriptor.GetValue(MyCollection);
                                    if (MyAllItems != null)
                                    {
                                        int intListCount = 0;
                                        foreach (object MyItem in MyAllItems)
                                        {
                                            if (this.MyObjectEquals(MyItem) == false)
                                            {
                                                this.MyObjects.Add(MyItem);
                                                TreeNode MyChildNode = new TreeNode(MyItem.GetType().Name + "[" + intListCount.ToString() + "]");
                                                if (PopulatePropertiesTree(MyItem, MyChildNode.Nodes, MyPropertyType) == true)
                                                {
                                                    MyCollectionNode.Nodes.Add(MyChildNode);
                                                    blnAdded = true;
                                                }
                                            }
                                            // Unlike the ICollection branch, the index advances
                                            // for every item, including ones already visited.
                                            // Names therefore follow positions in All: if item 0
                                            // was seen before, the next item is still named [1].
                                            intListCount = intListCount + 1;
                                        }
                                    }
                                }
                                if (MyCollectionNode.Nodes.Count > 0)
                                    MyTreeNodes.Add(MyCollectionNode);
                            }

                        }

                        //Ordinary Process
                        else if (MyPropertyDescriptor.IsBrowsable == true && MyPropertyDescriptor.IsReadOnly == false)
                        {
                            // A matching property becomes a leaf whose text is just its name, so
                            // its FullPath is the ancestor names joined by the tree's "."
                            // separator.
                            if (IsPropertyValid(MyPropertyDescriptor, MyPropertyType) == true && MyPropertyDescriptor.IsBrowsable == true && MyPropertyDescriptor.IsReadOnly == false)
                            {
                                TreeNode MyTreeNode = new TreeNode(MyPropertyDescriptor.Name);
                                MyTreeNodes.Add(MyTreeNode);
                                blnAdded = true;
                            }
                            else if (MyPropertyDescriptor.IsBrowsable == true)
                            {
                                // A browsable property that does not match is expanded as a nested
                                // object when its value is non-null, has properties of its own and
                                // has not been visited. It is marked visited before recursing, and
                                // its node is kept only if something below matched.
                                object obj = MyPropertyDescriptor.GetValue(MyClass);
                                if (obj != null)
                                {
                                    try
                                    {
                                        if (TypeDescriptor.GetProperties(obj).Count > 0 && this.MyObjectEquals(obj) == false)
                                        {
                                            this.MyObjects.Add(obj);
                                            TreeNode MyTreeNode = new TreeNode(MyPropertyDescriptor.Name);

                                            if (PopulatePropertiesTree(obj, MyTreeNode.Nodes, MyPropertyType) == true)
                                            {
                                                MyTreeNodes.Add(MyTreeNode);
                                                blnAdded = true;
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }//Ordinary Process
                    }


                }
                catch
                {
                    // something went wrong, but we hate to show the exception to our kind dear user ;)
                }
            }

            return blnAdded;
        }

        /// <summary>
        /// Matches by exact type equality, so a property declared as a subclass (for example Bitmap
        /// rather than Image) is not accepted. Font also accepts one external font-data type
        /// identified by its full name string. Any other kind returns false.
        /// </summary>
        private bool IsPropertyValid(PropertyDescriptor MyPropertyDescriptor, PropertyType MyPropertyType)
        {
            switch (MyPropertyType)
            {
                case PropertyType.Font:
                    if (MyPropertyDescriptor.PropertyType == typeof(Font) || MyPropertyDescriptor.PropertyType.FullName == "Infragistics.Win.FontData")
                        return true;
                    break;
                case PropertyType.Image:
                    if (MyPropertyDescriptor.PropertyType == typeof(Image))
                        return true;
                    break;
                case PropertyType.Numeric:
                    if (MyPropertyDescriptor.PropertyType == typeof(byte) ||
                        MyPropertyDescriptor.PropertyType == typeof(sbyte) ||
                        MyPropertyDescriptor.PropertyType == typeof(short) ||
                        MyPropertyDescriptor.PropertyType == typeof(ushort) ||
                        MyPropertyDescriptor.PropertyType == typeof(int) ||
                        MyPropertyDescriptor.PropertyType == typeof(uint) ||
                        MyPropertyDescriptor.PropertyType == typeof(long) ||
                        MyPropertyDescriptor.PropertyType == typeof(ulong) ||
                        MyPropertyDescriptor.PropertyType == typeof(float) ||
                        MyPropertyDescriptor.PropertyType == typeof(double) ||
                        MyPropertyDescriptor.PropertyType == typeof(decimal))
                        return true;
                    break;
                case PropertyType.Point:
                    if (MyPropertyDescriptor.PropertyType == typeof(Point))
                        return true;
                    break;
                case PropertyType.Size:
                    if (MyPropertyDescriptor.PropertyType == typeof(Size))
                        return true;
                    break;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Depth-first search for the node whose FullPath equals PPropertyPath. The SelectedNode
        /// check ends each level's loop once a deeper call has found the match. A path with no
        /// matching node leaves nothing selected, so Ok stays disabled.
        /// </summary>
        private void SetSelectedPropertyNode(TreeNodeCollection MyNodes)
        {
            foreach (TreeNode MyTreeNode in MyNodes)
            {
                if (this.TrvProperties.SelectedNode != null)
                    return;

                if (MyTreeNode.FullPath == this.PPropertyPath)
                {
                    this.TrvProperties.SelectedNode = MyTreeNode;
                    return;
                }
                if (MyTreeNode.Nodes.Count > 0)
                    SetSelectedPropertyNode(MyTreeNode.Nodes);
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Uses ReferenceEquals rather than Equals, so two equal but distinct values count as
        /// different. Boxed value types obtained from separate GetValue calls are never seen as
        /// visited.
        /// </summary>
        private bool MyObjectEquals(Object MyObject)
        {
            lock (this.MyObjects)
            {
                foreach (object obj in this.MyObjects)
                {
                    if (object.ReferenceEquals(obj, MyObject) == true) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Leaves are the selectable properties; nodes with children stand for objects or
        /// collections, so Ok is enabled only while a leaf is selected. Selecting a node in code,
        /// as SetSelectedPropertyNode does, also runs this handler.
        /// </summary>
        private void TrvProperties_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            if (e.Node.Nodes.Count == 0)
                this.BtnOk.Enabled = true;
            else
                this.BtnOk.Enabled = false;
        }

        private void TrvProperties_DoubleClick(object sender, System.EventArgs e)
        {
            // The node under the cursor is looked up rather than taken from SelectedNode. If it is
            // a leaf, it is selected and the double-click acts like pressing Ok.
            TreeNode tmpNode = this.TrvProperties.GetNodeAt(this.TrvProperties.PointToClient(System.Windows.Forms.Cursor.Position));
            if (tmpNode != null && tmpNode.Nodes.Count == 0)
            {
                this.TrvProperties.SelectedNode = tmpNode;
                BtnOk_Click(this, System.EventArgs.Empty);
            }
        }

        private void BtnOk_Click(object sender, System.EventArgs e)
        {
            // Depends on a selected node existing; Ok is reachable only after a leaf is selected,
            // and the double-click path selects the leaf first.
            this.PPropertyPath = this.TrvProperties.SelectedNode.FullPath;

            if (OKClicked != null)
            {
                OKClicked(this, System.EventArgs.Empty);
            }
        }

        private void BtnCancel_Click(object sender, System.EventArgs e)
        {
            if (CancelClicked != null)
            {
                CancelClicked(this, System.EventArgs.Empty);
            }
        }
        #endregion

    }
}
