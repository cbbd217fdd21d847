using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;

namespace Draterio.Windows.Forms.SizeLib.v3
{
	/// <summary>
	/// Design-time picker that lists the properties of an object as a tree, keeping only branches
	/// that end in a property of the requested kind.
	/// </summary>
	[ToolboxItem(false)]
	internal class CtlPropertyPicker : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TreeView TrvProperties;
		private System.Windows.Forms.Panel PnlBottom;
		private System.Windows.Forms.Button BtnOk;
		private System.Windows.Forms.Button BtnCancel;
		private System.Windows.Forms.ImageList ImgLst;
		private System.ComponentModel.IContainer components;

		public event EventHandler OKClicked;
		public event EventHandler CancelClicked;

		protected string PPropertyPath = string.Empty;

		private ArrayList MyObjects = new ArrayList();

		public CtlPropertyPicker(PropertyType propertyType, Object objectClass, string propertyPath)
		{
			InitializeComponent();
			MyObjects.Add(objectClass);
			// The root object is put in the visited list first so that a property pointing back to
			// it is not walked again; the list is cleared afterwards because it is only needed
			// while the tree is built.
			PopulatePropertiesTree(objectClass, this.TrvProperties.Nodes, propertyType);
			MyObjects.Clear();
			PPropertyPath = propertyPath;
			// Selection is restored only when a path was passed in; the path must match a node's
			// FullPath, whose parts are joined with "." as set by PathSeparator.
			if (PPropertyPath != string.Empty)
			{
				this.SetSelectedPropertyNode(TrvProperties.Nodes);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CtlPropertyPicker));
			this.TrvProperties = new System.Windows.Forms.TreeView();
			this.ImgLst = new System.Windows.Forms.ImageList(this.components);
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
			this.BtnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.BtnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.BtnCancel.Location = new System.Drawing.Point(88, 5);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.TabIndex = 1;
			this.BtnCancel.Text = "Cancel";
			this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
			// 
			// BtnOk
			// 
			this.BtnOk.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.BtnOk.Enabled = false;
			this.BtnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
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
		#endregion Component Designer generated code


		public string PropertyPath
		{
			get
			{
				return this.PPropertyPath;
			}
		}


		/// <summary>
		/// Fills the given node collection with the properties of the object and returns true only
		/// if at least one property of the requested type was found somewhere below, so empty
		/// branches are never added.
		/// </summary>
		private bool PopulatePropertiesTree(Object MyClass, TreeNodeCollection MyTreeNodes, PropertyType MyPropertyType)
		{
			bool myPropertiesFound = false;

			// Every object reached is recorded in MyObjects and checked by reference before being
			// walked, which stops endless recursion on cycles such as a control whose parent
			// points back to it.
			PropertyDescriptorCollection myProperties = TypeDescriptor.GetProperties(MyClass);

			for (int i = 0; i < myProperties.Count; i++)
			{
				// Any property whose getter throws is skipped, so one failing property does not
				// stop the rest of the tree from being built.
				try
				{
					PropertyDescriptor myProperty = myProperties[i];

					if (myProperty.PropertyType != typeof(SLControl))
					{
						if (myProperty.PropertyType.GetInterface("ICollection") != null)
						{
							// The collection is copied into an ArrayList before it is walked.
							ArrayList myCollection = new ArrayList((ICollection)myProperty.GetValue(MyClass));


							if (myCollection != null)
							{
								if (!this.MyObjectEquals(myCollection))
								{
									TreeNode myTreeNode = new TreeNode(myProperty.Name);

									MyObjects.Add(myCollection);

									int collectionCount = 0;

									foreach (object collectionItem in myCollection)
									{
										if (!this.MyObjectEquals(collectionItem))
										{
											MyObjects.Add(collectionItem);
											// Items are labelled by type name and an index, for
											// example "Button[2]"; the index counts only items not
											// already visited.
											TreeNode myChildTreeNode = new TreeNode(collectionItem.GetType().Name + "[" + collectionCount + "]");

											if (PopulatePropertiesTree(collectionItem, myChildTreeNode.Nodes, MyPropertyType))
											{
												myTreeNode.Nodes.Add(myChildTreeNode);
												myPropertiesFound = true;
											}
											collectionCount++;
										}
									}
									if (myTreeNode.Nodes.Count > 0)
									{
										MyTreeNodes.Add(myTreeNode);
									}
								}
							}
						}
						else if (myProperty.PropertyType.Namespace.IndexOf("Infragistics.") > -1 && myProperty.PropertyType.Name.IndexOf("Collection") > -1)
						{
							object myCollection = myProperty.GetValue(MyClass);

							if (myCollection != null)
							{
								if (!this.MyObjectEquals(myCollection))
								{
									TreeNode myTreeNode = new TreeNode(myProperty.Name);
									MyObjects.Add(myCollection);
									PropertyDescriptor property = TypeDescriptor.GetProperties(myCollection)["All"];

									if (property != null)
									{
										object[] items = (object[])property.GetValue(myCollection);

										if (items != null)
										{
											int collectionCount = 0;

											foreach (object item in items)
											{
												if (!this.MyObjectEquals(item))
												{
													MyObjects.Add(item);
													TreeNode myChildTreeNode = new TreeNode(item.GetType().Name + "[" + collectionCount + "]");

													if (PopulatePropertiesTree(item, myChildTreeNode.Nodes, MyPropertyType))
													{
														myTreeNode.Nodes.Add(myChildTreeNode);
														myPropertiesFound = true;
													}
												}
												// Here the index counts every item, including ones
												// already visited, so it matches the item's position
												// in the array.
												collectionCount++;
											}
										}
									}
									if (myTreeNode.Nodes.Count > 0)
									{
										MyTreeNodes.Add(myTreeNode);
									}
								}
							}
						}
						else if (myProperty.IsBrowsable && (!myProperty.IsReadOnly))
						{
							if (IsPropertyValid(myProperty, MyPropertyType) && myProperty.IsBrowsable && (!myProperty.IsReadOnly))
							{
								TreeNode myTreeNode = new TreeNode(myProperty.Name);
								MyTreeNodes.Add(myTreeNode);
								myPropertiesFound = true;
							}
							else if (myProperty.IsBrowsable)
							{
								object myObject = myProperty.GetValue(MyClass);

								if (myObject != null)
								{
									try
									{
										if (TypeDescriptor.GetProperties(myObject).Count > 0)
										{
											if (!this.MyObjectEquals(myObject))
											{
												MyObjects.Add(myObject);
												TreeNode myTreeNode = new TreeNode(myProperty.Name);

												if (PopulatePropertiesTree(myObject, myTreeNode.Nodes, MyPropertyType))
												{
													MyTreeNodes.Add(myTreeNode);
													myPropertiesFound = true;
												}
											}
										}
									}
									catch
									{
									}
								}
							}
						}
					}					
				}
				catch
				{
				}

			}

			return myPropertiesFound;
		}


