/*
 * Type converters for six SizeLib setting types. Each tells the designer to rebuild a value from
 * its type's parameterless constructor. The InstanceDescriptor is marked incomplete, so the
 * serializer then also writes the object's properties one by one. Most converters also supply the
 * short text the property grid shows beside the expandable value.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using Draterio.Windows.Forms.SizeLib.v3;
using System.Windows.Forms.Design;

namespace Draterio.Windows.Forms.SizeLib.v3
{
	internal class SLFontSizeTypeConverter : ExpandableObjectConverter 
	{ 
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType) 
		{ 
			if (destType == typeof(InstanceDescriptor)) 
				return true; 
			
			return base.CanConvertTo(context, destType); 
		} 

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType) 
		{ 
			if (destType == typeof(InstanceDescriptor)) 
			{ 
				ConstructorInfo ci = typeof(SLFontSize).GetConstructor(Type.EmptyTypes); 
				// With no arguments and isComplete false, generated code creates a new object and
				// then sets its properties.
				return new InstanceDescriptor(ci, null, false); 
			} 
			if (destType == typeof(String)) 
				return ((SLFontSize)value).Minimum + ";" + ((SLFontSize)value).Maximum;
			
			return base.ConvertTo(context, culture, value, destType); 
		} 
	}

	internal class SLControlTypeConverter : ExpandableObjectConverter 
	{ 
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType) 
		{ 
			if (destType == typeof(InstanceDescriptor)) 
				return true; 
			
			return base.CanConvertTo(context, destType); 
		} 

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType) 
		{ 
			if (destType == typeof(InstanceDescriptor)) 
			{ 
				ConstructorInfo ci = typeof(SLControl).GetConstructor(Type.EmptyTypes); 
				return new InstanceDescriptor(ci, null, false); 
			} 

			// No string form is given here, so display text comes from the base converter.
			return base.ConvertTo(context, culture, value, destType); 
		} 
	}

	internal class SLPropertyItemTypeConverter : ExpandableObjectConverter 
	{ 
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType) 
		{ 
			if (destType == typeof(InstanceDescriptor)) 
				return true; 
			
			return base.CanConvertTo(context, destType); 
		} 

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType) 
		{ 
			if (destType == typeof(InstanceDescriptor)) 
			{ 
				ConstructorInfo ci = typeof(SLPropertyItem).GetConstructor(Type.EmptyTypes); 
				return new InstanceDescriptor(ci, null, false); 
			} 
			if (destType == typeof(String)) 
			{
				SLPropertyItem myItem = (SLPropertyItem)value;
				// A Property that is empty or only spaces shows "[None]". Otherwise the name is
				// shown in brackets, for example "Width" gives "[Width]".
				if (myItem.Property.Trim() == "")
				{
					return "[None]";
				}
				return "[" + myItem.Property + "]";
			}
			
			return base.ConvertTo(context, culture, value, destType); 
		} 
	}

	internal class SLSizeSizeTypeConverter : ExpandableObjectConverter 
	{ 
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType) 
		{ 
			if (destType == typeof(InstanceDescriptor)) 
				return true; 
			
			return base.CanConvertTo(context, destType); 
		} 

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType) 
		{ 
			if (destType == typeof(InstanceDescriptor)) 
			{ 
				ConstructorInfo ci = typeof(SLSizeSize).GetConstructor(Type.EmptyTypes); 
				return new InstanceDescriptor(ci, null, false); 
			} 
			if (destType == typeof(String)) 
				return "";
			
			return base.ConvertTo(context, culture, value, destType); 
		} 
	}

	internal class SLNumericSizeTypeConverter : ExpandableObjectConverter 
	{ 
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType) 
		{ 
			if (destType == typeof(InstanceDescriptor)) 
				return true; 
			
			return base.CanConvertTo(context, destType); 
		} 

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType) 
		{ 
			if (destType == typeof(InstanceDescriptor)) 
			{ 
				ConstructorInfo ci = typeof(SLNumericSize).GetConstructor(Type.EmptyTypes); 
				return new InstanceDescriptor(ci, null, false); 
			} 
			if (destType == typeof(String)) 
				return ((SLNumericSize)value).Minimum + ";" + ((SLNumericSize)value).Maximum;
			
			return base.ConvertTo(context, culture, value, destType); 
		} 
	}

	internal class SLPointSizeTypeConverter : ExpandableObjectConverter 
	{ 
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType) 
		{ 
			if (destType == typeof(InstanceDescriptor)) 
				return true; 
			
			return base.CanConvertTo(context, destType); 
		} 

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType) 
		{ 
            if (destType == typeof(InstanceDescriptor)) 
			{ 
				ConstructorInfo ci = typeof(SLPointSize).GetConstructor(Type.EmptyTypes); 
				return new InstanceDescriptor(ci, null, false); 
			} 
            if (destType == typeof(String)) 
				return "";
			
			return base.ConvertTo(context, culture, value, destType); 
		} 
	}
}
