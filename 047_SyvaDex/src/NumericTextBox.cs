using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using SyvaDex.Properties;

namespace SyvaDex
{
    /// <summary>
    /// TextBox that filters typed and pasted input to digits, plus at most one culture decimal
    /// separator and one leading negative sign, each only while allowed.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        // private fields for public properties
        private bool _allowDecimal;
        private bool _allowNegative;

        // Button button fields
        private bool _buttonVisible = false;
        private Button _button = null;
        public event EventHandler<EventArgs> ButtonClick;

        // Regional settings
        private static string _decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        private static string _negativeSign = CultureInfo.CurrentCulture.NumberFormat.NegativeSign;

        // constructor
        public NumericTextBox()
        {
            AllowDecimal = true;
            AllowNegative = true;
        }

        // public properties
        public bool AllowDecimal
        {
            get { return _allowDecimal;  }
            set { _allowDecimal = value; }
        }
        public bool AllowNegative
        {
            get { return _allowNegative;  }
            set { _allowNegative = value; }
        }
        public bool ButtonVisible
        {
            get
            {
                return _buttonVisible;
            }
            set
            {
                // Only a real change touches Controls, so setting the same value twice never adds
                // the button twice.
                if (_buttonVisible != value)
                {
                    _buttonVisible = value;
                    ShowButton(_buttonVisible);
                }
            }
        }

        // (EVENT) key down
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // bubble up (even if we don't use it)
            base.OnKeyDown(e);

