/*
 * Keeps a list of SLPropertyItem objects, with at most one item per Property name when filled
 * through Add, and links each stored item to the owning SLControl held in Parent. CollectionBase
 * hooks run after each insert or replace: they hand the item Parent, mark it checked when its
 * property is valid, then raise CollectionChanged.
 */
using System;

using System.Collections;
using System.ComponentModel;

namespace Draterio.Windows.Forms.SizeLib.v3
{
	/// <summary>
	/// Represents a strongly typed collection of <see cref="SLPropertyItem">SLPropertyItems</see>.
	/// </summary>
	[Serializable]
	public class SLPropertyItemCollection : CollectionBase
	{
		[NonSerialized()]
		internal SLControl Parent;

		[Browsable(false)]
		public event CollectionChangeEventHandler CollectionChanged;

		public void Add(SLPropertyItem propertyItem)
		{
			// An item with the same Property is removed first, so adding one for a name already
			// held drops the old item and appends the new one at the end.
			if (this.ContainsProperty(propertyItem.Property))
			{
				this.List.Remove(this.FromProperty(propertyItem.Property));
			}

			this.List.Add(propertyItem);
		}

		public void Remove(SLPropertyItem propertyItem)
		{
			this.List.Remove(propertyItem);
		}

		public bool ContainsProperty(string property)
		{
			// Linear scan with case-sensitive string equality, so "Width" and "width" count as
			// different properties.
			for (int i = 0; (i <= (this.List.Count - 1)); i++)
			{
				if (((SLPropertyItem)this.List[i]).Property == property)
				{
					return true;
				}
			}

			return false;
		}


		public SLPropertyItem FromProperty(string property)
		{
			for (int i = 0; (i <= (this.List.Count - 1)); i++)
			{
				if (((SLPropertyItem)this.List[i]).Property == property)
				{
					return (SLPropertyItem)this.List[i];
				}
			}

			return null;
		}

		public SLPropertyItem this[int index] 
		{
			get 
			{
				return (SLPropertyItem)this.List[index]; 
			}
		}

		/// <exclude/>
		private bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		/// <exclude/>
		private bool IsSynchronized
		{
			get
			{
				return false;
			}
		}
		
		/// <exclude/>
		private object SyncRoot
		{
			get
			{
				return this;
			}
		}

		/// <exclude/>
		protected override void OnSetComplete(int index, object oldValue, object newValue) 
		{
			SLPropertyItem NewItem = (SLPropertyItem)newValue;

			// Parent is assigned before the validity check. A blank or whitespace-only Property
			// skips the check and leaves PropertyChecked as it was.
			NewItem.Parent = this.Parent;
			if (((NewItem.Property.Trim() != System.String.Empty) && NewItem.CheckPropertyValid(NewItem.Property)))
			{
				NewItem.PropertyChecked = true;
			}
					
			base.OnSetComplete (index, oldValue, newValue);
			// Replacing an item by index is also reported as an Add of the new value.
			this.OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, newValue));
		}
		
		/// <exclude/>
		protected override void OnInsertComplete(int index, Object value) 
		{
            SLPropertyItem NewItem = (SLPropertyItem)value;

			NewItem.Parent = this.Parent;
			if (((NewItem.Property.Trim() != System.String.Empty) && NewItem.CheckPropertyValid(NewItem.Property)))
			{
				NewItem.PropertyChecked = true;
			}

			base.OnInsertComplete(index, value);
			this.OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, value));
		}

		/// <exclude/>
		protected virtual void OnCollectionChanged(CollectionChangeEventArgs e)
		{
			// The event is raised only when a handler is attached.
			if (CollectionChanged != null)
			{
				CollectionChanged(this, e);
			}
		}
	}
}
