/*
 * A TextBox that screens keystrokes by EditType. For any type but String, only digits, the
 * invariant "." and ",", backspace and, when AllowSpace is set, a space reach the text. The minus
 * key toggles a leading sign for Integer and Float and is refused for the positive types.
 * KeepFocus makes the box take focus back when it loses it, and IntValue and DecimalValue parse
 * the finished text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace Siemens.Analyzer.GC.HMI
{
    public class HMIEdit : TextBox
    {
        /// <summary>
        /// Float is the default, so a new box accepts digits, separators and a sign until EditType
        /// is changed.
        /// </summary>
        private HMIEditType _editType = HMIEditType.Float; 
        private bool _allowSpace;
        private bool _keepFocus;

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            System.Globalization.NumberFormatInfo numberFormatInfo = System.Globalization.NumberFormatInfo.InvariantInfo;


            // groupSeparator holds the invariant decimal separator "." and decimalPlaces holds the
            // group separator ","; both are let through as typed.
            String groupSeparator = numberFormatInfo.NumberDecimalSeparator;
            String decimalPlaces = numberFormatInfo.NumberGroupSeparator;
            String negativeSymbol = numberFormatInfo.NegativeSign;
            String charEntered = e.KeyChar.ToString();

            if (EditType != HMIEditType.String)
            {
                if (!( Char.IsDigit(e.KeyChar)))
                {
                    if (charEntered.Equals(Convert.ToString(groupSeparator)))
                    {
                        return;
                    }
                    else if (charEntered.Equals(Convert.ToString(decimalPlaces)))
                    {
                        return;
                    }
                    else
                    {
                        // A minus typed with any type not named in the two checks below is not
                        // handled, so it enters the text as an ordinary character.
                        if (charEntered.Equals(Convert.ToString(negativeSymbol)))
                        {
                            if (EditType == HMIEditType.PositiveInteger ||
                                EditType == HMIEditType.PositiveFloat ||
                                EditType == HMIEditType.PositiveInt8 ||
                                EditType == HMIEditType.PositiveInt16 ||
                                EditType == HMIEditType.PositiveIntLoop ||
                                EditType == HMIEditType.PositiveIntUnit)
                            {
                                e.Handled = true;
                                return;
                            }
                            if (EditType == HMIEditType.Integer ||
                                EditType == HMIEditType.Float)
                            {
                                // When the text is not fully selected, the sign toggles at the
                                // front: "12" becomes "-12" and "-12" becomes "12". With all text
                                // selected, or an empty box, the text becomes a lone minus.
                                if (this.SelectionLength < this.Text.Length)
                                {
                                    if (Text.IndexOf(negativeSymbol) == -1)
                                    {
                                        Text = negativeSymbol + Text;
                                    }
                                    else
                                    {
                                        Text = Text.Remove(0, 1);
                                    }
                                }
                                else
                                {
                                    Text = negativeSymbol;
                                }
                                // Setting Text moves the caret, so it is put back at the end
                                // before the key is swallowed.
                                Select(TextLength ,0);
                                e.Handled = true;
                                return;
                            }
                        }
                        else //anything else will not go into the text box
                        {
                            if (e.KeyChar == (Char)8)  //back space
                            {
                                return;
                            }
                            else if (AllowSpace && e.KeyChar == ' ')
                            {
                                return;
                            }
                            else
                            {
                                e.Handled = true;
                            }
                        }
                    }
                }
            }  
        }
        protected override void OnLostFocus(EventArgs e)
        {
            // While KeepFocus is set, focus is requested again at once, so the user cannot move
            // away from the box.
            if (KeepFocus)
            {
                this.Focus();
            }
        }
        /// <summary>
        /// Parses the text of the edit box as an integer.
        /// </summary>
        public int IntValue
        {
            // int.Parse uses the current culture, and empty text or a lone minus throws
            // FormatException.
            get { return int.Parse(Text); }
        }
        /// <summary>
        /// Parses the text of the edit box as a decimal.
        /// </summary>
        public decimal DecimalValue
        {
            // Commas become points before parsing with the invariant culture, so "1,5" and "1.5"
            // both give 1.5.
            get { return decimal.Parse(Text.Replace(",", "."), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture); }
        }
        public bool AllowSpace
        {
            get { return _allowSpace; }
            set
            {
                _allowSpace = value;
            }
        }
        public bool KeepFocus
        {
            get { return _keepFocus; }
            set
            {
                _keepFocus = value;
            }
        }
        /// <summary>
        /// Gets or sets the type of value this edit box receives as an input. 
        /// Characters that do not fit the EditType are rejected from entering the edit box.
        /// </summary>
        public HMIEditType EditType
        {
            get { return _editType ; }
            set { _editType = value; }
        }
    }
}
