/*
 * Base for chromatogram screens. The constructor labels the three screen buttons, picks icon sizes
 * for the panel, and captures the form's current application and stream ids. It then loads that
 * stream's display name and cycle time and clears and shows the chart. Subclasses inherit F9 to
 * F11 zoom handling and the colour index mapping. Release removes the navigation help control if
 * one was created.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Drawing;

using Siemens.MelveTra.GC.ChartControl;

namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>
    /// Summary description for ChromScreenBase.
    /// </summary>
    public abstract class ChromScreenBase : ScreenBase
    {
        protected DataSeries _ds;
        protected LocalHMIForm local;

        protected int _cursorSpeed;
        protected bool _showHelp;
        protected ChromNavigationHelp _navigationHelp;

        /// <summary>
        /// Captured once in the constructor. After they change, UpdateStreamInfo must run again for
        /// _drStream, _streamName and _cycleRunTime to follow.
        /// </summary>
        protected int _applicationID;
        protected int _streamID;
        protected DataRow _drStream;
        /// <summary>
        /// Starts as construction time and is replaced only when the stream row has
        /// current_cyctime.
        /// </summary>
        protected DateTime _cycleRunTime = DateTime.Now;
        protected string _streamName = string.Empty;

        public ChromScreenBase(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _screenID = ScreenID.ChromatogramScreen;

            ShowScreenKeys(true, true, true);
            this.onresize();
            local = frmHMI;

            frmHMI._screenbtn1.Text = frmHMI.HMIText.GetScreenText(ScreenID.Common, 413);
            frmHMI._screenbtn2.Text = frmHMI.HMIText.GetScreenText(ScreenID.Common, 414);
            frmHMI._screenbtn3.Text = frmHMI.HMIText.GetScreenText(ScreenID.Common, 415);

            if (HMIForm.CurrentApplicationID == 0)
                HMIForm.CurrentApplicationID = HMIForm.CurrentApplicationID;
            _applicationID = HMIForm.CurrentApplicationID;

            if (HMIForm.CurrentStreamID == 0)
                HMIForm.CurrentStreamID = HMIForm.CurrentStreamID;
            _streamID = HMIForm.CurrentStreamID;

            UpdateStreamInfo();

            // Clears series left on the shared chart by a previous screen.
            HMIForm.Chart.DataCollection.Clear();
            HMIForm.Chart.DataCursorType = DataCursorType.Both;
            HMIForm.Chart.Visible = true;
            HMIForm.Chart.DataCursorType = DataCursorType.Y;
        }

        #region Update Calls Methods
        /// <summary>
        /// Refreshes the keys, then recenters the chart cursors.
        /// </summary>
        public override void Update()
        {
            UpdateFunctionKeys();

            HMIForm.Chart.CenterXYCursors();
        }

        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();
            SetFunctionKeyText(Keys.F3, _screenID, 14);
            // F3 gets its text, then all eight function keys are hidden.
            ShowFunctionKeys(false, false, false, false, false, false, false, false);
        }
        #endregion

        #region Release Method
        /// <summary>
        /// Releases the objects held by this instance
        /// </summary>
        protected override void Release()
        {
            if (_navigationHelp != null)
            {
                // Removed from the form before disposal so the form holds no disposed control.
                // Setting the field to null makes a second Release skip this block.
                HMIForm.Controls.Remove(_navigationHelp);
                _navigationHelp.Dispose();
                _navigationHelp = null;
            }
            base.Release();

        }
        #endregion

        #region Message Pump Methods
        /// <summary>
        /// OnKeyDown
        /// </summary>
        /// <param name="key"></param>
        public override bool ProcessKey(Keys key)
        {
            bool keyHandled = false;

            // Each key press refreshes the visible user expiry label while the user timer runs.
            if (HMIForm._userTimer.Enabled) HMIForm._lblusertimeout.Text = HMIForm.CurrentUserExpiry.ToString();

            // Only F9 to F11 are handled. Other keys return false and, unlike
            // ApplicationTableScreen, are not passed to base.ProcessKey.
            switch (key)
            {
                case Keys.F9:
                    HMIForm.Chart.ZoomAroundCursor();
                    keyHandled = true;
                    break;
                case Keys.F10:
                    HMIForm.Chart.ZoomBack();
                    keyHandled = true;
                    break;
                case Keys.F11:
                    HMIForm.Chart.ZoomToFull();
                    keyHandled = true;
                    break;
                default:
                    break;
            }

            return keyHandled;
        }
        #endregion

        #region other methods
        /// <summary>
        /// Converts the system-based color value into a generic System.Drawing.Color value
        /// </summary>
        /// <param name="_color">0 = DarkGreen, 1 = Blue, 2 = Purple, 3 = OrangeRed, 4 = Teal, 5 = Sienna, otherwise Black</param>
        /// <returns>Generic System.Drawing.Color that gets its value based on the input index</returns>
        public System.Drawing.Color GetColor(int _color)
        {
            //converting old base system's color values

            if (_color == 0)
                return Color.DarkGreen;
            if (_color == 1)
                return Color.Blue;
            if (_color == 2)
                return Color.Purple;
            if (_color == 3)
                return Color.OrangeRed;
            if (_color == 4)
                return Color.Teal;
            if (_color == 5)
                return Color.Sienna;
            return Color.Black;
        }
        #endregion

        #region Help File Methods
        public override string GetHelp(string _name)
        {
            string hpText = string.Empty;
            hpText = _frmHMI.HMIHelpText.GetScreenHelp(_screenID, _name);

            return hpText;
        }
        #endregion

        /// <summary>
        /// Panels under 500 pixels tall get the small icon set; taller ones get the full-size
        /// icons.
        /// </summary>
        public override void onresize()
        {
            if (HMIForm._pnlLocalHMI.Height < 500)
            {
                HMIForm._screenbtn1.NormalImage = HMIForm._ZoomInIcon_sm;
                HMIForm._screenbtn2.NormalImage = HMIForm._ZoomOutIcon_sm;
                HMIForm._screenbtn3.NormalImage = HMIForm._FullScreenIcon_sm;
            }
            else
            {
                HMIForm._screenbtn1.NormalImage = HMIForm._ZoomInIcon;
                HMIForm._screenbtn2.NormalImage = HMIForm._ZoomOutIcon;
                HMIForm._screenbtn3.NormalImage = HMIForm._FullScreenIcon;
            }
        }

        /// <summary>
        /// Rows.Find matches the stream table's primary key, so that key must be application id
        /// then stream id. A found row sets the name to "id:name", such as "2:name".
        /// current_cyctime is parsed from its string form with the current culture. When no row is
        /// found, the previous name and time stay.
        /// </summary>
        protected void UpdateStreamInfo()
        {
            _drStream = HMIForm.HMITables.stream.Rows.Find(new object[] { _applicationID, _streamID });
            if (_drStream != null)
            {
                _streamName = _drStream["stream_id"] + ":" + _drStream["stream_name"].ToString();
                if (!_drStream.IsNull("current_cyctime"))
                    _cycleRunTime = DateTime.Parse(_drStream["current_cyctime"].ToString());
            }
        }

    }
}
