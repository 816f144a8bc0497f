/*
 * Supplies a looping selector with integers from Minimum to Maximum, moving by Step and wrapping
 * at either end. SelectionChanged is raised only when the selected value really changes. Setting a
 * new Minimum or Maximum pulls the current selection back inside that bound.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls.Primitives;


namespace MusicLyric
{
    public class NumbersDataSource : ILoopingSelectorDataSource
    {
        public event System.EventHandler<SelectionChangedEventArgs> SelectionChanged;
 
        private int selectedItem;
        /// <summary>
        /// With these defaults and a step of 500, the wheel holds 33 values, from -8000 to 8000.
        /// The selection starts at 0.
        /// </summary>
        private int minimum = -8000; // default minimum
        private int maximum = 8000; // default maximum
        private int step = 500;
 
        protected virtual void OnSelectedChanged(SelectionChangedEventArgs e)
        {
            // Copying the delegate to a local means it cannot become null between the check and
            // the call.
            EventHandler<SelectionChangedEventArgs> handler = SelectionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
 
        public object GetNext(object relativeTo)
        {
            int currentItem = (int)relativeTo;
            int nextItem = currentItem + this.step;
 
            // This wraps to Minimum instead of carrying the remainder over. With the defaults,
            // 7500 gives 8000, and 8000 gives 8500, which is over the limit, so the result is
            // -8000.
            return (nextItem <= this.Maximum) ? nextItem : this.Minimum;
        }
 
 
        public object GetPrevious(object relativeTo)
        {
            int currentItem = (int)relativeTo;
            int previousItem = currentItem - this.step;
 
            // With the defaults, -8000 minus 500 is below Minimum, so the result is 8000.
            return (previousItem >= this.Minimum) ? previousItem : this.Maximum;
        }
 
 
        public object SelectedItem
        {
            get
            {
                return this.selectedItem;
            }
 
            set
            {
                int oldValue = this.selectedItem;
                // Any value that is not a boxed int throws InvalidCastException here.
                int newValue = (int)value;
                if (oldValue != newValue)
                {
                    this.selectedItem = newValue;
                    // The event args carry one-element arrays, holding the removed old value and
                    // the added new value.
                    this.OnSelectedChanged(new SelectionChangedEventArgs(new int[] { oldValue }, new int[] { newValue }));
                }
            }
        }
 
        public int Step
        {
            get
            {
                return this.step;
            }
 
            set
            {
                this.step = value;
            }
        }
 
        public int Minimum
        {
            get
            {
                return this.minimum;
            }
 
            set
            {
                this.minimum = value;
 
                // Only the new minimum is checked here. A selection above Maximum is left as it
                // is.
                if (this.selectedItem < this.minimum)
                {
                    this.SelectedItem = value;
                }
            }
        }
 
        public int Maximum
        {
            get
            {
                return this.maximum;
            }
 
            set
            {
                this.maximum = value;
 
                // Check selection
                if (this.selectedItem > this.maximum)
                {
                    this.SelectedItem = value;
                }
            }
        }
    }
}
