using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace Draterio.Windows.Forms.SizeLib.v3
{
	/// <summary>
	/// One property of a control that is rescaled as the window resizes. It stores the design value
	/// (MyFirstValue) and multiplies it by the current scale, so rounding does not build up over
	/// repeated resizes.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(SLPropertyItemTypeConverter))]
	public class SLPropertyItem : IDisposable
	{
		protected ScaleType PScaleType = ScaleType.FontScale;
		protected string PProperty = String.Empty;
		protected PropertyType PPropertyType = PropertyType.Font;
		[Category("General")]
		[DefaultValue(ScaleType.FontScale)]
		[Description("Indicates the type of scale to be used while resizing the property value.")]
		public ScaleType ScaleType
		{
			get{ return PScaleType; }
			set
			{ 
				PScaleType = value;
			
			}
		}
		[Category("General")]
		[DefaultValue("")]
		[Editor(typeof(SLPropertyUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
		[Description("Indicates the property of the control to be resized.")]
		public string Property
		{
			get{ return PProperty; }
			set
			{ 
				// A blank path is always accepted and clears the item. A non-blank path is checked
				// only once Parent is set, so a deserialized item with no parent yet can hold any
				// string.
				if(value.Trim() == String.Empty)
				{
					PProperty = value;
				}
				else if(Parent != null)
				{
					if(CheckPropertyValid(value) == false)
						throw new System.ArgumentException("The provided property string is invalid, it can be either a mistake in the string or the type of the property might be incorrect!");
				}
				PProperty = value;
			}
		}
		[RefreshProperties(RefreshProperties.Repaint)]
		[Category("General")]
		[DefaultValue(PropertyType.Font)]
		[Description("Indicates the type of the property to be resized.")]
		public PropertyType PropertyType
		{
			get{ return PPropertyType; }
			set
			{ 
				// A path that was valid for the old type may fail the new type check, so it is
				// cleared first. This happens only when the type really changes and a parent
				// exists.
				if(PPropertyType != value && Parent != null)
				{
					Property = "";
				}
				PPropertyType = value; 
			}
		}
		protected Font PDefaultFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25f); 
		[Category("General")]
		[Description("Indicates the Default Font value if the choosen Font property has a null value.")]
		public Font DefaultFont
		{
			get
			{
				return PDefaultFont;
			}
			set
			{
				PDefaultFont = value;
			}
		}
		public bool ShouldSerializeDefaultFont()
		{
			// Compares against a freshly built default font, so the default is not written to
			// designer code.
			return !PDefaultFont.Equals(new System.Drawing.Font("Microsoft Sans Serif", 8.25f));
		}
		public void ResetDefaultFont()
		{
			DefaultFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25f);
		}
		protected SLFontSize PFontSize = new SLFontSize();
		[Description("Indicates maximum and minimum size of font.")]
		[Category("Restriction")]
		public SLFontSize FontSize
		{
			get{ return PFontSize; }
			set{ PFontSize = value; }
		}
		public bool ShouldSerializeFontSize() 
		{
			// For each limit pair, zero or empty on both ends means unrestricted, and then nothing
			// is serialized.
			return PFontSize.Maximum != 0 || PFontSize.Minimum != 0;
		}
		public void ResetFontSize()
		{
			FontSize = new SLFontSize();
		}
		protected SLSizeSize PSizeSize = new SLSizeSize(); 
		[Description("Indicates maximum and minimum size of Size.")]
		[Category("Restriction")]
		public SLSizeSize SizeSize
		{
			get{ return PSizeSize; }
			set{ PSizeSize = value; }
		}
		public bool ShouldSerializeSizeSize() 
		{
			return !PSizeSize.Maximum.Equals(Size.Empty) || !PSizeSize.Minimum.Equals(Size.Empty);
		}
		public void ResetSizeSize()
		{
			SizeSize = new SLSizeSize();
		}
		protected SLSizeSize PImageSize = new SLSizeSize();
		[Description("Indicates maximum and minimum size of Image.")]
		[Category("Restriction")]
		public SLSizeSize ImageSize
		{
			get{ return PImageSize; }
			set{ PImageSize = value; }
		}
		public bool ShouldSerializeImageSize() 
		{ 
			return !PImageSize.Maximum.Equals(Size.Empty) || !PImageSize.Minimum.Equals(Size.Empty);
		}
		public void ResetImageSize()
		{
			ImageSize = new SLSizeSize();
		}
		protected SLNumericSize PNumericSize = new SLNumericSize();
		[Description("Indicates maximum and minimum size of Numeric.")]
		[Category("Restriction")]
		public SLNumericSize NumericSize
		{
			get{ return PNumericSize; }
			set{ PNumericSize = value; }
		}
		public bool ShouldSerializeNumericSize() 
		{ 
			return PNumericSize.Maximum != 0 || PNumericSize.Minimum != 0;
		}
		public void ResetNumericSize()
		{
			NumericSize = new SLNumericSize();
		}
		protected SLPointSize PPointSize = new SLPointSize();
		[Description("Indicates maximum and minimum size of Point.")]
		[Category("Restriction")]
		public SLPointSize PointSize
		{
			get{ return PPointSize; }
			set{ PPointSize = value; }
		}
		public bool ShouldSerializePointSize() 
		{ 
			return !PPointSize.Maximum.Equals(Point.Empty) || !PPointSize.Minimum.Equals(Point.Empty);
		}
		public void ResetPointSize()
		{ 
			PointSize = new SLPointSize();
		}
		/// <summary>
		/// The runtime fields below are rebuilt by InitializeItem and are never serialized.
		/// </summary>
		[NonSerialized]
		internal SLControl Parent = null;
		[NonSerialized]
		internal bool PropertyChecked = false;
		[NonSerialized]
		private object MyFirstValue = null;
		[NonSerialized]
		private object MyLastValue = null;
		[NonSerialized]
		private PropertyDescriptor MyProperty = null;
		[NonSerialized]
		private object MyPropertyOwner = null;

		public SLPropertyItem() {}
		public SLPropertyItem(ScaleType scaleType, string property, PropertyType propertyType)
		{
			PScaleType = scaleType; 
			PPropertyType = propertyType;
			PProperty = property;
		}

		#region Private Methods
		/// <summary>
		/// Walks a dotted path such as "A.B[2].C" from Parent.Control and caches the last
		/// PropertyDescriptor together with the object that owns it. An indexed part uses the
		/// descriptor from the part before it, so a path cannot start with an index.
		/// </summary>
		internal void InitializeItem()
		{
			string[] PropertyPart = PProperty.Split(".".ToCharArray());
			object Value = Parent.Control;
			foreach(string NowProperty in PropertyPart)
			{
				MyPropertyOwner = Value;
				if(NowProperty.IndexOf("[") > -1 && NowProperty.IndexOf("]") > -1)
				{
					string[] Info = NowProperty.Split("[]".ToCharArray());
					int Index = Convert.ToInt32(Info[1]);
					// Plain collections are copied into an ArrayList so they can be indexed by
					// position. A bad index throws an exception here.
					if(MyProperty.PropertyType.GetInterface("ICollection") != null)
					{
						ArrayList CurrentList = new ArrayList((System.Collections.ICollection)Value);
						Value = CurrentList[Index];
					}
					else if(MyProperty.PropertyType.Namespace.IndexOf("Infragistics.") > -1)
					{
						if(MyProperty.PropertyType.Name.IndexOf("Collection") > -1)
						{
							PropertyDescriptor Info2 = System.ComponentModel.TypeDescriptor.GetProperties(Value)["All"];
							if(Info2 != null)
							{
								object[] SubSet = (object[])Info2.GetValue(Value);
								// Since the test is Length >= Index, an Index equal to Length
								// still indexes past the end and throws.
								if(SubSet.Length >= Index)
									Value = SubSet[Index];
							}
						}
					}
				}
				else
				{
					MyProperty = System.ComponentModel.TypeDescriptor.GetProperties(Value)[NowProperty];
					Value = MyProperty.GetValue(Value);
				}
			}
			if(this.PropertyType == PropertyType.Image)
			{
				if(Value != null)
					MyFirstValue = ((System.Drawing.Image)Value).Clone();
			}
			else if(this.PropertyType == PropertyType.Font)
			{
				if(Value != null)
				{
					// For FontData, the base size is read from SizeInPoints. A size of 0 is
					// replaced by the size of a new Control's default font.
					if(MyProperty.PropertyType.FullName == "Infragistics.Win.FontData")
					{
						PropertyDescriptor SizeInPoints = System.ComponentModel.TypeDescriptor.GetProperties(Value)["SizeInPoints"];
						MyFirstValue = Convert.ToSingle(SizeInPoints.GetValue(Value));
						if((float)MyFirstValue == 0)
						{
							Control ControlChecker = new Control();
							MyFirstValue = ControlChecker.Font.Size;
							ControlChecker.Dispose();
						}
					}
					else
						MyFirstValue = (float)0.1;
					MyLastValue = MyFirstValue;
				}
				else
				{
					MyFirstValue = PDefaultFont.Size;
					MyLastValue = MyFirstValue;
				}

			}
			else
			{
				MyFirstValue = Value;
				MyLastValue = Value;
			}
		}
		/// <summary>
		/// Detects a change made outside the resizer, using MyLastValue from the last
		/// RecordLastValue call. It then rebases MyFirstValue by dividing the current value by the
		/// scale in effect. Example: a Size of 200x100 at scales 2 and 1 gives a base of 100x100.
		/// </summary>
		internal void CheckChangedValue(double LastXScale,double LastYScale,double LastFontScale)
		{
			if(Parent.Control != null)
			{
				if(MyProperty != null)
				{
					object Value = MyProperty.GetValue(MyPropertyOwner);
					if(this.PropertyType == PropertyType.Image)
					{
						if(MyFirstValue == null)
						{
							if(Value != null)
								MyFirstValue = ((System.Drawing.Image)Value).Clone();
						}
					}
					else
					{
						// This is a reference comparison. Boxed value types always differ here, so
						// the Equals checks in each case are what really decide.
						if(MyLastValue != Value)
						{
							switch(PPropertyType)
							{
								case PropertyType.Font:
									if(MyProperty.PropertyType.FullName == "Infragistics.Win.FontData")
									{
										object MyValue = MyProperty.GetValue(MyPropertyOwner);
										PropertyDescriptor SizeInPoints = System.ComponentModel.TypeDescriptor.GetProperties(MyValue)["SizeInPoints"];
										float HoldNewValue = Convert.ToSingle(SizeInPoints.GetValue(MyValue));
										// A FontData size of 0 is ignored, so the base is not set
										// to 0.
										if ((float)MyLastValue != HoldNewValue && HoldNewValue != 0)
										{
											MyFirstValue = Convert.ToSingle(HoldNewValue / LastFontScale);
										}
									}
									else
									{
										if(Value == null)
											Value = PDefaultFont;
										if ((float)MyLastValue != ((Font)Value).Size)
										{
											MyFirstValue = Convert.ToSingle(((Font)Value).Size / LastFontScale);
										}
									}
									break;
								case PropertyType.Numeric:
									if(!Value.Equals(MyLastValue))
									{
										switch(PScaleType)
										{
											case ScaleType.FontScale:
												MyFirstValue = Convert.ChangeType(Convert.ToDouble(Value) / LastFontScale,MyProperty.PropertyType);
												break;
											case ScaleType.XScale:
												MyFirstValue = Convert.ChangeType(Convert.ToDouble(Value) / LastXScale,MyProperty.PropertyType);
												break;
											case ScaleType.YScale:
												MyFirstValue = Convert.ChangeType(Convert.ToDouble(Value) / LastYScale,MyProperty.PropertyType);
												break;
										}
									}
									break;
								case PropertyType.Point:
									if(!Value.Equals(MyLastValue))

										MyFirstValue = new Point(Convert.ToInt32(((Point)Value).X / LastXScale),Convert.ToInt32(((Point)Value).Y / LastYScale));
									break;
								case PropertyType.Size:
									if(!Value.Equals(MyLastValue))
										MyFirstValue = new Size(Convert.ToInt32(((Size)Value).Width / LastXScale),Convert.ToInt32(((Size)Value).Height / LastYScale));
									break;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Applies the current scales to MyFirstValue and writes the result back. Example: a base
		/// Point of (10,20) at scales 1.5 and 2 gives (15,40) before the limits are applied.
		/// </summary>
		internal void Resize(double XScale,double YScale,double FontScale)
		{
			if(Parent.Control != null)
			{
				if(MyProperty != null)
				{
					if(this.PropertyType == PropertyType.Image)
					{
						if(MyFirstValue != null)
						{
							System.Drawing.Image FirstImage = (System.Drawing.Image)MyFirstValue;
							Size HoldSize = new Size(Convert.ToInt32(FirstImage.Width * XScale),Convert.ToInt32(FirstImage.Height * YScale));
							// A limit applies only when it is greater than 0. When a maximum
							// exists and is exceeded, the minimum test is skipped.
							if(PImageSize.Maximum.Width > 0)
							{
								if(HoldSize.Width > PImageSize.Maximum.Width)
									HoldSize.Width = PImageSize.Maximum.Width;
								else if(PImageSize.Minimum.Width > 0)
								{
									if(HoldSize.Width < PImageSize.Minimum.Width)
										HoldSize.Width = PImageSize.Minimum.Width;
								}
							}
							else if(PImageSize.Minimum.Width > 0)
							{
								if(HoldSize.Width < PImageSize.Minimum.Width)
									HoldSize.Width = PImageSize.Minimum.Width;
							}
							if(PImageSize.Maximum.Height > 0)
							{
								if(HoldSize.Height > PImageSize.Maximum.Height)
									HoldSize.Height = PImageSize.Maximum.Height;
								else if(PImageSize.Minimum.Height > 0)
								{
									if(HoldSize.Height < PImageSize.Minimum.Height)
										HoldSize.Height = PImageSize.Minimum.Height;
								}
							}
							else if(PImageSize.Minimum.Height > 0)
							{
								if(HoldSize.Height < PImageSize.Minimum.Height)
									HoldSize.Height = PImageSize.Minimum.Height;
							}
							// A Bitmap cannot have a zero dimension, so no image is written when
							// the scaled size rounds to 0.
							if(HoldSize.Width != 0 && HoldSize.Height != 0)
							{
								Bitmap NewImage = new Bitmap(HoldSize.Width,HoldSize.Height);
								Graphics ImageCreator = Graphics.FromImage(NewImage);
								ImageCreator.DrawImage(FirstImage,new Rectangle(Point.Empty,HoldSize),0,0,FirstImage.Width,FirstImage.Height,GraphicsUnit.Pixel);
								MyProperty.SetValue(MyPropertyOwner,NewImage);
								ImageCreator.Dispose();
							}
						}
					}
					else
					{
						object Value = MyProperty.GetValue(MyPropertyOwner);
						switch(PPropertyType)
						{
							case PropertyType.Font:
								if(MyProperty.PropertyType.FullName == "Infragistics.Win.FontData")
								{
									PropertyDescriptor SizeInPoints = System.ComponentModel.TypeDescriptor.GetProperties(Value)["SizeInPoints"];
									double NewFontSize = FontScale * (float)MyFirstValue;
									// A font size outside the limits is written as the limit
									// itself, and the method then returns.
									if(PFontSize.Maximum > 0 || PFontSize.Minimum > 0)
									{
										if((PFontSize.Maximum > 0 && NewFontSize > PFontSize.Maximum) || NewFontSize < PFontSize.Minimum)
										{
											if(PFontSize.Maximum > 0 && NewFontSize > PFontSize.Maximum)
												SizeInPoints.SetValue(Value,PFontSize.Maximum);
											else if(NewFontSize < PFontSize.Minimum)
												SizeInPoints.SetValue(Value,PFontSize.Minimum);
											return;
										}
									}
									SizeInPoints.SetValue(Value,(float)NewFontSize);
								}
								else
								{
									Font OldFont = null;
									if(Value == null)
										OldFont = PDefaultFont;
									else
										OldFont = (Font)Value;
									double NewFontSize = FontScale * (float)MyFirstValue;
									if(PFontSize.Maximum > 0 || PFontSize.Minimum > 0)
									{
										if((PFontSize.Maximum > 0 && NewFontSize > PFontSize.Maximum) || NewFontSize < PFontSize.Minimum)
										{
											if(PFontSize.Maximum > 0 && NewFontSize > PFontSize.Maximum)
												MyProperty.SetValue(MyPropertyOwner,new Font(OldFont.FontFamily,PFontSize.Maximum,OldFont.Style));
											else if(NewFontSize < PFontSize.Minimum)
												MyProperty.SetValue(MyPropertyOwner,new Font(OldFont.FontFamily,PFontSize.Minimum,OldFont.Style));
											return;
										}
									}
									MyProperty.SetValue(MyPropertyOwner,new Font(OldFont.FontFamily,(float)NewFontSize,OldFont.Style));
								}
								break;
							case PropertyType.Numeric:
								object NewValue = null;
								switch(PScaleType)
								{
									case ScaleType.FontScale:
										// ChangeType converts the scaled double back to the
										// property's own numeric type. It can throw if the result
										// does not fit that type.
										NewValue = Convert.ChangeType(FontScale * Convert.ToDouble(MyFirstValue),MyProperty.PropertyType);
										break;
									case ScaleType.XScale:
										NewValue = Convert.ChangeType(XScale * Convert.ToDouble(MyFirstValue),MyProperty.PropertyType);
										break;
									case ScaleType.YScale:
										NewValue = Convert.ChangeType(YScale * Convert.ToDouble(MyFirstValue),MyProperty.PropertyType);
										break;
								}
								if(PNumericSize.Maximum > 0)
								{
									if(Convert.ToDouble(NewValue) > PNumericSize.Maximum)
										NewValue = Convert.ChangeType(PNumericSize.Maximum,MyProperty.PropertyType);
									else if(PNumericSize.Minimum > 0)
									{
										if(Convert.ToDouble(NewValue) < PNumericSize.Minimum)
											NewValue = Convert.ChangeType(PNumericSize.Minimum,MyProperty.PropertyType);
									}
								}
								else if(PNumericSize.Minimum > 0)
								{
									if(Convert.ToDouble(NewValue) < PNumericSize.Minimum)
										NewValue = Convert.ChangeType(PNumericSize.Minimum,MyProperty.PropertyType);
								}
								MyProperty.SetValue(MyPropertyOwner,NewValue);
								break;
							
							case PropertyType.Point:
								Point NewPoint = new Point(Convert.ToInt32(((Point)MyFirstValue).X * XScale),Convert.ToInt32(((Point)MyFirstValue).Y * YScale));
								if(PPointSize.Maximum.X > 0)
								{
									if(NewPoint.X > PPointSize.Maximum.X)
										NewPoint.X = PPointSize.Maximum.X;
									else if(PPointSize.Minimum.X > 0)
									{
										if(NewPoint.X < PPointSize.Minimum.X)
											NewPoint.X = PPointSize.Minimum.X;
									}
								}
								else if(PPointSize.Minimum.X > 0)
								{
									if(NewPoint.X < PPointSize.Minimum.X)
										NewPoint.X = PPointSize.Minimum.X;
								}
								if(PPointSize.Maximum.Y > 0)
								{
									if(NewPoint.Y > PPointSize.Maximum.Y)
										NewPoint.Y = PPointSize.Maximum.Y;
									else if(PPointSize.Minimum.Y > 0)
									{
										if(NewPoint.Y < PPointSize.Minimum.Y)
											NewPoint.Y = PPointSize.Minimum.Y;
									}
								}
								else if(PPointSize.Minimum.Y > 0)
								{
									if(NewPoint.Y < PPointSize.Minimum.Y)
										NewPoint.Y = PPointSize.Minimum.Y;
								}
								MyProperty.SetValue(MyPropertyOwner,NewPoint);
								break;
							case PropertyType.Size:
								Size NewSize = new Size(Convert.ToInt32(((Size)MyFirstValue).Width * XScale),Convert.ToInt32(((Size)MyFirstValue).Height * YScale));
								if(PSizeSize.Maximum.Width > 0)
								{
									if(NewSize.Width > PSizeSize.Maximum.Width)
										NewSize.Width = PSizeSize.Maximum.Width;
									else if(PSizeSize.Minimum.Width > 0)
									{
										if(NewSize.Width < PSizeSize.Minimum.Width)
											NewSize.Width = PSizeSize.Minimum.Width;
									}
								}
								else if(PSizeSize.Minimum.Width > 0)
								{
									if(NewSize.Width < PSizeSize.Minimum.Width)
										NewSize.Width = PSizeSize.Minimum.Width;
								}
								if(PSizeSize.Maximum.Height > 0)
								{
									if(NewSize.Height > PSizeSize.Maximum.Height)
										NewSize.Height = PSizeSize.Maximum.Height;
									else if(PSizeSize.Minimum.Height > 0)
									{
										if(NewSize.Height < PSizeSize.Minimum.Height)
											NewSize.Height = PSizeSize.Minimum.Height;
									}
								}
								else if(PSizeSize.Minimum.Height > 0)
								{
									if(NewSize.Height < PSizeSize.Minimum.Height)
										NewSize.Height = PSizeSize.Minimum.Height;
								}
								MyProperty.SetValue(MyPropertyOwner,NewSize);
								break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Must run after every Resize, so that the next CheckChangedValue compares against what
		/// the resizer itself wrote. Images are skipped because their base is kept only as a clone.
		/// </summary>
		internal void RecordLastValue()
		{
			if(Parent.Control != null)
			{
				if(MyProperty != null)
				{
					if(this.PropertyType != PropertyType.Image)
					{
						object Value = MyProperty.GetValue(MyPropertyOwner);
						switch(PPropertyType)
						{
							case PropertyType.Font:
								if(MyProperty.PropertyType.FullName == "Infragistics.Win.FontData")
								{
									PropertyDescriptor SizeInPoints = System.ComponentModel.TypeDescriptor.GetProperties(Value)["SizeInPoints"];
									MyLastValue = SizeInPoints.GetValue(Value);
								}
								else
									MyLastValue = ((Font)Value).Size;
								break;
							case PropertyType.Numeric:
							case PropertyType.Size:
							case PropertyType.Point:
								MyLastValue = Value;
								break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Walks the path like InitializeItem does, but uses a local descriptor so the cached state
		/// is not touched. Any exception during the walk makes the path invalid. It returns true
		/// when there is no Parent.
		/// </summary>
		internal bool CheckPropertyValid(string property)
		{
			if(Parent == null)
				return true;
			string[] PropertyPart = property.Split(".".ToCharArray());
			object Value = Parent.Control;
			PropertyDescriptor MyLocalProperty = null;

			try
			{
				foreach(string NowProperty in PropertyPart)
				{
					if(NowProperty.IndexOf("[") > -1 && NowProperty.IndexOf("]") > -1)
					{
						string[] Info = NowProperty.Split("[]".ToCharArray());
						int Index = Convert.ToInt32(Info[1]);
						if(MyLocalProperty.PropertyType.GetInterface("ICollection") != null)
						{
							ArrayList CurrentList = new ArrayList((System.Collections.ICollection)Value);
							Value = CurrentList[Index];
						}
						else if(MyLocalProperty.PropertyType.Namespace.IndexOf("Infragistics.") > -1)
						{
							if(MyLocalProperty.PropertyType.Name.IndexOf("Collection") > -1)
							{
								PropertyDescriptor Info2 = System.ComponentModel.TypeDescriptor.GetProperties(Value)["All"];
								if(Info2 != null)
								{
									object[] SubSet = (object[])Info2.GetValue(Value);
									if(SubSet.Length >= Index)
										Value = SubSet[Index];
								}
							}
						}
					}
					else
					{
						MyLocalProperty = System.ComponentModel.TypeDescriptor.GetProperties(Value)[NowProperty];
						Value = MyLocalProperty.GetValue(Value);
					}
				}
			}
			catch
			{
				MyLocalProperty = null;
			}
			if(MyLocalProperty == null)
				return false;
			switch(PPropertyType)
			{
				case PropertyType.Font:
					if(MyLocalProperty.PropertyType == typeof(System.Drawing.Font) || MyLocalProperty.PropertyType.FullName == "Infragistics.Win.FontData")
						return true;
					break;
				case PropertyType.Image:
					// Only an exact Image type is accepted, so a property typed as Bitmap is
					// rejected.
					if(MyLocalProperty.PropertyType == typeof(System.Drawing.Image))
						return true;
					break;
				case PropertyType.Numeric:
					if(MyLocalProperty.PropertyType == typeof(System.Byte)
						|| MyLocalProperty.PropertyType == typeof(System.SByte)
						|| MyLocalProperty.PropertyType == typeof(System.Int16)
						|| MyLocalProperty.PropertyType == typeof(System.UInt16)
						|| MyLocalProperty.PropertyType == typeof(System.Int32)
						|| MyLocalProperty.PropertyType == typeof(System.UInt32)
						|| MyLocalProperty.PropertyType == typeof(System.Int64)
						|| MyLocalProperty.PropertyType == typeof(System.UInt64)
						|| MyLocalProperty.PropertyType == typeof(System.Single)	
						|| MyLocalProperty.PropertyType == typeof(System.Double)	
						|| MyLocalProperty.PropertyType == typeof(System.Decimal))
						return true;
					break;
				case PropertyType.Point:
					if(MyLocalProperty.PropertyType == typeof(System.Drawing.Point))
						return true;
					break;
				case PropertyType.Size:
					if(MyLocalProperty.PropertyType == typeof(System.Drawing.Size))
						return true;
					break;
			}
			return false;
		}
		/// <summary>
		/// Only an Image base value is owned by the item (it is a clone), so only that one is
		/// disposed.
		/// </summary>
		public void Dispose()
		{
			if(MyFirstValue != null)
				if(this.PropertyType == PropertyType.Image)
					((Image)MyFirstValue).Dispose();
		}
		#endregion
	}
}