		/// <summary>
		/// Returns true only when the property's type matches the requested kind; read-only and
		/// non-browsable properties are filtered out by the caller.
		/// </summary>
		private bool IsPropertyValid(PropertyDescriptor MyPropertyDescriptor, PropertyType MyPropertyType)
		{

			switch (MyPropertyType)
			{
				case PropertyType.Font:
					if (MyPropertyDescriptor.PropertyType == typeof(Font) || MyPropertyDescriptor.PropertyType.FullName == "Infragistics.Win.FontData")
					{
						return true;
					}
					break;
				case PropertyType.Image:
					if (MyPropertyDescriptor.PropertyType == typeof(Image))
					{
						return true;
					}
					break;
				// Numeric accepts every built-in integer and floating-point type, including
				// decimal.
				case PropertyType.Numeric:
					if (MyPropertyDescriptor.PropertyType == typeof(byte) || MyPropertyDescriptor.PropertyType == typeof(sbyte) || MyPropertyDescriptor.PropertyType == typeof(short) || MyPropertyDescriptor.PropertyType == typeof(ushort) || MyPropertyDescriptor.PropertyType == typeof(int) || MyPropertyDescriptor.PropertyType == typeof(uint) || MyPropertyDescriptor.PropertyType == typeof(long) || MyPropertyDescriptor.PropertyType == typeof(ulong) || MyPropertyDescriptor.PropertyType == typeof(float) || MyPropertyDescriptor.PropertyType == typeof(double) || MyPropertyDescriptor.PropertyType == typeof(decimal))
					{
						return true;
					}
					break;
				case PropertyType.Point:
					if (MyPropertyDescriptor.PropertyType == typeof(Point))
					{
						return true;
					}
					break;
				case PropertyType.Size:
					if (MyPropertyDescriptor.PropertyType == typeof(Size))
					{
						return true;
					}
					break;
			}

			return false;
		}


		/// <summary>
		/// Depth-first search for the node whose full path equals the stored path; the search stops
		/// once any node is selected, including by a recursive call.
		/// </summary>
		private void SetSelectedPropertyNode(TreeNodeCollection MyNodes)
		{
			foreach (TreeNode myNode in MyNodes)
			{
				if (this.TrvProperties.SelectedNode != null)
				{
					break;
				}

				if (myNode.FullPath == this.PPropertyPath)
				{
					this.TrvProperties.SelectedNode = myNode;
					break;
				}

				if (myNode.Nodes.Count > 0)
				{
					SetSelectedPropertyNode(myNode.Nodes);
				}
			}
		}


		/// <summary>
		/// Compares by reference rather than Equals, so two distinct objects that compare equal are
		/// both still walked.
		/// </summary>
		private bool MyObjectEquals(Object MyObject)
		{
			lock (MyObjects)
			{
				foreach (Object myObject in MyObjects)
				{
					if (Object.ReferenceEquals(myObject, MyObject))
					{
						return true;
					}
				}
			}
			return false;
		}


		private void TrvProperties_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Only leaf nodes are real properties, so Ok is enabled only for them.
			if (e.Node.Nodes.Count == 0)
			{
				this.BtnOk.Enabled = true;
			}
			else
			{
				this.BtnOk.Enabled = false;
			}
		}


		private void TrvProperties_DoubleClick(object sender, System.EventArgs e)
		{
			// The node is taken from the cursor position because the double-click event does not
			// say which node was clicked; double-clicking a branch does nothing.
			TreeNode MyTreeNode = this.TrvProperties.GetNodeAt(this.TrvProperties.PointToClient(Cursor.Position));
			if (MyTreeNode != null)
			{
				if (MyTreeNode.Nodes.Count == 0)
				{
					this.TrvProperties.SelectedNode = MyTreeNode;
					BtnOk_Click(this, System.EventArgs.Empty);
				}
			}
		}


		private void BtnOk_Click(object sender, System.EventArgs e)
		{
			// This relies on a node being selected, which holds because Ok is enabled only after a
			// leaf is selected.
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
	}
}
