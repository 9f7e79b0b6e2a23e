/*
 * A dialog that combines an RGB color picker with an editor for a list of chromatogram color
 * settings. Three sliders and text boxes edit byte channel values that are properties of the
 * dialog itself, which serves as the picker grid's data context. Each slider change or text box
 * focus loss raises PropertyChanged with an empty name, so every bound value, including the
 * preview brushes and the hex string, is read again. The settings list passed to the constructor
 * is shown through a collection view once the dialog loads. On closing, the selected entry is
 * moved to the front and the list is stored.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using System.ComponentModel;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.LocalDataAccess.LocalSettings;
using Siemens.MelveTra.GC.PresentationLogic.Chart;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for SettingsDialog.xaml
    /// </summary>
    public partial class SettingsDialog : BaseDialogNotTopMost, INotifyPropertyChanged
    {

        /// <summary>
        /// Wraps the settings list so the settings grid can track a current item; that current item
        /// is what closing moves to the head of the list.
        /// </summary>
        private CollectionViewSource _viewSource = new CollectionViewSource();
        private List<ChromatogramColors> _settings;

        public SettingsDialog() 
        {
            InitializeComponent();
            //set default values
            redVal = 0;
            greenVal = 0;
            blueVal = 0;

            RedSlider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(Update);
            GreenSlider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(Update);
            BlueSlider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(Update);
            RedTextbox.LostFocus += new RoutedEventHandler(TextboxLostFocus);
            RedTextbox.GotFocus += new RoutedEventHandler(RedTextbox_GotFocus);
            GreenTextbox.LostFocus += new RoutedEventHandler(TextboxLostFocus);
            GreenTextbox.GotFocus += new RoutedEventHandler(GreenTextbox_GotFocus);
            BlueTextbox.LostFocus += new RoutedEventHandler(TextboxLostFocus);
            BlueTextbox.GotFocus += new RoutedEventHandler(BlueTextbox_GotFocus);
            ResultTextbox.GotFocus += new RoutedEventHandler(ResultTextbox_GotFocus);
            
            // Binding waits for Loaded because the settings list is assigned by the other
            // constructor only after this one returns.
            Loaded += SettingsDialog_Loaded;
            
            Closing += SettingsDialog_Closing;
            
        }

        private void SettingsDialog_Closing(object sender, CancelEventArgs e)
        {
            // The selected entry is moved to index 0 before storing, so the stored list starts
            // with the last selection; for example, selecting C in [A, B, C] stores [C, A, B].
            var seletedChromatogramStyle = _viewSource.View != null ? _viewSource.View.CurrentItem as ChromatogramColors : null;
            if (seletedChromatogramStyle != null)
            {
                _settings.Remove(seletedChromatogramStyle);
                _settings.Insert(0, seletedChromatogramStyle);
            }

            if (_settings != null)
            {
                ColorSettings<ChromatogramColors>.StoreColorSettingList(_settings);
            }
            
        }

        void SettingsDialog_Loaded(object sender, RoutedEventArgs e)
        {
            BindValues();

            if (_settings != null) BindChormatogramValues(_settings);
        }

        /// <summary>
        /// Chains to the parameterless constructor for the controls and event hooks, then keeps the
        /// list that Loaded binds and Closing stores.
        /// </summary>
        public SettingsDialog(List<ChromatogramColors> settings) 
            : this()
        {
            _settings = settings;
        }

        private void BindValues()
        {
            PickerGrid.DataContext = this;
        }

        private void BindChormatogramValues(List<ChromatogramColors> settings)
        {
            _viewSource.Source = settings;
            SettingsGrid.DataContext = _viewSource.View;
        }

        public byte RedVal
        {
            get { return redVal; }
            set { redVal = value; }
        }

        /// <summary>
        /// This preview brush shows only the red channel; the green and blue brushes work the same
        /// way with their own channels.
        /// </summary>
        public Brush RedBrush
        {
            get { return buildBrush(redVal, 0, 0); }
        }

        private Brush buildBrush(int r, int g, int b)
        {
            var br = new SolidColorBrush();
            br.Color = System.Windows.Media.Color.FromRgb((byte)r, (byte)g, (byte)b);
            return br;
        }

        public byte GreenVal
        {
            get { return greenVal; }
            set { greenVal = value; }
        }

        public Brush GreenBrush
        {
            get { return buildBrush(0, greenVal, 0); }
        }

        public byte BlueVal
        {
            get { return blueVal; }
            set { blueVal = value; }
        }

        public Brush BlueBrush
        {
            get { return buildBrush(0, 0, blueVal); }
        }

        private byte redVal;
        private byte greenVal;
        private byte blueVal;
        public string ResultHexVal
        {
            get
            {
                // Packs the channels into one 24-bit number: red 255, green 128 and blue 0 give
                // 16744448, which formats as #FFFF8000.
                int val = 65536 * redVal + 256 * greenVal + blueVal;
                return String.Format("#FF{0:X6}", val); //#FF for alpha param
            }
        }

        /// <summary>
        /// Selecting all the text on focus lets a typed value replace the old one instead of being
        /// inserted into it.
        /// </summary>
        void RedTextbox_GotFocus(object sender, RoutedEventArgs e)
        {
            RedTextbox.SelectAll();
        }

        void GreenTextbox_GotFocus(object sender, RoutedEventArgs e)
        {
            GreenTextbox.SelectAll();
        }

        void BlueTextbox_GotFocus(object sender, RoutedEventArgs e)
        {
            BlueTextbox.SelectAll();
        }

        void ResultTextbox_GotFocus(object sender, RoutedEventArgs e)
        {
            ResultTextbox.SelectAll();
        }

        private void Update(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // An empty property name tells WPF bindings that all properties changed, so the
            // brushes and the hex string, which raise no events of their own, are read again.
            PropertyChanged(this, new PropertyChangedEventArgs(""));
        }

        private void TextboxLostFocus(object sender, RoutedEventArgs e)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(""));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
