/*
 * Binds one resizable value of a control, reached by a dotted property path, to scale factors and
 * optional min/max limits, and writes scaled values back through TypeDescriptor property
 * descriptors. InitializeItem walks the path from the parent's control, keeps the final descriptor
 * and its owning object, and stores the unscaled base value. Resize multiplies that base by the X,
 * Y or font scale, clamps it and sets it. RecordLastValue notes the live value, and
 * CheckChangedValue compares against that note and, on a difference, divides by the previous scale
 * to get a new base. Two event-argument classes and a designer verb that deletes stored form-value
 * files complete the file.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Reflection;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Collections;
using System.Xml.Serialization;

namespace Draterio.Windows.Forms.SizeLib.v3
{
    /// <summary>
    /// Describes a Property inside the SLControl. 
    /// This part of the library represents the properties which will be resized.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(SLPropertyItemTypeConverter))]
    public class SLPropertyItem : IDisposable
    {
        #region Constructors
        /// <summary>
        /// The basic constructor.
        /// </summary>
        public SLPropertyItem()
        {
        }

        /// <summary>
        /// The constructor with params.
        /// </summary>
        /// <param name="scaleType">Indicates the type of scale to be used regarding the ScaleType.</param>
        /// <param name="property">The property represented by a string. This string is case sensitive.</param>
        /// <param name="propertyType">Indicates the type of the property to be add.
        /// <seealso cref="PropertyType"/></param>
        public SLPropertyItem(ScaleType scaleType, string property ,PropertyType propertyType)
        {
            // Property is assigned last because its setter validates the path against the property
            // type when Parent is set; here Parent is still null, so no check runs and any string
            // is accepted.
            PScaleType = scaleType;
            PPropertyType = propertyType;
            PProperty = property;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Resize compares a limit only when it is above zero, so a restriction left at zero
        /// applies no bound; the ShouldSerialize methods below treat the all-zero state as the one
        /// not worth persisting.
        /// </summary>
        protected ScaleType PScaleType = ScaleType.FontScale;
        protected PropertyType PPropertyType;
        protected string PProperty = string.Empty;
        /// <summary>
        /// Each restriction object is read only by its matching branch in Resize: FontSize for
        /// fonts, ImageSize for images, SizeSize for Size values, NumericSize for numbers and
        /// PointSize for points.
        /// </summary>
        protected SLFontSize PFontSize = new SLFontSize();
        protected SLSizeSize PSizeSize = new SLSizeSize();
        protected SLSizeSize PImageSize = new SLSizeSize();
        protected SLNumericSize PNumericSize = new SLNumericSize();
        protected SLPointSize PPointSize = new SLPointSize();
        /// <summary>
        /// Scaled in place of the target font when the Font property is null, and its size becomes
        /// the base value in that case.
        /// </summary>
        protected Font PDefaultFont = new Font("Microsoft Sans Serif", 8.25F);

        /// <summary>
        /// Runtime state is excluded from serialization; Parent must be set before InitializeItem,
        /// since the path walk starts at Parent.Control.
        /// </summary>
        [NonSerialized]
        internal SLControl Parent = null;
        [NonSerialized]
        internal bool PropertyChecked = false;
        /// <summary>
        /// Base value at scale 1: a float point size for fonts, a cloned Image for images,
        /// otherwise the property's own boxed value. Resize always computes from this, so repeated
        /// resizes do not compound rounding.
        /// </summary>
        [NonSerialized]
        private object MyFirstValue = null;
        /// <summary>
        /// Value last written or observed, which CheckChangedValue compares against to notice
        /// changes made outside this class. For fonts it holds a size, for images the bitmap last
        /// assigned by Resize.
        /// </summary>
        [NonSerialized]
        private object MyLastValue = null;
        /// <summary>
        /// Descriptor of the last named segment of the path, fixed by InitializeItem and used by
        /// every later get and set; while it is null, Resize, CheckChangedValue and RecordLastValue
        /// do nothing.
        /// </summary>
        [NonSerialized]
        private PropertyDescriptor MyProperty = null;
        /// <summary>
        /// The object MyProperty is read from: for the path "Font" this is the control itself, for
        /// "A.B" it is the value of A.
        /// </summary>
        [NonSerialized]
        private object MyPropertyOwner = null;
        #endregion

        #region Properties
        #region Default Properties
        /// <summary>
        /// Indicates the type of scale to be used while resizing the property value.
        /// <seealso cref="ScaleType"/>
        /// </summary>
        [Category("General"),
        Description("Indicates the type of scale to be used while resizing the property value."),
        DefaultValue(ScaleType.FontScale)]
        public ScaleType ScaleType
        {
            get
            {
                return PScaleType;
            }
            set
            {
                PScaleType = value;
            }
        }

        /// <summary>
        /// Indicates the property of the control to be resized.
        /// This property is case sensitive.
        /// </summary>
        [Category("General"),
        Description("Indicates the property of the control to be resized."),
        DefaultValue(""),
        Editor(typeof(SLPropertyUITypeEditor), typeof(UITypeEditor))]
        public string Property
        {
            get
            {
                return PProperty;
            }
            set
            {
                // Blank or whitespace strings are stored as given with no validation, so the path
                // can always be cleared, even while it does not match the property type.
                if (value.Trim() == string.Empty)
                {
                    PProperty = value;
                    return;
                }
                // Paths are resolved against Parent.Control, so validation only happens once a
                // parent is attached; an invalid path then throws and the old value stays.
                if (Parent != null && !CheckPropertyValid(value))
                    throw new ArgumentException("The provided property string is invalid, it can be either a mistake in the string or the type of the property might be incorrect!");
                PProperty = value;
            }
        }

        /// <summary>
        /// Indicates the type of the property to be resized.
        /// <seealso cref="ScaleType"/>
        /// </summary>
        [Category("General"),
        Description("Indicates the type of the property to be resized."),
        DefaultValue(PropertyType.Font),
        RefreshProperties(RefreshProperties.Repaint)]
        public PropertyType PropertyType
        {
            get
            {
                return PPropertyType;
            }
            set
            {
                // With a parent attached, a type change first clears the path, since a path chosen
                // for the old type may not match the new one; the clear goes through the Property
                // setter's blank branch, which skips validation.
                if (PPropertyType != value && Parent != null)
                    Property = "";
                PPropertyType = value;
            }
        }

        /// <summary>
        /// Indicates the Default Font value if the choosen Font property has a null value.
        /// </summary>
        [Category("General"),
        Description("Indicates the Default Font value if the choosen Font property has a null value.")]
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
        /// <summary>
        /// Follows the ComponentModel ShouldSerialize/Reset convention: DefaultFont is persisted
        /// only when it differs from the fixed 8.25-point default built here, and ResetDefaultFont
        /// restores that font. Font.Equals compares family, size, style and unit, so a difference
        /// in any of them counts.
        /// </summary>
        public bool ShouldSerializeDefaultFont()
        {
            return (PDefaultFont.Equals(new Font("Microsoft Sans Serif", 8.25F)) == false);
        }

        public void ResetDefaultFont()
        {
            this.DefaultFont = new Font("Microsoft Sans Serif", 8.25F);
        }
        #endregion

        #region Property Restriction
        /// <summary>
        /// Indicates maximum and minimum size of font.
        /// </summary>
        [Category("Restriction"),
        Description("Indicates maximum and minimum size of font.")]
        public SLFontSize FontSize
        {
            get
            {
                return PFontSize;
            }
            set
            {
                PFontSize = value;
            }
        }
        /// <summary>
        /// FontSize is persisted only when either limit is non-zero; both at zero is the
        /// unrestricted state that Resize ignores.
        /// </summary>
        public bool ShouldSerializeFontSize()
        {
            if (this.FontSize.Maximum == 0F && this.FontSize.Minimum == 0F)
                return false;
            else
                return true;
        }

        public void ResetFontSize()
        {
            // Reset assigns a fresh instance rather than changing the existing one.
            this.FontSize = new SLFontSize();
        }

        /// <summary>
        /// Indicates maximum and minimum size of Image.
        /// </summary>
        [Category("Restriction"),
        Description("Indicates maximum and minimum size of Image.")]
        public SLSizeSize ImageSize
        {
            get
            {
                return PImageSize;
            }
            set
            {
                PImageSize = value;
            }
        }
        /// <summary>
        /// Any one of the four non-zero dimensions is enough to persist ImageSize; all zero means
        /// Resize applies no image limit.
        /// </summary>
        public bool ShouldSerializeImageSize()
        {
            if (this.ImageSize.Maximum.Height == 0 && this.ImageSize.Maximum.Width == 0 && this.ImageSize.Minimum.Height == 0 && this.ImageSize.Minimum.Width == 0)
                return false;
            else
                return true;
        }

        public void ResetImageSize()
        {
            this.ImageSize = new SLSizeSize();
        }

        /// <summary>
        /// Indicates maximum and minimum size of Size.
        /// </summary>
        [Category("Restriction"),
        Description("Indicates maximum and minimum size of Size.")]
        public SLSizeSize SizeSize
        {
            get
            {
                return PSizeSize;
            }
            set
            {
                PSizeSize = value;
            }
        }
        /// <summary>
        /// Same rule as ImageSize, for the limits applied to Size properties.
        /// </summary>
        public bool ShouldSerializeSizeSize()
        {
            if (this.SizeSize.Maximum.Height == 0 && this.SizeSize.Maximum.Width == 0 && this.SizeSize.Minimum.Height == 0 && this.SizeSize.Minimum.Width == 0)
                return false;
            else
                return true;
        }

        public void ResetSizeSize()
        {
            this.SizeSize = new SLSizeSize();
        }

        /// <summary>
        /// Indicates maximum and minimum size of Numeric.
        /// </summary>
        [Category("Restriction"),
        Description("Indicates maximum and minimum size of Numeric.")]
        public SLNumericSize NumericSize
        {
            get
            {
                return PNumericSize;
            }
            set
            {
                PNumericSize = value;
            }
        }
        /// <summary>
        /// Both limits at zero means no numeric clamping in Resize, so nothing is persisted.
        /// </summary>
        public bool ShouldSerializeNumericSize()
        {
            if (this.NumericSize.Maximum == 0D && this.NumericSize.Minimum == 0D)
                return false;
            else
                return true;
        }

        public void ResetNumericSize()
        {
            this.NumericSize = new SLNumericSize();
        }

        /// <summary>
        /// Indicates maximum and minimum size of Point.
        /// </summary>
        [Category("Restriction"),
        Description("Indicates maximum and minimum size of Point.")]
        public SLPointSize PointSize
        {
            get
            {
                return PPointSize;
            }
            set
            {
                PPointSize = value;
            }
        }
        /// <summary>
        /// Any non-zero coordinate in either limit persists PointSize; all zero leaves points
        /// unclamped.
        /// </summary>
        public bool ShouldSerializePointSize()
        {
            if (this.PointSize.Maximum.X == 0 && this.PointSize.Maximum.Y == 0 && this.PointSize.Minimum.X == 0 && this.PointSize.Minimum.Y == 0)
                return false;
            else
                return true;
        }

        public void ResetPointSize()
        {
            this.PointSize = new SLPointSize();
        }
        #endregion
        #endregion

        #region Methods
        #region Internal Methods
        /// <summary>
        /// This method checks if the property is valid and if so stores the first value.
        /// </summary>
        internal void InitializeItem()
        {
            // Segments are split on '.', so "Font" names a property of the control and "A.B" reads
            // A, then B of that value. A segment with both brackets is an index applied to the
            // object from the previous segment; any name before '[' is not read, so
            // "Items.[2].Font" reads Items, takes element 2, then reads its Font.
            string[] SplittedProperty = PProperty.Split(".".ToCharArray());
            object _PropertyObject = Parent.Control;
            foreach (string Property in SplittedProperty)
            {
                // Set before each segment is resolved, so after the loop it holds the object on
                // which the last named property was read; if the path ends with an index segment
                // it holds the collection.
                MyPropertyOwner = _PropertyObject;
                if (Property.IndexOf("[") > -1 && Property.IndexOf("]") > -1)
                {
                    // Splitting "[2]" on both bracket characters gives "", "2", "", so element 1
                    // holds the index text; Convert.ToInt32 throws if that text is not a number.
                    string[] IndexedProperty = Property.Split("[]".ToCharArray());
                    int Index = Convert.ToInt32(IndexedProperty[1]);
                    // The previous named segment's descriptor decides how to index; ICollection
                    // values are copied into an ArrayList to reach an element by position, in
                    // enumeration order.
                    if (MyProperty.PropertyType.GetInterface("ICollection") != null)
                    {
                        System.Collections.ArrayList a = new System.Collections.ArrayList((ICollection)_PropertyObject);

                        _PropertyObject = a[Index];
                    }
                    else if (MyProperty.PropertyType.Namespace.IndexOf("Infragistics.") > -1 && MyProperty.PropertyType.Name.IndexOf("Collection") > -1)
                    {
                        // Collection types from the namespace matched above are indexed through
                        // their "All" property, cast to an object array; without such a property
                        // the collection itself is kept as the current object.
                        PropertyDescriptor pd = TypeDescriptor.GetProperties(_PropertyObject)["All"];
                        if (pd != null)
                        {
                            object[] o = (object[])pd.GetValue(_PropertyObject);
                            // An index past the end of the array leaves the collection itself.
                            if (o.Length > Index)
                            {
                                _PropertyObject = o[Index];
                            }
                        }
                    }
                }
                else
                {
                    // The descriptor collection's name lookup is case-sensitive, hence the case
                    // rule on Property; an unknown name yields null and the following GetValue
                    // call fails.
                    MyProperty = TypeDescriptor.GetProperties(_PropertyObject)[Property];
                    _PropertyObject = MyProperty.GetValue(_PropertyObject);
                }
            }
            //now that we got the property ok, lets get its value
            if (this.PropertyType == PropertyType.Image)
            {
                // The image is cloned so the base outlives later assignments: Resize disposes each
                // bitmap it replaces, and Dispose frees this clone. A null image leaves the base
                // null for CheckChangedValue to fill in later.
                if (_PropertyObject != null)
                {
                    MyFirstValue = ((Image)_PropertyObject).Clone();
                }

            }
            else if (PropertyType == PropertyType.Font)
            {
                if (_PropertyObject != null)
                {
                    // For the font-data type matched by full name, the size is read through its
                    // SizeInPoints property and stored as a float, the form Resize multiplies.
                    if (MyProperty.PropertyType.FullName == "Infragistics.Win.FontData")
                    {
                        PropertyDescriptor pd = TypeDescriptor.GetProperties(_PropertyObject)["SizeInPoints"];
                        MyFirstValue = Convert.ToSingle(pd.GetValue(_PropertyObject));
                        // A size of zero is taken as an unset font; a temporary Control supplies
                        // the default control font size as the base and is disposed straight away.
                        if ((float)MyFirstValue == 0F)
                        {
                            //its null so lets get the current font
                            Control c = new Control();
                            MyFirstValue = c.Font.Size;
                            c.Dispose();
                        }
                    }
                    else
                    {
                        MyFirstValue = 0.1F;
                    }
                    MyLastValue = MyFirstValue;
                }
                else
                {
                    // A null font falls back to DefaultFont's size, matching Resize, which scales
                    // DefaultFont when the property is null.
                    MyFirstValue = PDefaultFont.Size;
                    MyLastValue = MyFirstValue;
                }
            }
            else
            {
                // Numeric, Point and Size values are value types, so the boxed object kept here is
                // the value as it was at initialization.
                MyFirstValue = _PropertyObject;
                MyLastValue = _PropertyObject;
            }
       }

        /// <summary>
        /// This methods checks if the property changed its value: if so, updates the new value.
        /// </summary>
        internal void CheckChangedValue(double LastXScale, double LastYScale, double LastFontScale)
        {
            // A null Parent.Control or an unresolved path makes this a no-op.
            if (Parent.Control != null && MyProperty != null)
            {
                // The live value is read from the owner found by InitializeItem, so the path is
                // not walked again; if an intermediate object has since been replaced, the earlier
                // owner is still the one read.
                object _PropertyObject = MyProperty.GetValue(MyPropertyOwner);
                if (this.PropertyType == PropertyType.Image)
                {
                    // An image base is only filled in while still null, for example when the
                    // property had no image at initialization and got one later; an existing base
                    // is never replaced here.
                    if (MyFirstValue == null && _PropertyObject != null)
                        MyFirstValue = ((Image)_PropertyObject).Clone();
                }
                else
                {
                    // Boxed values are compared by reference here, so each case repeats the test
                    // by value, with Equals or a size comparison, before adopting a new base.
                    if (MyLastValue != _PropertyObject)
                    {

                        switch (PPropertyType)
                        {
                            case PropertyType.Font:
                                if (MyProperty.PropertyType.FullName == "Infragistics.Win.FontData")
                                {
                                    //we have an infragistics font!
                                    // lets get the value:
                                    object o = MyProperty.GetValue(MyPropertyOwner);
                                    PropertyDescriptor pd = TypeDescriptor.GetProperties(o)["SizeInPoints"];
                                    float NewValue = Convert.ToSingle(pd.GetValue(o));
                                    // A zero size is ignored as unset. Otherwise the new base
                                    // undoes the last font scale: a size of 12 seen after a scale
                                    // of 1.2 gives a base of 10, so the next Resize at 1.2 writes
                                    // 12 again.
                                    if ((float)MyLastValue != NewValue && NewValue != 0F)
                                    {
                                        MyFirstValue = Convert.ToSingle(NewValue / LastFontScale);
                                    }

                                }
                                else
                                {
                                    // A null font is measured as DefaultFont, the same font Resize
                                    // scales in that case.
                                    if (_PropertyObject == null)
                                        _PropertyObject = PDefaultFont;
                                    if ((float)MyLastValue != ((Font)_PropertyObject).Size)
                                    {
                                        MyFirstValue = Convert.ToSingle(((Font)_PropertyObject).Size / LastFontScale);
                                    }
                                }
                                break;
                            case PropertyType.Numeric:
                                if (_PropertyObject.Equals(MyLastValue) == false)
                                {
                                    switch (PScaleType)
                                    {
                                        case ScaleType.FontScale:
                                            // ChangeType converts back to the property's own type,
                                            // so an int property keeps an int base; the divisor is
                                            // picked by ScaleType just as Resize picks the
                                            // multiplier. Example: 30 at XScale 1.5 gives a base
                                            // of 20.
                                            MyFirstValue = Convert.ChangeType(Convert.ToDouble(_PropertyObject) / LastFontScale, MyProperty.PropertyType);
                                            break;
                                        case ScaleType.XScale:
                                            MyFirstValue = Convert.ChangeType(Convert.ToDouble(_PropertyObject) / LastXScale, MyProperty.PropertyType);
                                            break;
                                        case ScaleType.YScale:
                                            MyFirstValue = Convert.ChangeType(Convert.ToDouble(_PropertyObject) / LastYScale, MyProperty.PropertyType);
                                            break;
                                    }
                                }
                                break;
                            case PropertyType.Point:
                                if (_PropertyObject.Equals(MyLastValue) == false)
                                {
                                    // Each coordinate is divided by its own scale and rounded: X
                                    // 150 at XScale 1.5 and Y 80 at YScale 2 give a base of (100,
                                    // 40). Convert.ToInt32 rounds halves to the even integer.
                                    MyFirstValue = new Point(Convert.ToInt32(((Point)_PropertyObject).X / LastXScale), Convert.ToInt32(((Point)_PropertyObject).Y / LastYScale));
                                }
                                break;
                            case PropertyType.Size:
                                if (_PropertyObject.Equals(MyLastValue) == false)
                                {
                                    // Width and height are unscaled the same way, so 300x200 at
                                    // scales 1.5 and 2 gives a base of 200x100.
                                    MyFirstValue = new Size(Convert.ToInt32(((Size)_PropertyObject).Width / LastXScale), Convert.ToInt32(((Size)_PropertyObject).Height / LastYScale));
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resizes the property everytime a change on the control occurs acording to its orientation, containing the current form as parent.
        /// </summary>
        /// <param name="XScale">Scale in the X plan.</param>
        /// <param name="YScale">Scale in the Y plan.</param>
        /// <param name="FontScale">Scale in the Font measure.</param>
        internal void Resize(double XScale, double YScale, double FontScale)
        {
            // Same guard as CheckChangedValue: without a control or a resolved path nothing is
            // written.
            if (Parent.Control != null && MyProperty != null)
            {

                if (this.PropertyType == PropertyType.Image)
                {
                    if (MyFirstValue != null)
                    {
                        Image MyImage = (Image)MyFirstValue;
                        // The new size always starts from the base image, so repeated resizes do
                        // not compound loss. Example: a 100x50 base at XScale 1.5 and YScale 2
                        // gives 150x100; with ImageSize.Maximum.Width 120 the width becomes 120.
                        Size NewSize = new Size(Convert.ToInt32(MyImage.Width * XScale), Convert.ToInt32(MyImage.Height * YScale));
                        // Width and height are clamped independently, which can change the aspect
                        // ratio; a limit of zero is not compared.
                        if (this.PImageSize.Maximum.Width > 0 && NewSize.Width > this.PImageSize.Maximum.Width)
                            NewSize.Width = PImageSize.Maximum.Width;
                        else if (this.PImageSize.Minimum.Width > 0 && NewSize.Width < this.PImageSize.Minimum.Width)
                            NewSize.Width = PImageSize.Minimum.Width;

                        if (this.PImageSize.Maximum.Height > 0 && NewSize.Height > this.PImageSize.Maximum.Height)
                            NewSize.Height = PImageSize.Maximum.Height;
                        else if (this.PImageSize.Minimum.Height > 0 && NewSize.Height < this.PImageSize.Minimum.Height)
                            NewSize.Height = PImageSize.Minimum.Height;

                        // A zero dimension from a small scale or rounding skips the update, since
                        // a Bitmap cannot be created with a zero side; the property keeps its
                        // current image.
                        if (NewSize.Width != 0 && NewSize.Height != 0)
                        {
                            Bitmap bm = new Bitmap(NewSize.Width, NewSize.Height);
                            Graphics g = Graphics.FromImage(bm);
                            // The whole source image is stretched onto the new bitmap; the bitmap
                            // object is handed to the property, and the one of the resize before
                            // is disposed.
                            g.DrawImage(MyImage,
                                        new Rectangle(new Point(), NewSize),
                                        0,
                                        0,
                                        MyImage.Width,
                                        MyImage.Height,
                                        GraphicsUnit.Pixel);

                            // The new bitmap is assigned before the earlier one is disposed. On
                            // the first call MyLastValue holds no Image, so the image the control
                            // started with is not disposed here.
                            MyProperty.SetValue(MyPropertyOwner, bm);
                            g.Dispose();
                            if (MyLastValue is Image)
                                ((Image)MyLastValue).Dispose();
                            MyLastValue = bm;
                        }
                    }
                }
                else
                {
                    // The live value is read first: a Font supplies family and style, and for the
                    // font-data type it is the object whose SizeInPoints is set.
                    object _PropertyObject = MyProperty.GetValue(MyPropertyOwner);
                    switch (PPropertyType)
                    {
                        case PropertyType.Font:
                            if (MyProperty.PropertyType.FullName == "Infragistics.Win.FontData")
                            {
                                /* if its an infragistics font, the only thing I need to do is 
                                * to set the SizeInPoints to the new font size.
                                * No need to recreate a new font in infragistics
                                */
                                PropertyDescriptor pd = TypeDescriptor.GetProperties(_PropertyObject)["SizeInPoints"];
                                // Example: a base of 10 at FontScale 1.2 gives 12; with
                                // FontSize.Maximum 11 the value set is 11, and each break leaves
                                // the switch so the unclamped size is not written afterwards.
                                double NewSize = FontScale * (float)MyFirstValue;
                                // These limits are active when either one is set; a limit of
                                // zero is not compared, so a minimum alone never sets the size
                                // to zero.
                                if (PFontSize.Maximum > 0 || PFontSize.Minimum > 0)
                                {
                                    if ((PFontSize.Maximum > 0 && NewSize > PFontSize.Maximum) || NewSize < PFontSize.Minimum)
                                    {
                                        if (PFontSize.Maximum > 0 && NewSize > PFontSize.Maximum)
                                        {
                                            pd.SetValue(_PropertyObject, PFontSize.Maximum);
                                            break;
                                        }
                                        else if (NewSize < PFontSize.Minimum)
                                        {
                                            pd.SetValue(_PropertyObject, PFontSize.Minimum);
                                            break;
                                        }
                                    }
                                }
                                pd.SetValue(_PropertyObject, Convert.ToSingle(NewSize));
                            }
                            else
                            {
                                // Family and style come from the live font, or DefaultFont when it
                                // is null, while the size comes from the stored base, so a style
                                // change made on the control carries through a resize.
                                Font MyOriginalFont = null;
                                if (_PropertyObject == null)
                                    MyOriginalFont = PDefaultFont;
                                else
                                    MyOriginalFont = (Font)_PropertyObject;

                                double NewSize = FontScale * (float)MyFirstValue;
                                if (PFontSize.Maximum > 0 || PFontSize.Minimum > 0)
                                {
                                    if ((PFontSize.Maximum > 0 && NewSize > PFontSize.Maximum) || NewSize < PFontSize.Minimum)
                                    {
                                        if (PFontSize.Maximum > 0 && NewSize > PFontSize.Maximum)
                                        {
                                            // A new Font is created for every set; the font
                                            // assigned before is not disposed here.
                                            MyProperty.SetValue(MyPropertyOwner, new Font(MyOriginalFont.FontFamily, PFontSize.Maximum, MyOriginalFont.Style));
                                            break;
                                        }
                                        else if (NewSize < PFontSize.Minimum)
                                        {
                                            MyProperty.SetValue(MyPropertyOwner, new Font(MyOriginalFont.FontFamily, PFontSize.Minimum, MyOriginalFont.Style));
                                            break;
                                        }
                                    }
                                }

                                MyProperty.SetValue(MyPropertyOwner, new Font(MyOriginalFont.FontFamily, (float)NewSize, MyOriginalFont.Style));
                            }
                            break;
                        case PropertyType.Numeric:
                            // Example: an int base of 7 at FontScale 1.5 gives 10.5, which
                            // ChangeType rounds to 10, since halves go to the even integer.
                            object NewNumericSize = null;
                            switch (PScaleType)
                            {
                                case ScaleType.FontScale:
                                    NewNumericSize = Convert.ChangeType(FontScale * Convert.ToDouble(MyFirstValue), MyProperty.PropertyType);
                                    break;
                                case ScaleType.XScale:
                                    NewNumericSize = Convert.ChangeType(XScale * Convert.ToDouble(MyFirstValue), MyProperty.PropertyType);
                                    break;
                                case ScaleType.YScale:
                                    NewNumericSize = Convert.ChangeType(YScale * Convert.ToDouble(MyFirstValue), MyProperty.PropertyType);
                                    break;
                            }
                            // Limits are compared as doubles after the conversion, so clamping
                            // sees the rounded value; a zero limit is not compared, and the chosen
                            // limit is itself converted to the property's type.
                            if (PNumericSize.Maximum > 0 && Convert.ToDouble(NewNumericSize) > PNumericSize.Maximum)
                            {
                                NewNumericSize = Convert.ChangeType(PNumericSize.Maximum, MyProperty.PropertyType);
                            }
                            else if (PNumericSize.Minimum > 0 && Convert.ToDouble(NewNumericSize) < PNumericSize.Minimum)
                            {
                                NewNumericSize = Convert.ChangeType(PNumericSize.Minimum, MyProperty.PropertyType);
                            }
                            MyProperty.SetValue(MyPropertyOwner, NewNumericSize);
                            break;
                        case PropertyType.Point:
                            // Each coordinate uses its own scale: a base of (100, 40) at XScale
                            // 1.5 and YScale 2 gives (150, 80), then X and Y are clamped
                            // independently against PointSize.
                            Point NewPointSize = new Point(Convert.ToInt32(((Point)MyFirstValue).X * XScale), Convert.ToInt32(((Point)MyFirstValue).Y * YScale));
                            if (this.PPointSize.Maximum.X > 0 && NewPointSize.X > this.PPointSize.Maximum.X)
                                NewPointSize.X = this.PPointSize.Maximum.X;
                            else if (this.PPointSize.Minimum.X > 0 && NewPointSize.X < this.PPointSize.Minimum.X)
                                NewPointSize.X = this.PPointSize.Minimum.X;

                            if (this.PPointSize.Maximum.Y > 0 && NewPointSize.Y > this.PPointSize.Maximum.Y)
                                NewPointSize.Y = this.PPointSize.Maximum.Y;
                            else if (this.PPointSize.Minimum.Y > 0 && NewPointSize.Y < this.PPointSize.Minimum.Y)
                                NewPointSize.Y = this.PPointSize.Minimum.Y;

                            MyProperty.SetValue(MyPropertyOwner, NewPointSize);
                            break;
                        case PropertyType.Size:
                            {
                            // Scaled and clamped per dimension against SizeSize: a base of 200x100
                            // at 1.5 and 2 gives 300x200, and a Minimum.Height of 250 raises the
                            // height to 250 when no maximum height is set.
                            Size NewSize = new Size(Convert.ToInt32((((Size)MyFirstValue).Width) * XScale), Convert.ToInt32(((Size)MyFirstValue).Height * YScale));
                            if (this.PSizeSize.Maximum.Width > 0 && NewSize.Width > this.PSizeSize.Maximum.Width)
                                NewSize.Width = this.PSizeSize.Maximum.Width;
                            else if (this.PSizeSize.Minimum.Width > 0 && NewSize.Width < this.PSizeSize.Minimum.Width)
                                NewSize.Width = this.PSizeSize.Minimum.Width;

                            if (this.PSizeSize.Maximum.Height > 0 && NewSize.Height > this.PSizeSize.Maximum.Height)
                                NewSize.Height = this.PSizeSize.Maximum.Height;
                            else if (this.PSizeSize.Minimum.Height > 0 && NewSize.Height < this.PSizeSize.Minimum.Height)
                                NewSize.Height = this.PSizeSize.Minimum.Height;

                            MyProperty.SetValue(MyPropertyOwner, NewSize);
                            break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// This methods updates the last value of the property.
        /// </summary>
        internal void RecordLastValue()
        {
            // Images return early because Resize already sets MyLastValue to the bitmap it
            // assigns.
            if (Parent.Control != null && MyProperty != null)
            {
                if (this.PropertyType == PropertyType.Image)
                    return;
                object _PropertyObject = MyProperty.GetValue(MyPropertyOwner);
                switch (PPropertyType)
                {
                    case PropertyType.Font:
                        if (MyProperty.PropertyType.FullName == "Infragistics.Win.FontData")
                        {
                            //its that strange font, lets get the size:
                            PropertyDescriptor pd = TypeDescriptor.GetProperties(_PropertyObject)["SizeInPoints"];
                            // The SizeInPoints value is stored as returned and later compared as a
                            // float by CheckChangedValue.
                            MyLastValue = pd.GetValue(_PropertyObject);

                            /* it must be setted with a point size 
                                * note: not SizeInPixels
                                */
                        }
                        else
                        {
                            // Only the size is stored, in the same float form as the base, so
                            // CheckChangedValue compares sizes rather than Font objects.
                            MyLastValue = ((Font)_PropertyObject).Size;
                        }
                        break;
                    default:
                        // Numeric, Point and Size values are kept boxed for the Equals tests in
                        // CheckChangedValue.
                        MyLastValue = _PropertyObject;
                        break;
                }
            }
        }

        /// <summary>
        /// Checks if a Property Path String is Valid
        /// </summary>
        /// <param name="property">The property string to check</param>
        /// <returns>True if the property string is valid, false otherwise.</returns>
        internal bool CheckPropertyValid(string property)
        {
            // Without a parent there is nothing to resolve against, so every path passes.
            if (Parent == null)
                return true;
            // The walk mirrors InitializeItem but keeps its results in locals, so checking a
            // candidate string leaves the resolved state untouched.
            string[] SplittedProperty = property.Split(".".ToCharArray());
            object _PropertyObject = Parent.Control;
            PropertyDescriptor myPropertyDescriptor = null;
            // Any failure during the walk, such as an unknown name, a non-numeric index or an
            // index segment before any named one, is caught and reported as an invalid path.
            try
            {
                foreach (string Property in SplittedProperty)
                {
                    if (Property.IndexOf("[") > -1 && Property.IndexOf("]") > -1)
                    {
                        string[] IndexedProperty = Property.Split("[]".ToCharArray());
                        int Index = Convert.ToInt32(IndexedProperty[1]);
                        if (myPropertyDescriptor.PropertyType.GetInterface("ICollection") != null)
                        {
                            System.Collections.ArrayList a = new System.Collections.ArrayList((ICollection)_PropertyObject);

                            _PropertyObject = a[Index];
                        }
                        else if (myPropertyDescriptor.PropertyType.Namespace.IndexOf("Infragistics.") > -1 && myPropertyDescriptor.PropertyType.Name.IndexOf("Collection") > -1)
                        {
                            PropertyDescriptor pd = TypeDescriptor.GetProperties(_PropertyObject)["All"];
                            if (pd != null)
                            {
                                object[] o = (object[])pd.GetValue(_PropertyObject);
                                if (o.Length >= Index)
                                {
                                    _PropertyObject = o[Index];
                                }
                            }
                        }
                    }
                    else
                    {
                        myPropertyDescriptor = TypeDescriptor.GetProperties(_PropertyObject)[Property];
                        _PropertyObject = myPropertyDescriptor.GetValue(_PropertyObject);
                    }
                }
            }
            catch
            {
                myPropertyDescriptor = null;
            }
            // The descriptor of the last named segment decides the result, so a path ending in an
            // index segment is judged by the collection property before it.
            if (myPropertyDescriptor == null)
                return false;
            // Types must match exactly: Image accepts only properties declared as Image, not a
            // subclass such as Bitmap, and Numeric only the eleven listed numeric types.
            switch (PPropertyType)
            {
                case PropertyType.Font:
                    if (myPropertyDescriptor.PropertyType == typeof(Font) || myPropertyDescriptor.PropertyType.FullName == "Infragistics.Win.FontData")
                        return true;
                    break;
                case PropertyType.Image:
                    if (myPropertyDescriptor.PropertyType == typeof(Image))
                        return true;
                    break;
                case PropertyType.Numeric:
                    if (myPropertyDescriptor.PropertyType == typeof(byte)
                        || myPropertyDescriptor.PropertyType == typeof(sbyte)
                        || myPropertyDescriptor.PropertyType == typeof(short)
                        || myPropertyDescriptor.PropertyType == typeof(ushort)
                        || myPropertyDescriptor.PropertyType == typeof(int)
                        || myPropertyDescriptor.PropertyType == typeof(uint)
                        || myPropertyDescriptor.PropertyType == typeof(long)
                        || myPropertyDescriptor.PropertyType == typeof(ulong)
                        || myPropertyDescriptor.PropertyType == typeof(float)
                        || myPropertyDescriptor.PropertyType == typeof(double)
                        || myPropertyDescriptor.PropertyType == typeof(decimal))
                        return true;
                    break;
                case PropertyType.Point:
                    if (myPropertyDescriptor.PropertyType == typeof(Point))
                        return true;
                    break;
                case PropertyType.Size:
                    if (myPropertyDescriptor.PropertyType == typeof(Size))
                        return true;
                    break;
            }
            return false;
        }
        #endregion
        #region IDisposable Methods
        /// <summary>
        /// Frees the image held by this item
        /// </summary>
        public void Dispose()
        {
            // Only the cloned base image is freed; the bitmap last assigned to the property stays
            // with the control and is not disposed here.
            if (this.MyFirstValue != null && this.PropertyType == PropertyType.Image)
            {
                ((Image)this.MyFirstValue).Dispose();
            }
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Event Arguments for the Before Resize Event of SLControl.
    /// </summary>
    public class BeforeResizeControlEventArgs : EventArgs
    {
        /// <summary>
        /// Data holder for a pending resize: a handler can read or replace the planned bounds, font
        /// size and image size, or set Ignore; nothing in this class acts on the values.
        /// </summary>
        private Control PCurrentControl;
        private double PNewLeft, PNewTop, PNewWidth, PNewHeight, PNewFontSize;
        /// <summary>
        /// Starts as Size.Empty, a 0x0 size, until a value is assigned.
        /// </summary>
        private Size PNewImageSize = Size.Empty;
        private bool PIgnore;

        /// <summary>
        /// The basic constructor
        /// </summary>
        public BeforeResizeControlEventArgs()
        { }

        /// <summary>
        /// Gets or Sets the control to be resized.
        /// </summary>
        public Control CurrentControl
        {
            get
            {
                return PCurrentControl;
            }
            set
            {
                PCurrentControl = value;
            }
        }

        /// <summary>
        /// Gets or Sets the new left.
        /// </summary>
        public double NewLeft
        {
            get
            {
                return PNewLeft;
            }
            set
            {
                PNewLeft = value;
            }
        }

        /// <summary>
        /// Gets or Sets the new top.
        /// </summary>
        public double NewTop
        {
            get
            {
                return PNewTop;
            }
            set
            {
                PNewTop = value;
            }
        }

        /// <summary>
        /// Gets or Sets the new width.
        /// </summary>
        public double NewWidth
        {
            get
            {
                return PNewWidth;
            }
            set
            {
                PNewWidth = value;
            }
        }

        /// <summary>
        /// Gets or Sets the new height.
        /// </summary>
        public double NewHeight
        {
            get
            {
                return PNewHeight;
            }
            set
            {
                PNewHeight = value;
            }
        }

        /// <summary>
        /// Gets or Sets the new font size.
        /// </summary>
        public double NewFontSize
        {
            get
            {
                return PNewFontSize;
            }
            set
            {
                PNewFontSize = value;
            }
        }

        /// <summary>
        /// Gets or Sets the new image size.
        /// </summary>
        public Size NewImageSize
        {
            get
            {
                return PNewImageSize;
            }
            set
            {
                PNewImageSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the if the resizing must be ignored.
        /// </summary>
        public bool Ignore
        {
            get
            {
                return PIgnore;
            }
            set
            {
                PIgnore = value;
            }
        }
    }

    /// <summary>
    /// Event Arguments for the After Resize Event of SLControl.
    /// </summary>
    public class AfterResizeEventArgs : EventArgs
    {
        /// <summary>
        /// The three scales are stored as given; the parameterless constructor leaves them at zero.
        /// </summary>
        private double PXScale, PYScale, PFontScale;
      
        /// <summary>
        /// The basic constructor
        /// </summary>
        public AfterResizeEventArgs()
        { }

        /// <summary>
        /// The constructor with params
        /// </summary>
        /// <param name="XScale">Indicates the Measure Scale used to resize the control.</param>
        /// <param name="YScale">Indicates the Height Scale used to resize the control.</param>
        /// <param name="FontScale">Indicates the Font Scale used to resize the control.</param>
        public AfterResizeEventArgs(double XScale, double YScale, double FontScale)
        {
            PXScale = XScale;
            PYScale = YScale;
            PFontScale = FontScale;
        }

        /// <summary>
        /// Indicates the Measure Scale.
        /// </summary>
        public double XScale
        {
            get
            {
                return PXScale;
            }
            set
            {
                PXScale = value;
            }
        }

        /// <summary>
        /// Indicates the Height Scale.
        /// </summary>
        public double YScale
        {
            get
            {
                return PYScale;
            }
            set
            {
                PYScale = value;
            }
        }

        /// <summary>
        /// Indicates the Font Scale.
        /// </summary>
        public double FontScale
        {
            get
            {
                return PFontScale;
            }
            set
            {
                PFontScale = value;
            }
        }
    }

    /// <summary>
    /// Design-time designer that adds a single command for removing stored form-value files.
    /// </summary>
    internal class SLSizePosComponentDesigner : ComponentDesigner
    {
        /// <summary>
        /// A new verb collection is built on every read of Verbs, offering one command that runs
        /// CleanValuesVerbHandler.
        /// </summary>
        public override DesignerVerbCollection Verbs
        {
            get
            {
                DesignerVerbCollection myDesignerVerbCollection = new DesignerVerbCollection();
                myDesignerVerbCollection.Add(new DesignerVerb("Clean Stored Form Values", this.CleanValuesVerbHandler));
                return myDesignerVerbCollection;
            }
        }

        private void CleanValuesVerbHandler(object sender, EventArgs e)
        {
            try
            {
                // The folder sits under the per-user application-data directory; when it is
                // missing nothing is deleted and the success message still appears.
                if (System.IO.Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Draterio!SizePos\\"))
                {
                    string[] Files = System.IO.Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Draterio!SizePos\\");
                    foreach (string File in Files)
                    {
                        // IndexOf matches ".spr" anywhere in the full path, not only as the
                        // extension, so a name such as "a.spr.bak" is deleted too; other files
                        // stay.
                        if (File.IndexOf(".spr") > -1)
                            System.IO.File.Delete(File);
                    }

                }
                MessageBox.Show("Clean Succeded!", "Success!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch
            {
                // Any exception, such as a locked file, stops the loop; files deleted before it
                // stay deleted.
                MessageBox.Show("An error occured while cleaning the values!", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
