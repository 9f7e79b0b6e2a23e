/*
 * Provides the common base for HMI screens. A screen does not own controls: it wraps the main form
 * and drives the form's shared controls, which are the top labels, eight function-key buttons,
 * three screen buttons, seven method buttons, the list boxes, grid and chart. The constructor
 * resets those shared controls to a default hidden state and subscribes to the form's method,
 * application and stream change events. Release undoes those subscriptions and restores the screen
 * buttons, and Dispose runs Release before marking the screen disposed. Derived screens implement
 * Update and ProcessKey, set _screenID so text lookups resolve against their own texts, and use
 * the Screen* helpers to find the free content area.
 */
using System;
using System.Windows.Forms;
using Siemens.Analyzer.GC.HMI;


namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>
    /// Defines the base properties and methods that apply to all the screens in the HMI.
    /// Each specific screen mode is derived from this base class.
    /// </summary>
    public abstract class ScreenBase : IDisposable
    {
        /// <summary>
        /// IsDisposed flag
        /// </summary>
        protected bool _isDisposed = false;

        /// <summary>
        /// Reference to the main HMI form
        /// </summary>
        protected LocalHMIForm _frmHMI;

        /// <summary>
        /// The ScreenID of the current screen
        /// </summary>
        protected ScreenID _screenID = ScreenID.Uninitialized;
        protected ScreenID _detailscreenID = ScreenID.Uninitialized;

        /// <summary>
        /// Update the local screen
        /// </summary>
        public abstract void Update();

        /// <summary>
        /// Processes a function key from the Local GUI.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public abstract bool ProcessKey(Keys key);

        /// <summary>
        /// Contructor for the base screen.
        /// </summary>
        public ScreenBase(LocalHMIForm frmHMI)
        {
            // Stored first because every helper below reaches the controls through HMIForm, which
            // simply returns this field.
            _frmHMI = frmHMI;
            
            // Initial state of all screens
            // Screens using these items can always come in and set them
            // but cleanup will always happen with this code.
            //
            _frmHMI.HmiMenu.Visible = false; // Hide it
            // The C# base constructor runs before the derived one, so a screen that uses the grid
            // or chart must make it visible again in its own constructor. Otherwise it stays
            // hidden.
            _frmHMI.TableDataGrid.Visible = false;
            _frmHMI.Chart.Visible = false;
            _frmHMI._lbl1.Visible = false;  // Hide these by default
            _frmHMI._lbl2.Visible = false;
            // The user label is the one top label left visible by default, and ShowUserText(true)
            // below sets it again.
            _frmHMI._lbluser.Visible = true; //show

            _frmHMI.TopHorizontalListBox.Visible = false;
            _frmHMI.BottomHorizontalListBox.Visible = false;
            // Both horizontal list boxes take the first top label's width, so they line up with
            // the header text whether or not that label is shown.
            _frmHMI.TopHorizontalListBox.Width = _frmHMI._lbl1.Width;
            _frmHMI.BottomHorizontalListBox.Width = _frmHMI._lbl1.Width;
            _frmHMI._pnlMethodKey.Visible = false;

            // The handlers are virtual, so these delegates bind to a derived screen's overrides.
            // Release removes the same three. If Release is never called, the form's events keep
            // holding this screen and keep calling its handlers.
            _frmHMI.CurrentMethod_Changed += CurrentMethodChanged;
            _frmHMI.CurrentApplication_Changed += CurrentApplicationChanged;
            _frmHMI.CurrentStream_Changed += CurrentStreamChanged;

            _frmHMI.TopHorizontalListBox.Width = _frmHMI._lbl1.Width;
            _frmHMI.TopHorizontalListBox.Width = _frmHMI._lbl1.Width;

            // Hides all three screen buttons by default. A screen that wants them must call
            // ShowScreenKeys itself.
            ShowUserText(true);
            ShowScreenKeys(false,false,false);
        }

        /// <summary>
        /// Does nothing by default. A derived screen overrides it to react when the form raises
        /// CurrentMethod_Changed.
        /// </summary>
        public virtual void CurrentMethodChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Does nothing by default. A derived screen overrides it to react to
        /// CurrentApplication_Changed.
        /// </summary>
        public virtual void CurrentApplicationChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Does nothing by default. A derived screen overrides it to react to
        /// CurrentStream_Changed.
        /// </summary>
        public virtual void CurrentStreamChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Pointer to the Local HMI Form
        /// </summary>
        public LocalHMIForm HMIForm
        {
            get { return _frmHMI; }
            // Replacing the form here does not move the event subscriptions. They stay on the form
            // passed to the constructor, while Release unsubscribes from whichever form _frmHMI
            // holds at that time.
            set { _frmHMI = value; }
        }


        /// <summary>
        /// Standard method to update the current function key texts. 
        /// </summary>
        protected virtual void UpdateFunctionKeys()
        {
            // Enables all eight keys and then hides all eight. A screen calling this base version
            // gets keys that work once shown but are invisible until it shows the ones it has
            // labelled.
            EnableFunctionKeys(true, true, true, true, true, true, true, true);
            ShowFunctionKeys(false, false, false, false, false, false, false, false);
        }


        /// <summary>
        /// Show the Up Down function keys common to the access tables.
        /// </summary>
        protected virtual void ShowUpDownFunctionKeys()
        {
            // Labels come from the shared FunctionKeyText table rather than the screen's own
            // texts, so the result does not depend on _screenID.
            SetFunctionKeyText(Keys.F1, FunctionKeyText.UP);           // Up
            SetFunctionKeyText(Keys.F2, FunctionKeyText.DOWN);   // Down

            ShowFunctionKey1(true);     // show Up
            ShowFunctionKey2(true);     // show Down
        }

        /// <summary>
        /// Sets the button image based on the keys value.
        /// </summary>
        /// <param name="keys"></param>
        private void SetFunctionKeyImage(Keys keys)
        {
        }


        /// <summary>
        /// Empty base virtual help method
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual string  GetHelp(string name)
        {
            // An empty string means the screen offers no help. A screen overrides this to return
            // help for a given name.
            return "";
        }

        /// <summary>
        /// Empty hook that a derived screen may override to re-lay out its content.
        /// </summary>
        public virtual void onresize()
        {
        }


        #region Top Text Show/Hide

        /// <summary>
        /// Show or hide the various text fields
        /// </summary>
        /// <param name="showText1"></param>
        /// <param name="showText2"></param>
        protected void ShowTopTexts(bool showText1, bool showText2)
        {
          // Sets visibility only. Text and position are handled by the SetTopText methods and
          // ScreenTop.
          HMIForm._lbl1.Visible = showText1;
          HMIForm._lbl2.Visible = showText2;
        }

        protected void ShowTexts(bool showText1, bool showText2, bool showText6)
        {
          // Only the first two flags reach the labels, and the third changes no control. As a
          // result, ShowAllTexts(show) ends up setting just _lbl1 and _lbl2.
          ShowTopTexts(showText1, showText2);
        }

        protected void ShowAllTexts(bool show)
        {
            ShowTexts(show, show, show);
        }

        protected void ShowAllTopTexts(bool show)
        {
            // Shows or hides both top labels together. ScreenTop reads their visibility, so this
            // moves the top of the content area.
            ShowTopTexts(show, show);
        }

        protected void ShowTopText1(bool show)
        {
            HMIForm._lbl1.Visible = show;
        }

        protected void ShowTopText2(bool show)
        {
            HMIForm._lbl2.Visible = show;
        }

        protected void ShowUserText(bool show)
        {
            // Toggles the user label on its own. The constructor leaves it shown.
            HMIForm._lbluser.Visible = show;
        }
        #endregion

        #region Texts
        protected void SetTopText1(int textID)
        {
            // Looks up the text using the screen's own _screenID. A derived screen must assign
            // _screenID before calling this, or the lookup runs against ScreenID.Uninitialized.
            HMIForm._lbl1.Text = HMIForm.HMIText.GetScreenText(_screenID, textID);
        }

        protected void SetTopText1(ScreenID screen, int textID)
        {
            // Takes an explicit screen so a caller can use text from another screen's table, for
            // example ScreenID.Common, without changing _screenID.
            HMIForm._lbl1.Text = HMIForm.HMIText.GetScreenText(screen, textID);
        }

        protected void SetTopText2(int textID)
        {
            HMIForm._lbl2.Text = HMIForm.HMIText.GetScreenText(_screenID, textID);
        }

        protected void SetTopText2(ScreenID screen, int textID)
        {
            HMIForm._lbl2.Text = HMIForm.HMIText.GetScreenText(screen, textID);
        }
        
        protected void SetTopText1Combined(int textID, string moretext)
        {
            // Appends one space and then moretext. For example, looked-up text "Stream" with
            // moretext "2" gives "Stream 2". An empty moretext leaves a trailing space.
            HMIForm._lbl1.Text = HMIForm.HMIText.GetScreenText(_screenID, textID) + " " + moretext;
        }

        protected void SetTopText2Combined(int textID, string moretext)
        {
            // Same as SetTopText1Combined but writes to the second label, again resolving textID
            // against _screenID.
            HMIForm._lbl2.Text = HMIForm.HMIText.GetScreenText(_screenID, textID) + " " + moretext;
        }

        #endregion


        #region Function Key Support
        
        /// <summary>
        /// Enable the function keys
        /// </summary>
        /// <param name="F1"></param>
        /// <param name="F2"></param>
        /// <param name="F3"></param>
        /// <param name="F4"></param>
        /// <param name="F5"></param>
        /// <param name="F6"></param>
        /// <param name="F7"></param>
        /// <param name="F8"></param>
        protected void EnableFunctionKeys(bool f1, bool f2, bool f3, bool f4, bool f5, bool f6, bool f7, bool f8)
        {
            // Sets Enabled only. A disabled key can still be visible, and visibility is set
            // separately through ShowFunctionKeys or ShowFunctionKeyN.
            HMIForm._btnF1.Enabled = f1;
            HMIForm._btnF2.Enabled = f2;
            HMIForm._btnF3.Enabled = f3;
            HMIForm._btnF4.Enabled = f4;
            HMIForm._btnF5.Enabled = f5;
            HMIForm._btnF6.Enabled = f6;
            HMIForm._btnF7.Enabled = f7;
            HMIForm._btnF8.Enabled = f8;
        }

        /// <summary>
        /// Show a set of function keys
        /// </summary>
        /// <param name="F1"></param>
        /// <param name="F2"></param>
        /// <param name="F3"></param>
        /// <param name="F4"></param>
        /// <param name="F5"></param>
        /// <param name="F6"></param>
        /// <param name="F7"></param>
        /// <param name="F8"></param>
        protected void ShowFunctionKeys(bool f1, bool f2, bool f3, bool f4, bool f5, bool f6, bool f7, bool f8)
        {
            // Sets Visible for all eight buttons in one call. Enabled state is left unchanged.
            HMIForm._btnF1.Visible = f1;
            HMIForm._btnF2.Visible = f2;
            HMIForm._btnF3.Visible = f3;
            HMIForm._btnF4.Visible = f4;
            HMIForm._btnF5.Visible = f5;
            HMIForm._btnF6.Visible = f6;
            HMIForm._btnF7.Visible = f7;
            HMIForm._btnF8.Visible = f8;
        }

        /// <summary>
        /// Show the screen keys
        /// </summary>
        /// <param name="f1"></param>
        /// <param name="f2"></param>
        /// <param name="f3"></param>
        protected void ShowScreenKeys(bool f1, bool f2, bool f3)
        {
            // Shows or hides the three screen buttons whose images and texts Release restores.
            HMIForm._screenbtn1.Visible = f1;
            HMIForm._screenbtn2.Visible = f2;
            HMIForm._screenbtn3.Visible = f3;
        }

        /// <summary>
        /// Show the Method keys
        /// </summary>
        /// <param name="f1"></param>
        /// <param name="f2"></param>
        /// <param name="f3"></param>
        protected void ShowMethodKeys(bool f1, bool f2, bool f3, bool f4, bool f5, bool f6, bool f7)
        {
            HMIForm._methodbtn1.Visible = f1;
            HMIForm._methodbtn2.Visible = f2;
            HMIForm._methodbtn3.Visible = f3;
            HMIForm._methodbtn4.Visible = f4;
            HMIForm._methodbtn5.Visible = f5;
            HMIForm._methodbtn6.Visible = f6;
            HMIForm._methodbtn7.Visible = f7;

            // Turns the panel on when any flag is true, but never turns it off when all flags are
            // false. Hiding it relies on the constructor. Since ScreenLeft reads this panel's
            // visibility, showing method keys shifts the content area right.
            if (f1 || f2 || f3 || f4 || f5 || f6 || f7) // Turn on the panel if any of them are on. 
            {
                HMIForm._pnlMethodKey.Visible = true;
            }
        }

        // Individual key control


        protected void ShowFunctionKey1(bool show)
        {
            // The single-key setters below change one button's Visible or Enabled flag and leave
            // the other seven as they are.
            HMIForm._btnF1.Visible = show;
        }

        protected void ShowFunctionKey2(bool show)
        {
            HMIForm._btnF2.Visible = show;
        }

        protected void ShowFunctionKey3(bool show)
        {
            HMIForm._btnF3.Visible = show;
        }

        protected void ShowFunctionKey4(bool show)
        {
            HMIForm._btnF4.Visible = show;
        }

        protected void ShowFunctionKey5(bool show)
        {
            HMIForm._btnF5.Visible = show;
        }

        protected void ShowFunctionKey6(bool show)
        {
            HMIForm._btnF6.Visible = show;
        }

        protected void ShowFunctionKey7(bool show)
        {
            HMIForm._btnF7.Visible = show;
        }

        protected void ShowFunctionKey8(bool show)
        {
            HMIForm._btnF8.Visible = show;
        }


        protected void EnableAllFunctionKeys(bool enable)
        {
            // Sets one Enabled value on every key, for example false while a screen is busy and
            // true afterwards. Visibility is not touched.
            HMIForm._btnF1.Enabled = enable;
            HMIForm._btnF2.Enabled = enable;
            HMIForm._btnF3.Enabled = enable;
            HMIForm._btnF4.Enabled = enable;
            HMIForm._btnF5.Enabled = enable;
            HMIForm._btnF6.Enabled = enable;
            HMIForm._btnF7.Enabled = enable;
            HMIForm._btnF8.Enabled = enable;
        }

        protected void EnableFunctionKey1(bool enable)
        {
            HMIForm._btnF1.Enabled = enable;
        }

        protected void EnableFunctionKey2(bool enable)
        {
            HMIForm._btnF2.Enabled = enable;
        }

        protected void EnableFunctionKey3(bool enable)
        {
            HMIForm._btnF3.Enabled = enable;
        }

        protected void EnableFunctionKey4(bool enable)
        {
            HMIForm._btnF4.Enabled = enable;
        }

        protected void EnableFunctionKey5(bool enable)
        {
            HMIForm._btnF5.Enabled = enable;
        }

        protected void EnableFunctionKey6(bool enable)
        {
            HMIForm._btnF6.Enabled = enable;
        }

        protected void EnableFunctionKey7(bool enable)
        {
            HMIForm._btnF7.Enabled = enable;
        }

        protected void EnableFunctionKey8(bool enable)
        {
            HMIForm._btnF8.Enabled = enable;
        }


        protected void SetFunctionKeyText(Keys keyID, int textID)
        {
            string stext="";
            // The lookup uses _screenID, so the same textID can give different labels on different
            // screens. A key outside F1–F8 matches no case, so the text is fetched but no button
            // changes.
            stext = HMIForm.HMIText.GetScreenText(_screenID, textID);
            switch (keyID)
            {
                case Keys.F1:
                    HMIForm._btnF1.Text = stext;
                    break;
                case Keys.F2:
                    HMIForm._btnF2.Text = stext;
                    break;
                case Keys.F3:
                    HMIForm._btnF3.Text = stext;
                    break;
                case Keys.F4:
                    HMIForm._btnF4.Text = stext;
                    break;
                case Keys.F5:
                    HMIForm._btnF5.Text = stext;
                    break;
                case Keys.F6:
                    HMIForm._btnF6.Text = stext;
                    break;
                case Keys.F7:
                    HMIForm._btnF7.Text = stext;
                    break;
                case Keys.F8:
                    HMIForm._btnF8.Text = stext;
                    break;
            }
        }

        protected string GetFunctionKeyText(Keys keyID)
        {
            string stext="";

                switch (keyID)
                {
                    case Keys.F1:
                        // Reads the button's current label back. Any key outside F1–F8 returns an
                        // empty string, so an empty result can mean either an unlabelled key or an
                        // unsupported one.
                        stext=HMIForm._btnF1.Text;
                        break;
                    case Keys.F2:
                        stext=HMIForm._btnF2.Text;
                        break;
                    case Keys.F3:
                        stext = HMIForm._btnF3.Text;
                        break;
                    case Keys.F4:
                        stext = HMIForm._btnF4.Text;
                        break;
                    case Keys.F5:
                        stext = HMIForm._btnF5.Text;
                        break; ;
                    case Keys.F6:
                        stext = HMIForm._btnF6.Text;
                        break;
                    case Keys.F7:
                        stext = HMIForm._btnF7.Text;
                        break;
                    case Keys.F8:
                        stext = HMIForm._btnF8.Text;
                        break;
            }
            return stext;
        }



        protected void SetFunctionKeyText(Keys keyID, ScreenID screen, int textID)
        {
            string stext = "";
            // Same mapping as the two-argument overload, but the text comes from the given
            // screen's table instead of _screenID.
            stext = HMIForm.HMIText.GetScreenText(screen, textID);
            switch (keyID)
            {
                case Keys.F1:
                    HMIForm._btnF1.Text = stext;
                    break;
                case Keys.F2:
                    HMIForm._btnF2.Text = stext;
                    break;
                case Keys.F3:
                    HMIForm._btnF3.Text = stext;
                    break;
                case Keys.F4:
                    HMIForm._btnF4.Text = stext;
                    break;
                case Keys.F5:
                    HMIForm._btnF5.Text = stext;
                    break;
                case Keys.F6:
                    HMIForm._btnF6.Text = stext;
                    break;
                case Keys.F7:
                    HMIForm._btnF7.Text = stext;
                    break;
                case Keys.F8:
                    HMIForm._btnF8.Text = stext;
                    break;
            }
        }

        protected void SetFunctionKeyText(Keys keyID, FunctionKeyText textID)
        {
            // Resolves the enum through GetText rather than GetScreenText, so these shared labels,
            // such as UP and DOWN, are the same on every screen.
            string stext = _frmHMI.HMIText.GetText(textID);

            switch (keyID)
            {
                case Keys.F1:
                    HMIForm._btnF1.Text = stext;
                    break;
                case Keys.F2:
                    HMIForm._btnF2.Text = stext;
                    break;
                case Keys.F3:
                    HMIForm._btnF3.Text = stext;
                    break;
                case Keys.F4:
                    HMIForm._btnF4.Text = stext;
                    break;
                case Keys.F5:
                    HMIForm._btnF5.Text = stext;
                    break;
                case Keys.F6:
                    HMIForm._btnF6.Text = stext;
                    break;
                case Keys.F7:
                    HMIForm._btnF7.Text = stext;
                    break;
                case Keys.F8:
                    HMIForm._btnF8.Text = stext;
                    break;
            }
        }

        protected void TagFunctionKey(Keys keyID, string tag)
        {
            switch (keyID)
            {
                case Keys.F1:
                    // A key outside F1–F8 is ignored. A later GetFunctionKeyTag call for the same
                    // key returns this string.
                    HMIForm._btnF1.Tag = tag;
                    break;
                case Keys.F2:
                    HMIForm._btnF2.Tag = tag;
                    break;
                case Keys.F3:
                    HMIForm._btnF3.Tag = tag;
                    break;
                case Keys.F4:
                    HMIForm._btnF4.Tag = tag;
                    break;
                case Keys.F5:
                    HMIForm._btnF5.Tag = tag;
                    break;
                case Keys.F6:
                    HMIForm._btnF6.Tag = tag;
                    break;
                case Keys.F7:
                    HMIForm._btnF7.Tag = tag;
                    break;
                case Keys.F8:
                    HMIForm._btnF8.Tag = tag;
                    break;
            }
        }

        protected string GetFunctionKeyTag(Keys keyID)
        {
            string functionKeyTag = "";
            switch (keyID)
            {
                case Keys.F1:
                    // A null tag yields an empty string rather than an exception. Null tag,
                    // cleared tag and a key outside F1–F8 all return "" and cannot be told apart.
                    if (HMIForm._btnF1.Tag != null)
                    {
                        functionKeyTag = HMIForm._btnF1.Tag.ToString();
                    }
                    break;
                case Keys.F2:
                    if (HMIForm._btnF2.Tag != null)
                    {
                        functionKeyTag = HMIForm._btnF2.Tag.ToString();
                    }
                    break;
                case Keys.F3:
                    if (HMIForm._btnF3.Tag != null)
                    {
                        functionKeyTag = HMIForm._btnF3.Tag.ToString();
                    }
                    break;
                case Keys.F4:
                    if (HMIForm._btnF4.Tag != null)
                    {
                        functionKeyTag = HMIForm._btnF4.Tag.ToString();
                    }
                    break;
                case Keys.F5:
                    if (HMIForm._btnF5.Tag != null)
                    {
                        functionKeyTag = HMIForm._btnF5.Tag.ToString();
                    }
                    break;
                case Keys.F6:
                    if (HMIForm._btnF6.Tag != null)
                    {
                        functionKeyTag = HMIForm._btnF6.Tag.ToString();
                    }
                    break;
                case Keys.F7:
                    if (HMIForm._btnF7.Tag != null)
                    {
                        functionKeyTag = HMIForm._btnF7.Tag.ToString();
                    }
                    break;
                case Keys.F8:
                    if (HMIForm._btnF8.Tag != null)
                    {
                        functionKeyTag = HMIForm._btnF8.Tag.ToString();
                    }
                    break;
                default:
                    functionKeyTag = "";
                    break;
            }
            return functionKeyTag;
        }
        
        protected void ClearFunctionKeyTag(Keys keyID)
        {
            switch (keyID)
            {
                case Keys.F1:
                    // Clears by storing an empty string rather than null. GetFunctionKeyTag
                    // returns "" for either.
                    HMIForm._btnF1.Tag = "";
                    break;
                case Keys.F2:
                    HMIForm._btnF2.Tag = "";
                    break;
                case Keys.F3:
                    HMIForm._btnF3.Tag = "";
                    break;
                case Keys.F4:
                    HMIForm._btnF4.Tag = "";
                    break;
                case Keys.F5:
                    HMIForm._btnF5.Tag = "";
                    break;
                case Keys.F6:
                    HMIForm._btnF6.Tag = "";
                    break;
                case Keys.F7:
                    HMIForm._btnF7.Tag = "";
                    break;
                case Keys.F8:
                    HMIForm._btnF8.Tag = "";
                    break;
            }
        }

        protected void ClearAllFunctionKeyTags()
        {
            // Resets every key's tag at once, for example before a screen assigns new tags to the
            // keys it shows.
            HMIForm._btnF1.Tag = "";
            HMIForm._btnF2.Tag = "";
            HMIForm._btnF3.Tag = "";
            HMIForm._btnF4.Tag = "";
            HMIForm._btnF5.Tag = "";
            HMIForm._btnF6.Tag = "";
            HMIForm._btnF7.Tag = "";
            HMIForm._btnF8.Tag = "";
        }
        #endregion


        #region Screen Boundaries Support
        /// <summary>
        /// Returns the point at which the screen should display its top line
        /// This is derived from the current status of the TopText lines at 
        /// the top of the display
        /// </summary>
        /// <returns></returns>
        protected int ScreenTop()
        {
            // Starts below _lbl1 even when it is hidden, so with neither label visible the top is
            // still _lbl1.Bottom + 1. For example, if _lbl1.Bottom is 20 and _lbl2.Bottom is 40
            // with _lbl2 visible, top becomes 41.
            int top = HMIForm._lbl1.Bottom + 1;

                if (HMIForm._lbl2.Visible)     // the bottom of the visible top text or this is the start
                {
                    top = HMIForm._lbl2.Bottom + 1;
                }
                else if (HMIForm._lbl1.Visible)
                {
                    top = HMIForm._lbl1.Bottom + 1;
                }
            // This is a special check for the DDA option where the horizontal listboxes may overlap the top 
            if (HMIForm.TopHorizontalListBox.Visible && top < HMIForm.TopHorizontalListBox.Bottom)
            {
                    // Only moves down when the visible list box reaches below the current top. For
                    // example, top 41 and list box Bottom 60 gives 61, while a list box Bottom of
                    // 30 leaves 41.
                    top = HMIForm.TopHorizontalListBox.Bottom + 1;
            }
            return top;

        }

        /// <summary>
        /// Returns the left side of the client area, HMI Menu or Method key place holder objects visible
        /// </summary>
        /// <returns></returns>
        protected int ScreenLeft()
        {
            // The left edge is 0 unless the method-key panel is visible, in which case it is the
            // panel's width. For example, a panel 120 wide puts content at 120.
            int left = 0;

            if (HMIForm._pnlMethodKey.Visible)
            {
                left += _frmHMI._pnlMethodKey.Width;
            }
            return left;
        }

        protected int ScreenBottom()
        {
            // Starts from the content panel's height and is pulled up only by a visible bottom
            // list box that lies above it. For example, height 400 and list box Top 350 gives 349.
            int bottom = HMIForm._pnlContent.Height;
            if (HMIForm.BottomHorizontalListBox.Visible && bottom > HMIForm.BottomHorizontalListBox.Top)
            {
                bottom = HMIForm.BottomHorizontalListBox.Top - 1;
            }
            return bottom;
        }

        #endregion

       protected virtual void Release()
        {
            // Uses the same three handler references the constructor added, so each subscription
            // is removed. This only works if _frmHMI is still the form those handlers were added
            // to.
            _frmHMI.CurrentMethod_Changed -= CurrentMethodChanged;
            _frmHMI.CurrentApplication_Changed -= CurrentApplicationChanged;
            _frmHMI.CurrentStream_Changed -= CurrentStreamChanged;

            // Puts the shared grid back into table view so the next screen does not inherit
            // another view mode.
            HMIForm.TableDataGrid.ViewMode = HMIDataGrid.DataViewMode.Table;

            // Restores the three screen buttons' images and labels. Screens may change them, and
            // these buttons are shared across screens.
            HMIForm._screenbtn1.NormalImage = HMIForm._MonitorIcon;
            HMIForm._screenbtn2.NormalImage = HMIForm._MaintenanceIcon;
            HMIForm._screenbtn3.NormalImage = HMIForm._ConfigureIcon;
            // Texts come from ScreenID.Common rather than _screenID, so the restored labels are
            // the same whichever screen is releasing.
            HMIForm._screenbtn1.Text = HMIForm.HMIText.GetScreenText(ScreenID.Common, 410); 
            HMIForm._screenbtn2.Text = HMIForm.HMIText.GetScreenText(ScreenID.Common, 411); 
            HMIForm._screenbtn3.Text = HMIForm.HMIText.GetScreenText(ScreenID.Common, 412); 

        }

        #region IDisposable Members

        public void Dispose()
        {
          // The public entry point always passes true, so SuppressFinalize runs on this path.
          Dispose(true);
        }

        // The bulk of the clean-up code is implemented in Dispose(bool)
        protected virtual void Dispose(bool disposing)
        {
          // This guard skips Release on a repeat call, so handlers are not unsubscribed twice and
          // the buttons are not reset again.
          if (!_isDisposed)
          {
            try
            {
              if (disposing)
              {
                // Runs only when called through Dispose(), before Release.
                System.GC.SuppressFinalize(this);
              }
              Release();
            }
            catch (Exception)
            {
              // If Release throws, the screen stays marked not disposed and the exception
              // propagates. A later Dispose call therefore runs Release again, and the assignment
              // below is not reached on this path.
              _isDisposed = false;
              throw;
            }
          }
          // Reached after a successful Release or when the screen was already disposed. Either
          // way, later calls skip the block above.
          _isDisposed = true;
        }
        #endregion

    }
}
