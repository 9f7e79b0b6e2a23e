/*
 * Hosts a live chromatogram view for the current application and screen context in the content
 * panel, in place of the standard chart. It applies the saved axis and display-time settings and
 * starts the view. Keys pause, resume or zoom the view. F5 opens a property grid for the four
 * display settings. While that grid exists it gets all keys, and function keys and help names
 * switch to its edit mode. When the grid stops taking keys, accepted values are applied to the
 * view, saved to HMISettings, and the grid is disposed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


using Siemens.MelveTra.GC.RealtimeChromControl;


namespace Siemens.Analyzer.GC.HMI
{
    public class RealtimeChromScreen : ChromScreenBase
    {

        RealtimeChromView _chromview;

        /// <summary>
        /// Non-null only while the settings editor is open; ProcessKey, UpdateFunctionKeys and
        /// GetHelp all test it to switch into edit mode.
        /// </summary>
        PropertyGrid _propertyGrid;

        bool firsttime;


        public RealtimeChromScreen(LocalHMIForm frmHMI) : base(frmHMI)
		{
            local = frmHMI;
            _screenID = ScreenID.RealtimeChromatogramScreen;
            int screenContext = HMIForm.ScreenContextId;
            int selected_appid = HMIForm.CurrentApplicationID;
            string ChannelID = HMIForm.ScreenContext;

            // The view gets the database connection, the current application ID, the numeric
            // screen context and the context string used as the channel ID.
            _chromview = new RealtimeChromView(LocalHMIForm._dbConnection, selected_appid, screenContext, ChannelID);

            // The navigation key panel is taken out and added back after the chart view, so the
            // view is placed before it in the content panel's control order.
            local._pnlContent.Controls.Remove(local._pnlNavigationKey);
            local._pnlContent.Controls.Add(_chromview);
            local._pnlContent.Controls.Add(local._pnlNavigationKey);

            local.Chart.Visible = false;
            _chromview.Dock = DockStyle.Fill;

            //Update all static information.
            UpdateFunctionKeys();
            _chromview.CustomToolBar.Visible = false;

            //set displayed time chart properties
            _chromview.BackColor = local.lcdColor;

            _chromview.Setting.AutoScaleYAxis = HMISettings.RealtimeChromAutoYAxisScale;
            _chromview.Setting.YAxisMin = HMISettings.RealtimeChromYAxisMinV;
            _chromview.Setting.YAxisMax = HMISettings.RealtimeChromYAxisMaxV;

            if (HMISettings.RealtimeChromDisplayTimeS == 0)
            {
                // first time run, default value to 60 sec
                HMISettings.RealtimeChromDisplayTimeS = 60;
            }
            _chromview.Setting.MaxDisplayTimeS = HMISettings.RealtimeChromDisplayTimeS;

            // Can not use Name property as it is invisible screen for HMI, it will default to namespace+classname
            _chromview.Name = HMIForm.ScreenContext;

            // Start this screen
            StartChrom();
        }
        
        public override string GetHelp(string _name)
        {
            string _helpText = string.Empty;
            //edit mode for property grid
            if (_propertyGrid != null)
            {
                // While the settings editor is open, help names get "prop" appended, e.g. "_btnF3"
                // becomes "_btnF3prop".
                _name += "prop";
            }

            _helpText = _frmHMI.HMIHelpText.GetScreenHelp(_screenID, _name);

            return _helpText;
        }

        /// <summary>
        /// Intentionally empty override, so the base class's Update logic is not run for this
        /// screen.
        /// </summary>
        public override void Update()
        {
        }

        protected override void UpdateFunctionKeys()
        {
            // Screen buttons and their texts are refreshed on every call; function keys are set
            // only when the settings editor is closed, leaving keys F3, F4 and F5 visible.
            ShowAllTopTexts(false);
            ShowScreenKeys(true, true, true);
            onresize();
            local._screenbtn1.Text = local.HMIText.GetScreenText(ScreenID.Common, 413);
            local._screenbtn2.Text = local.HMIText.GetScreenText(ScreenID.Common, 414);
            local._screenbtn3.Text = local.HMIText.GetScreenText(ScreenID.Common, 415);

            if (_propertyGrid == null)
            {
                base.UpdateFunctionKeys();
                SetFunctionKeyText(Keys.F3, ScreenID.Common, 1022);
                SetFunctionKeyText(Keys.F4, _screenID, 19);
                SetFunctionKeyText(Keys.F5, _screenID, 18);

                ShowFunctionKeys(false, false, true, true, true, false, false, false);
            }
        }

        public override void onresize()
        {
            if (HMIForm._pnlLocalHMI.Height < 500)
            {
                // Panels under 500 pixels high get the small zoom icons; the buttons map to F9,
                // F10 and F11 in ProcessKey.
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

        protected override void Release()
        {
            // The live view is stopped before it is removed from the panel, and any open settings
            // editor is disposed, before base cleanup.
            _chromview.Stop();
            local._pnlContent.Controls.Remove(_chromview);
            if (_propertyGrid != null)
            {
                _propertyGrid.Dispose();
            }
            base.Release();
        }


        public override bool ProcessKey(Keys key)
        {
            bool processed = false;

            // if not in edit mode (property grid not displayed), handle the screen keys

            if (_propertyGrid == null)
            {
                switch (key)
                {
                    case Keys.F3:
                        // Pause Chromatogram
                        _chromview.Pause();
                        processed = true;
                        break;
                    case Keys.F4:
                        // Resume chromatogram operation
                        _chromview.Resume();
                        processed = true;
                        break;
                    case Keys.F5: //Set up
                        // The four values must stay in this order, because the apply step below
                        // reads them back by index as bool, float, float and int.
                        List<NamedValue> _values = new List<NamedValue>(3);

                        _values.Add(new NamedValue("Auto Y", HMISettings.RealtimeChromAutoYAxisScale));
                        _values.Add(new NamedValue("Min Y (v)", HMISettings.RealtimeChromYAxisMinV));
                        _values.Add(new NamedValue("Max Y (v)", HMISettings.RealtimeChromYAxisMaxV));
                        _values.Add(new NamedValue("Display Time (sec)", HMISettings.RealtimeChromDisplayTimeS));
                        _propertyGrid = new PropertyGrid(_values, "Realtime Chromatogram Parameters", _frmHMI);
                        break;
                    case Keys.F9:
                        // Zooming in pauses the live view first; zooming out and full view do not
                        // pause.
                        _chromview.Pause();
                        _chromview.ZoomChart.ZoomIn();
                        processed = true;
                        break;
                    case Keys.F10:
                        _chromview.ZoomChart.ZoomOut();
                        processed = true;
                        break;
                    case Keys.F11:
                        _chromview.ZoomChart.ZoomToFull();
                        processed = true;
                        break;
                }
                return processed;
            }

            if (!processed)
            {
                // The property grid gets every key while open; a false return is taken to mean the
                // grid has closed.
                processed = _propertyGrid.ProcessKey(key);
            }

            if (!processed)//property is done - if okay button is pressed, then update the property setting
            {
                if (_propertyGrid.DialogResult == DialogResult.OK)
                {
                    List<NamedValue> _properties = _propertyGrid.Properties;
                    RealtimeChromSetting _setting = new RealtimeChromSetting();
                    _setting.AutoScaleYAxis = (bool)_properties[0].Value;
                    // These casts assume the grid returns values of the same types that were put
                    // in; a different type raises InvalidCastException.
                    _setting.YAxisMin = (float)_properties[1].Value;
                    _setting.YAxisMax = (float)_properties[2].Value;
                    _setting.MaxDisplayTimeS = (int)_properties[3].Value;
                    _chromview.Setting = _setting;

                    // A display time under 10 seconds is raised to 10 before it is saved, so the
                    // stored setting is never below 10.
                    if (_setting.MaxDisplayTimeS < 10)
                    {
                        _setting.MaxDisplayTimeS = 10;
                    }

                    HMISettings.RealtimeChromDisplayTimeS = _setting.MaxDisplayTimeS;
                    HMISettings.RealtimeChromAutoYAxisScale = _setting.AutoScaleYAxis;
                    HMISettings.RealtimeChromYAxisMinV = _setting.YAxisMin;
                    HMISettings.RealtimeChromYAxisMaxV = _setting.YAxisMax;

                    HMISettings.Update();
                }
                // Whether the result was OK or not, the grid is disposed and cleared and the
                // normal function keys are restored, so the next key goes back to the normal-mode
                // switch.
                _propertyGrid.Dispose();
                _propertyGrid = null;
                UpdateFunctionKeys();
                processed = true;
            }
            return processed;

        }
        private void StartChrom( )
        {
            _chromview.Start();
        }
    }
}
