namespace Draterio.Windows.Forms.SizeLib.v3
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	
	/// <summary>
	/// Represents a collection of <see cref="SLControl"/> class.
	/// </summary>
	[Serializable()]
	public class SLControls : CollectionBase
	{
		private CollectionChangeEventHandler PCollectionChanged;
	
		/// <summary>
		/// Occurs when collection changed.
		/// </summary>
		[Browsable(false)]
		public event CollectionChangeEventHandler CollectionChanged
		{
			// Synchronized accessors lock the instance, so concurrent subscribers cannot drop each
			// other's handlers during Combine or Remove.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				PCollectionChanged = (CollectionChangeEventHandler)Delegate.Combine(PCollectionChanged, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				PCollectionChanged = (CollectionChangeEventHandler)Delegate.Remove(PCollectionChanged, value);
			}
		}
		/// <summary>
		/// Adds a new SLControl class to the collection, replacing any member already related to the same control.
		/// </summary>
		/// <param name="sLControl">The SLControl class to add.</param>
		public void Add (SLControl sLControl)
		{
			// Keeps at most one member per control. The old member is removed first, so handlers
			// see Remove and then Refresh.
			if(this.ContainsControl(sLControl.Control))
				this.List.Remove(this.FromControl(sLControl.Control));

			this.List.Add(sLControl);
		}
		/// <summary>
		/// Removes an item from the collection.
		/// </summary>
		/// <param name="sLControl">The item to remove.</param>
		public void Remove(SLControl sLControl)
		{
			this.List.Remove(sLControl);
		}

		/// <summary>
		/// Gets the member related to the specific index.
		/// </summary>
		public SLControl this[Int32 index]
		{
			// The cast throws InvalidCastException if a non-SLControl item entered the list
			// through the base IList.
			get{return ((SLControl) this.List[index]);}
		}
		/// <summary>
		/// Determines whether or not a member exists in collection related to the given control.
		/// </summary>
		/// <param name="control">Control being checked.</param>
		/// <returns>True if a related member exists in the collection, otherwise False.</returns>
		public Boolean ContainsControl(Control control)
		{
			for (Int32 N=0;N<=this.List.Count-1;N++)
			{
				// Reference equality is used, so a null control matches a member whose Control is
				// null.
				if (this[N].Control == control)
					return true;
			}
			return false;
		}
		/// <summary>
		/// Returns a member related to the given control.
		/// </summary>
		/// <param name="control">The control the member contains.</param>
		/// <returns>Member related to the given control.</returns>
		public SLControl FromControl(Control control)
		{
			for (Int32 N=0;N<=this.List.Count-1;N++)
			{
				if (this[N].Control == control)
					return this[N];
			}
			return null;
		}
		/// <summary>
		/// Returns a member related to the given Control name.
		/// </summary>
		/// <param name="controlName">The name of the Control which the member contains.</param>
		/// <returns>Member related to the Control name.</returns>
		public SLControl FromControlName(String controlName)
		{
			// First match wins, so control names are expected to be unique. Every member checked
			// before the match needs a non-null Control.
			for (Int32 N=0;N<=this.List.Count-1;N++)
			{
				if (this[N].Control.Name == controlName)
					return this[N];
			}
			// Returns null when no name matches, and callers then get a null entry.
			return null;
		}
		private bool IsFixedSize
		{get{return false;}}
		private bool IsSynchronized
		{get{return false;}}
		private object SyncRoot
		{get{return this;}}

		/// <summary>
		/// Occurs after an item in the collection has been set.
		/// </summary>
		/// <param name="index">The index of the item in the collection.</param>
		/// <param name="oldValue">The old item in the collection.</param>
		/// <param name="newValue">The new item in the collection.</param>
		protected override void OnSetComplete(Int32 index, Object oldValue, Object newValue)
		{
			base.OnSetComplete(index, oldValue, newValue);
			// Replacements and inserts both report Refresh, so handlers cannot tell them apart by
			// Action.
			this.OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, newValue));
		}
		/// <summary>
		/// Occurs after an item has been inserted in the collection.
		/// </summary>
		/// <param name="index">The index of the item in the collection.</param>
		/// <param name="value">The item inserted in the collection.</param>
		protected override void OnInsertComplete(Int32 index, Object value)
		{
			base.OnInsertComplete(index, value);
			this.OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, value));
		}
		/// <summary>
		/// Occurs after an item has been removed from collection.
		/// </summary>
		/// <param name="index">The index of item in the collection.</param>
		/// <param name="value">The item removed from the collection.</param>
		protected override void OnRemoveComplete(Int32 index, Object value)
		{
			base.OnRemoveComplete(index, value);
			// Only removals report Remove. Clear goes through OnClearComplete, which is not
			// overridden here, so it raises nothing.
			this.OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Remove, value));
		}
		/// <summary>
		/// Raises the CollectionChanged event.
		/// </summary>
		/// <param name="e">Information about the event.</param>
		protected virtual void OnCollectionChanged(CollectionChangeEventArgs e)
		{
			if (PCollectionChanged != null)
				PCollectionChanged(this, e);
		}
	}
}
