using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Draterio.Windows.Forms.SizeLib.v3
{
	/// <summary>
	/// Holds the property items of one control. The Parent is passed to each item so their paths
	/// can be checked.
	/// </summary>
	[Serializable]
	public class SLPropertyItemCollection : CollectionBase
	{
		[Browsable(false)]
		public event System.ComponentModel.CollectionChangeEventHandler CollectionChanged;
		[NonSerialized]
		internal SLControl Parent = null;
		/// <summary>
		/// Property paths are unique: an item with the same path replaces the existing one instead
		/// of being added alongside it.
		/// </summary>
		public void Add(SLPropertyItem propertyItem)
		{
			if (this.ContainsProperty(propertyItem.Property))
				this.List.Remove(this.FromProperty(propertyItem.Property));
			this.List.Add(propertyItem);
		}
		public void Remove(SLPropertyItem propertyItem)
		{
			this.List.Remove(propertyItem);
		}
		public bool ContainsProperty(string property)
		{
			for (int i = 0; i <= this.List.Count - 1; i++) 
				if(((SLPropertyItem)this.List[i]).Property == property)
					return true;
			return false;
		}
		public SLPropertyItem FromProperty(string property)
		{
			for (int i = 0; i <= this.List.Count - 1; i++) 
				if(((SLPropertyItem)this.List[i]).Property == property)
					return ((SLPropertyItem)this.List[i]);
			return null;
		}
		public SLPropertyItem this[int index]
		{
			get{ return(SLPropertyItem)(this.List[index]); }
		}
		bool IsFixedSize
		{
			get{ return false; }
		}
		bool IsSynchronized
		{
			get{return false;}
		}
		object SyncRoot
		{
			get{ return this; }
		}
		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			// Parent must be set before validation, because CheckPropertyValid accepts any path
			// while Parent is null. The exception is thrown after the item is already stored.
			SLPropertyItem Hold = (SLPropertyItem)newValue;
			Hold.Parent = this.Parent;
			if(Hold.Property.Trim() != String.Empty)
				if(Hold.CheckPropertyValid(Hold.Property) == false)
					throw new System.ArgumentException("The provided property string is invalid, it can be either a mistake in the string or the type of the property might be incorrect!");
			base.OnSetComplete(index, oldValue, newValue);
			// A replacement is also reported as Add.
			OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, newValue));
		}
		protected override void OnInsertComplete(int index, object value)
		{
			SLPropertyItem Hold = (SLPropertyItem)value;
			Hold.Parent = this.Parent;
			if(Hold.Property.Trim() != String.Empty)
				if(Hold.CheckPropertyValid(Hold.Property) == false)
					throw new System.ArgumentException("The provided property string is invalid, it can be either a mistake in the string or the type of the property might be incorrect!");
			base.OnInsertComplete(index, value);
			OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, value));
		}
		protected virtual void OnCollectionChanged(CollectionChangeEventArgs e) 
		{
			if (CollectionChanged != null)
				CollectionChanged(this, e);
		}
	}
}
