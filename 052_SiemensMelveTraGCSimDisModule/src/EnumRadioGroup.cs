/*
 * Shows one auto-sized radio button for each value of the enum type T inside a panel, and exposes
 * the checked value as SelectedValue. The buttons are created once, when the window handle first
 * appears, and are then laid out in a row or a column with RadioButtonSpace between them. Checking
 * a button, either by the user or through SelectedValue, stores the value, raises PropertyChanged
 * and then raises SelectionChanged. Changing StackDirection or RadioButtonSpace lays the buttons
 * out again.
 */
using System;
using System.Windows.Forms;
using Siemens.MelveTra.GC.CustomControl;
using System.Linq;
using Siemens.MelveTra.GC.CommonUtilities;
using System.ComponentModel;

namespace Siemens.MelveTra.GC.SimDisModule
{
    /// <summary>
    /// UpdateStack positions buttons only for LeftToRight and TopDown; with RightToLeft or BottomUp
    /// the buttons keep whatever positions they already have.
    /// </summary>
    public enum StackDirection
    {
        LeftToRight,
        RightToLeft,
        TopDown,
        BottomUp
    }

    public class EnumRadioGroup<T> : System.Windows.Forms.Panel, INotifyPropertyChanged
    {
        public event EventHandler SelectionChanged;

        private T _selectedValue;
        private StackDirection _stackDirection;
        private int _radioButtonSpace;
        /// <summary>
        /// Guards Init so that a recreated handle does not add a second set of buttons.
        /// </summary>
        private bool _initialized;

        /// <summary>
        /// Leaves the direction at LeftToRight, the enum's zero value, and the spacing at 0.
        /// </summary>
        public EnumRadioGroup()
        {
        }

        public EnumRadioGroup(StackDirection stackDirection)
        {
            _stackDirection = stackDirection;
        }

        #region Event Handler
        /// <summary>
        /// The buttons are built when the handle is first created, not in the constructor. Before that
        /// the group has no buttons, and setting SelectedValue does nothing.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!_initialized)
            {
                _initialized = true;
                Init();
            }
        }

        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            var radioButton = sender as RadioButton;

            // CheckedChanged fires for the button being unchecked as well as for the one being
            // checked; only the newly checked button gets past this test.
            if (radioButton.Checked && radioButton.Tag != null)
            {
                SelectedValue = (T)radioButton.Tag;
                SelectionChanged.Raise(this);
            }
        }
        #endregion

        #region Methods
        private void Init()
        {
            this.AutoSize = true;
            base.AutoSizeMode = AutoSizeMode.GrowAndShrink;

            this.SuspendLayout();

            var enumType = typeof(T);

            // Names and values come as two lists paired by index, so entry i of each list must
            // describe the same enum member.
            var nameList = EnumValueStringConversion.EnumTypeToStringList(enumType);
            var valueList = EnumValueStringConversion.EnumTypeToValueList(enumType);
            for (int i = 0; i < nameList.Count; i++)
            {
                var radioButton = new RadioButton();
                radioButton.AutoSize = true;
                radioButton.Text = nameList[i];
                radioButton.Tag = (T)valueList[i];

                radioButton.CheckedChanged += radioButton_CheckedChanged;

                this.Controls.Add(radioButton);
            }

            this.ResumeLayout();

            // Layout runs only after all buttons exist; setting StackDirection or RadioButtonSpace
            // before this point has no buttons to move.
            UpdateStack();
        }

        private void UpdateStack()
        {
            switch (StackDirection)
            {
                case StackDirection.LeftToRight:
                    this.StackChildFromLeft(0, RadioButtonSpace);
                    break;
                case StackDirection.TopDown:
                    this.StackChildFromTop(0, RadioButtonSpace);
                    break;
            }
        }
        #endregion

        #region Bind Properties
        public T SelectedValue
        {
            get
            {
                return _selectedValue;
            }
            set
            {
                // When code sets a value whose button is unchecked, Checked = true fires
                // CheckedChanged. The handler assigns SelectedValue again, and this inner call
                // finds the button already checked and raises PropertyChanged. The handler then
                // raises SelectionChanged, and the outer call raises PropertyChanged a second
                // time. A value with no matching button is ignored without any event, and this
                // includes every value set before the handle exists.
                var radioButton = this.Controls.OfType<RadioButton>().FirstOrDefault(p => p.Tag != null && ((T)p.Tag).Equals(value));
                if (radioButton != null)
                {
                    radioButton.Checked = true;
                    _selectedValue = value;
                    OnPropertyChanged("SelectedValue");
                }
            }
        }

        public StackDirection StackDirection
        {
            get
            {
                return _stackDirection;
            }
            set
            {
                if (_stackDirection != value)
                {
                    _stackDirection = value;
                    UpdateStack();
                }
            }
        }

        public int RadioButtonSpace
        {
            get
            {
                return _radioButtonSpace;
            }
            set
            {
                if (_radioButtonSpace != value)
                {
                    _radioButtonSpace = value;
                    UpdateStack();
                }
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
