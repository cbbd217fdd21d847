/*
 * Keeps an ordered list of SLControl entries, holding at most one entry per wrapped Control when
 * entries are added through Add. It raises CollectionChanged after items are set, inserted or
 * removed. Lookups by control or by control name scan the list linearly and return the first match
 * or null.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Draterio.Windows.Forms.SizeLib.v3
{
    [Serializable()]
    public class SLControls : System.Collections.CollectionBase
    {

        #region Fields

        /// <summary>
        /// Backing delegate for CollectionChanged; it is null while no handler is attached, which
        /// OnCollectionChanged checks.
        /// </summary>
        private CollectionChangeEventHandler CollectionChangedHandler;

        #endregion

        #region Events

        [Browsable(false)]
        public event CollectionChangeEventHandler CollectionChanged
        {
            add { CollectionChangedHandler += value; }
            remove { CollectionChangedHandler -= value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// An entry for an already listed control replaces the old one, so it moves to the end and
        /// raises a Remove notification and then an Add notification. For example, re-adding the
        /// control at index 0 of three entries puts the new entry at index 2.
        /// </summary>
        public void Add(SLControl sLControl)
        {

            //if the control is already added, the old occurence is removed
            if (this.ContainsControl(sLControl.Control))
                List.Remove(FromControl(sLControl.Control));

            //add the 'new' control
            List.Add(sLControl);

        }

        public void Remove(SLControl sLControl)
        {
            List.Remove(sLControl);
        }

        public SLControl this[int index]
        {
            get { return (SLControl)List[index]; }
        }


        #region Helpers

        /// <summary>
        /// Compares the wrapped Control by reference, not by name.
        /// </summary>
        public bool ContainsControl(Control control)
        {
            //iterate through all SLControls to check if the control already exists
            for (int i = 0; i <= List.Count - 1; i++)
                if (((SLControl)List[i]).Control == control)
                    return true;

            return false;
        }

        public SLControl FromControl(Control control)
        {
            //iterate through all SLControls to find the one holding the control
            for (int i = 0; i <= List.Count - 1; i++)
                if (((SLControl)List[i]).Control == control)
                    return (SLControl)List[i];

            return null;
        }

        /// <summary>
        /// Reads each entry's Control.Name and compares it exactly, so the match is case-sensitive.
        /// </summary>
        public SLControl FromControlName(String controlName)
        {
            //iterate through all SLControls to find the one holding a control with this name
            for (int i = 0; i <= List.Count - 1; i++)
                if (((SLControl)List[i]).Control.Name == controlName)
                    return (SLControl)List[i];

            return null;
        }

        private Boolean IsFixedSize
        {
            get { return false; }
        }

        private Boolean IsSynchronized
        {
            get { return false; }
        }

        private Object SyncRoot
        {
            get { return this; }
        }

        #endregion

        #endregion

        #region Custom events

        /// <summary>
        /// A replacement through the base IList indexer is reported as an Add carrying only the new
        /// value; the old value is not reported.
        /// </summary>
        protected override void OnSetComplete(Int32 index, Object oldValue,
        Object newValue)
        {
            base.OnSetComplete(index, oldValue, newValue);
            this.OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, newValue));
        }

        protected override void OnInsertComplete(Int32 index, Object value)
        {
            base.OnInsertComplete(index, value);
            this.OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, value));
        }

        protected override void OnRemoveComplete(Int32 index, Object value)
        {
            base.OnRemoveComplete(index, value);
            this.OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Remove, value));
        }

        /// <summary>
        /// Handlers run synchronously after the base completion hooks, so the list already reflects
        /// the change when they are called.
        /// </summary>
        protected virtual void OnCollectionChanged(CollectionChangeEventArgs e)
        {
            if (!(this.CollectionChangedHandler == null))
            {
                this.CollectionChangedHandler(this, e);
            }
        }
        #endregion

    }

}