            // allow basic copy controls (only select all, copy and paste)
            // cut isn't allowed because we can't have an empty string (which is invalid when it comes back)
            if (e.Control && e.KeyCode == Keys.A)
                SelectAll();
            else if (e.Control && e.KeyCode == Keys.C)
                Copy();
            else if (e.Control && e.KeyCode == Keys.V)
            {
                // here we validate the paste to ensure new contents are valid
                // we need to "preemptively" attempt the paste to validate
                string newText = Clipboard.GetText();

                // create new string with current text minus selected version + clipboard text
                int selStart = this.SelectionStart;
                // The candidate text is built the way the paste would leave it: the selection is
                // replaced by the clipboard text. A paste that fails Validate is dropped entirely,
                // not trimmed.
                string temp = this.Text.Remove(selStart, this.SelectionLength);
                temp = temp.Insert(selStart, newText);

                // if validated, allow 'base' to continue with paste
                if (Validate(temp))
                    base.Paste();
            }
            else if (e.Control && e.KeyCode == Keys.Z)
            {
                // force undo to be one level deep and nullify an true undo action (hack)
                int start = this.SelectionStart;
                // Caret is restored after Undo and clamped to the new length, because the restored
                // text may be shorter than the old caret position.
                this.Undo();

                if (start > this.Text.Length)
                    this.SelectionStart = this.Text.Length;
                else
                    this.SelectionStart = start;

                this.SelectionLength = 0;
            }
        }
        // (EVENT) key press
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // bubble up (even if we don't use it)
            base.OnKeyPress(e);

            // Every char other than a digit, the separators, Backspace and Enter is swallowed
            // below, including the control chars of Ctrl+A/C/V/Z. That is why those shortcuts are
            // handled in OnKeyDown instead.
            string input = e.KeyChar.ToString();

            if (Char.IsDigit(e.KeyChar))
            {
                ProcessDigit(e.KeyChar);
                e.Handled = true;
            }
            else if (input.Equals(_decimalSeparator))
            {
                ProcessDecimal(e.KeyChar);
                e.Handled = true;
            }
            else if (input.Equals(_negativeSign))
            {
                ProcessNegativeSign(e.KeyChar);
                e.Handled = true;
            }
            else
            {
                if (e.KeyChar == (char)Keys.Back)
                {
                    // back (8) is valid, continue on
                    return;
                }
                else if (e.KeyChar == (char)Keys.Enter)
                {
                    // enter (13) is passed on unhandled
                    return;
                }

                e.Handled = true;
            }
        }
        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            
            // Leaving the box empty brings back the previous text through Undo; Cancel stays false
            // so focus can still move on.
            if (String.IsNullOrEmpty(this.Text))
            {
                this.Undo();
                e.Cancel = false;
            }
        }

        void _button_Click(object sender, EventArgs e)
        {
			if (ButtonClick != null)
                ButtonClick(this, e);
        }

        private void ProcessDigit(char key)
        {
            // no restrictions, process digit
            int start = this.SelectionStart;
            // a char typed in front of a leading sign goes after it
            if (start == 0 && this.SelectionLength == 0 && this.Text.StartsWith(_negativeSign, StringComparison.Ordinal))
                start = _negativeSign.Length;

            // remove selected (assumes overwrite) and insert new char at sel start
            string temp = this.Text.Remove(start, this.SelectionLength);
            // Handled is set by the caller, so this manual insert replaces the TextBox's own. E.g.
            // "123" with "2" selected and key '9' gives "193", caret at 2.
            temp = temp.Insert(start, key.ToString());
            this.Text = temp;
            this.SelectionStart = start + 1;
        }
        private void ProcessDecimal(char key)
        {
            if (_allowDecimal &&
                !this.Text.Contains(_decimalSeparator))
                // allow decimal && doesn't already contain
                ProcessDigit(key);
        }
        private void ProcessNegativeSign(char key)
        {
            if (_allowNegative)
            {
                int selStart = this.SelectionStart;

                // Also true for an empty box with no selection (0 == 0), so the first key press
                // there gives just the sign.
                if (this.SelectionLength == this.Text.Length)
                {
                    // if entire text is selected, overwrite
                    this.Text = _negativeSign;
                    this.SelectionStart = 1;
                }
                else
                {
                    int selLength = this.SelectionLength;
                    // Toggles the sign. Removal assumes the sign is the first character, which is
                    // the only place this method adds it; the caret moves by one so it stays on
                    // the same digit.
                    if (this.Text.Contains(_negativeSign))
                    {
                        // contains: remove
                        this.Text = this.Text.Substring(1);
                        if (selStart > 0)
                        {
                            this.SelectionStart = selStart - 1;
                        }
                    }
                    else
                    {
                        // doesn't contain: add to beginning
                        this.Text = _negativeSign + this.Text;
                        this.SelectionStart = selStart + 1;
                    }

                    this.SelectionLength = selLength;
                }
            }
        }
        private void ShowButton(bool show)
        {
            if (show)
            {
                // craete the new button if null
                if (_button == null)
                {
                    // Created once and kept when hidden, so the Click handler is subscribed only
                    // once however often the button is toggled.
                    _button = new Button();
                    // Prepare the button.
                    _button.Cursor = Cursors.Default;
                    _button.FlatStyle = FlatStyle.Flat;
                    _button.ForeColor = BackColor;
                    _button.Image = Resources.Download;
                    _button.ImageAlign = ContentAlignment.MiddleCenter;
                    // Keeps Tab focus moving past the button.
                    _button.TabStop = false;
                    _button.Click +=new EventHandler(_button_Click);
                }

                Controls.Add(_button);
            }
            else if (_button != null)
            {
                Controls.Remove(_button);
            }
        }
        private bool Validate(string text)
        {
            bool containsValidChars = true;
            char[] splitText = text.ToCharArray();

            // we can allow a negative (-) as the first character only
            if (_allowNegative && text.Contains(_negativeSign))
            {
                // The sign must occur exactly once and be the first character. When negatives are
                // not allowed, the sign stays in the text and fails the digit check below.
                containsValidChars = splitText.Count(p => p.ToString() == _negativeSign) == 1 && text[0].ToString() == _negativeSign;
            }
            // validated previously, still containsValidChars && here
            if (containsValidChars && _allowDecimal && text.Contains(_decimalSeparator))
            {
                // we can also allow a decimal point (.)
                containsValidChars = splitText.Count(p => p.ToString() == _decimalSeparator) == 1;
            }

            // validated above, still containsValidChars && here
            if (containsValidChars)
            {
                // we'll need to test any removed characters (did not include above)
                int signIndex = text.IndexOf(_negativeSign);
                // Strip the one allowed sign and separator so only digits should be left. E.g.
                // "-12.5" becomes "125" and passes, while "1-2" already failed above. An empty
                // string passes, because Any on no chars is false.
                if (_allowNegative && signIndex >= 0)
                    text = text.Remove(signIndex, 1);
                int decimalIndex = text.IndexOf(_decimalSeparator);
                if (_allowDecimal && decimalIndex >= 0)
                    text = text.Remove(decimalIndex, 1);

                // we're here if not all valid characters, so inverse Any
                containsValidChars = !text.ToCharArray().Any(p => !Char.IsDigit(p));
            }

            // none of the above were hit, return true
            return containsValidChars;
        }
    }
}
