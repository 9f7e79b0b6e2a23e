/*
 * Builds the home screen: one analyzer button plus a grid with a column group for each
 * application, holding stream buttons on the left, method buttons on the right and curved
 * connection lines between them. On Loaded a new HomeScreenVM becomes the DataContext and
 * InitializeView rebuilds the grid from it. On Unloaded that view model is disposed and detached.
 * The lines depend on rendered column and row sizes, so InitConnections is queued at idle priority
 * after the rebuild and runs again on every SizeChanged, each time first removing the canvases it
 * drew before. Every button click calls Activate on the view model held in that button's
 * DataContext.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for HomeScreenUserControl.xaml
    /// </summary>
    public partial class HomeScreenUserControl : UserControl
    {
        public HomeScreenUserControl()
        {
            InitializeComponent();
            this.Loaded += this.HomeScreenUserControl_Loaded;
            this.Unloaded += this.HomeScreenUserControl_Unloaded;
            this.SizeChanged += this.HomeScreenUserControl_SizeChanged;
            this.AnalyzerButton.Click += this.AnalyzerButton_Click;
            this.AnalyzerButton.ContextMenu = MenuProvider.BuildDummyMenu();
            // These run after InitializeComponent because AnimateColor reads brushes from this
            // control's Resources, which the XAML fills in. The pulsing starts at construction,
            // not on Loaded.
            AnimateColor("errorColor", "errorColor2", 3);
            AnimateColor("warningColor", "warningColor2", 3);
        }
        /// <summary>
        /// Animates the Color of the first named brush to the second brush's color and back,
        /// forever, with 30% easing at each end. The second brush is only read. With seconds = 3,
        /// one full cycle takes 6 s because AutoReverse doubles it. A missing resource, or one that
        /// is not a SolidColorBrush, gives null and throws here.
        /// </summary>
        private void AnimateColor(string resourceName, string resourceName2, double seconds)
        {
            SolidColorBrush brush = this.Resources[resourceName] as SolidColorBrush;
            SolidColorBrush brush2 = this.Resources[resourceName2] as SolidColorBrush;
            ColorAnimation animation = new ColorAnimation(brush.Color, brush2.Color, TimeSpan.FromSeconds(seconds));
            animation.AutoReverse = true;
            animation.RepeatBehavior = RepeatBehavior.Forever;
            animation.AccelerationRatio = 0.3;
            animation.DecelerationRatio = 0.3;
            brush.BeginAnimation(SolidColorBrush.ColorProperty, animation);
        }
        /// <summary>
        /// Net count of Loaded minus Unloaded events received.
        /// </summary>
        private int _loadCounter = 0;
        /// <summary>
        /// Matches InitConnections so it can be passed to Dispatcher.BeginInvoke.
        /// </summary>
        public delegate void InitDelegate();
        /// <summary>
        /// Canvases holding the connection lines that are currently in SubGrid. They are tracked so
        /// RemoveConnectionVisuals can take out exactly these and leave the buttons in place.
        /// </summary>
        private List<Canvas> _connectionList = new List<Canvas>();

        /// <summary>
        /// Line geometry is computed from actual pixel sizes at draw time and does not rescale
        /// itself, so every resize redraws it.
        /// </summary>
        private void HomeScreenUserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.InitConnections();
        }

        /// <summary>
        /// A fresh view model is created on every load. The previous one was disposed in the
        /// matching Unloaded.
        /// </summary>
        private void HomeScreenUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this._loadCounter++;
            this.DataContext = new HomeScreenVM(WindowContext.Instance);
            this.InitializeView();
        }

        /// <summary>
        /// DisconnectView finds the view model through DataContext, so it must run before
        /// DataContext is cleared.
        /// </summary>
        private void HomeScreenUserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            this.DisconnectView();
            this.DataContext = null;
            this._loadCounter--;
        }
        private void DisconnectView()
        {
            HomeScreenVM hvm = (this.DataContext as HomeScreenVM);
            if (hvm != null)
            {
                hvm.Dispose();
            }
        }
        /// <summary>
        /// With no view model or no analyzer, the button shows localized placeholder text and the
        /// method returns before SubGrid is rebuilt.
        /// </summary>
        private void InitializeView()
        {
            HomeScreenVM hvm = (this.DataContext as HomeScreenVM);
            if (hvm == null || hvm.Analyzer == null)
            {
                this.AnalyzerButton.DataContext = null;
                this.AnalyzerButton.Content = MessageBuilder.BuildMessage("steCaption_HomeScreen_Unknown", "Unknown");
                this.AnalyzerButton.IpAddress = MessageBuilder.BuildMessage("steCaption_HomeScreen_QuestionMark", "?");
                return;
            }
            this.AnalyzerButton.DataContext = hvm.Analyzer;
            this.AnalyzerButton.Content = hvm.Analyzer.Name;
            this.AnalyzerButton.IpAddress = hvm.Analyzer.IpAddress;
            
            // The alarm level path is resolved against the inner Analyzer object, not against the
            // AnalyzerVM that the button uses as its DataContext.
            BindingHelper.SetBinding(this.AnalyzerButton, HomeAnalyzerButton.CurrentAlarmModeProperty, hvm.Analyzer.Analyzer,  "SystemSettings.SystemControlState.AnalyzerAlarmLevel");
            if (hvm.Analyzer.AnalyzerType == AnalyzerVM.AnalyzerTypeEnum.MicroSAM)
            {
                this.AnalyzerButton.Template = FindResource("HomeMicroSamButtonTemplate") as ControlTemplate;
            }
            else
            {
                this.AnalyzerButton.Template = FindResource("HomeMaxumButtonTemplate") as ControlTemplate;
            }
            // The grid is cleared completely. Bindings are removed from the old children before
            // they go, so the discarded buttons stop tracking model objects.
            this.SubGrid.ColumnDefinitions.Clear();
            this.SubGrid.RowDefinitions.Clear();
            foreach (DependencyObject child in this.SubGrid.Children)
            {
                System.Windows.Data.BindingOperations.ClearAllBindings(child);
            }
            this.SubGrid.Children.Clear();
            this.SubGrid.ShowGridLines = false;
            // maxRow is the largest stream or method count across all applications. Example: app A
            // has 3 streams and 2 methods, app B has 1 stream and 4 methods, so maxRow = 4. The
            // grid then gets 5 rows: row 0 for application buttons and rows 1–4 for streams and
            // methods.
            int maxRow = 0;
            foreach (var app in hvm.Analyzer.ApplicationList)
            {
                if (app.StreamList.Count > maxRow)
                {
                    maxRow = app.StreamList.Count;
                }
                if (app.MethodList.Count > maxRow)
                {
                    maxRow = app.MethodList.Count;
                }
            }
            this.SubGrid.RowDefinitions.Add(AutoHeightRowDefinition());
            for (int i = 0; i < maxRow; i++)
            {
                this.SubGrid.RowDefinitions.Add(AutoHeightRowDefinition());
            }
            // Each application takes three columns starting at appIndex * 3: a 165 px stream
            // column, a star-sized connection column clamped to 50–100 px, and a 165 px method
            // column. A rounded rectangle spans all three columns and all rows as a backdrop. It
            // is added before the buttons so it draws beneath them.
            for (int appIndex = 0; appIndex < hvm.Analyzer.ApplicationList.Count; appIndex++)
            {
                // column 1
                ColumnDefinition c1 = FixedWidthColumnDefinition(165);
                ColumnDefinition c2 = StarSizedColumnDefinition(1);
                c2.MinWidth = 50;
                c2.MaxWidth = 100;
                ColumnDefinition c3 = FixedWidthColumnDefinition(165);
                this.SubGrid.ColumnDefinitions.Add(c1);
                this.SubGrid.ColumnDefinitions.Add(c2);
                this.SubGrid.ColumnDefinitions.Add(c3);
                Rectangle r = new Rectangle();
                r.Margin = new Thickness(2);
                // Alpha 192 of 255 makes this white about 75% opaque.
                r.Fill = new SolidColorBrush(Color.FromArgb(192, 255, 255, 255));
                r.RadiusX = 3;
                r.RadiusY = 3;
                r.VerticalAlignment = VerticalAlignment.Stretch;
                r.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetColumnSpan(r, 3);
                Grid.SetRowSpan(r, maxRow + 1);
                Grid.SetColumn(r, appIndex * 3);
                Grid.SetRow(r, 0);
                this.SubGrid.Children.Add(r);
            }
            for (int appIndex = 0; appIndex < hvm.Analyzer.ApplicationList.Count; appIndex++)
            {
                ApplicationVM app = hvm.Analyzer.ApplicationList[appIndex];
                // The application button sits in row 0 and spans its three columns.
                Button app_button = AddElement(new HomeApplicationButton(), appIndex * 3, 0, 3, app.Name);
                app_button.MaxWidth = 153;
                BindingHelper.SetBinding(app_button, HomeApplicationButton.CycleLengthProperty, app.Application, "State.CycleLength");
                BindingHelper.SetBinding(app_button, HomeApplicationButton.CyclePosProperty, app.Application, "State.CyclePos");
                BindingHelper.SetBinding(app_button, HomeApplicationButton.CurrentRunModeProperty, app.Application, "State.Mode");
                BindingHelper.SetBinding(app_button, HomeApplicationButton.CurrentAlarmModeProperty, app.Application, "State.ApplicationAlarmLevel");
                app_button.Click += this.appButton_Click;
                app_button.ContextMenu = MenuProvider.BuildDummyMenu();
                app_button.DataContext = app;
                this.SubGrid.Children.Add(app_button);
                for (int streamIndex = 0; streamIndex < app.StreamList.Count; streamIndex++)
                {
                    StreamVM stream = app.StreamList[streamIndex];
                    // Stream n goes in the group's left column at row n + 1, under the application
                    // button.
                    Button stream_button = AddElement(new HomeStreamButton(), appIndex * 3, streamIndex + 1, 1, stream.Name);
                    BindingHelper.SetBinding(stream_button, HomeStreamButton.CurrentAlarmModeProperty, stream.Stream, "State.AlarmLevel");
                    stream_button.Click += this.streamButton_Click;
                    stream_button.ContextMenu = MenuProvider.BuildDummyMenu();
                    stream_button.DataContext = stream;
                    this.SubGrid.Children.Add(stream_button);
                }
                for (int methodIndex = 0; methodIndex < app.MethodList.Count; methodIndex++)
                {
                    MethodVM method = app.MethodList[methodIndex];
                    // Methods go in the group's right column, appIndex * 3 + 2. Stream and method
                    // lists are placed independently, so their rows need not match.
                    Button method_button = AddElement(new HomeMethodButton(), appIndex * 3 + 2, methodIndex + 1, 1, method.Name);
                    method_button.Click += this.methodButton_Click;
                    method_button.ContextMenu = MenuProvider.BuildDummyMenu();
                    method_button.DataContext = method;
                    this.SubGrid.Children.Add(method_button);
                }
            }
            // Queued at ApplicationIdle so that layout has run and the columns and rows have
            // nonzero ActualWidth and ActualHeight. Called directly here, the lines would be
            // computed from zero sizes.
            this.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new InitDelegate(this.InitConnections));
        }


        /// <summary>
        /// The click handlers differ only in the view model type they expect. If DataContext is
        /// null or of another type, for example the analyzer button in its placeholder state, the
        /// click does nothing.
        /// </summary>
        private void AnalyzerButton_Click(object sender, RoutedEventArgs e)
        {
            FrameworkElement senderElement = sender as FrameworkElement;
            AnalyzerVM vm = senderElement.DataContext as AnalyzerVM;
            if (vm != null)
            {
                vm.Activate();
            }
        }

        private void appButton_Click(object sender, RoutedEventArgs e)
        {
            FrameworkElement senderElement = sender as FrameworkElement;
            ApplicationVM vm = senderElement.DataContext as ApplicationVM;
            if (vm != null)
            {
                vm.Activate();
            }
        }
        private void methodButton_Click(object sender, RoutedEventArgs e)
        {
            FrameworkElement senderElement = sender as FrameworkElement;
            MethodVM vm = senderElement.DataContext as MethodVM;
            if (vm != null)
            {
                vm.Activate();
            }
        }
        private void streamButton_Click(object sender, RoutedEventArgs e)
        {
            FrameworkElement senderElement = sender as FrameworkElement;
            StreamVM vm = senderElement.DataContext as StreamVM;
            if (vm != null)
            {
                vm.Activate();
            }
        }

        /// <summary>
        /// Auto height lets each row take the height of its tallest button.
        /// </summary>
        private static RowDefinition AutoHeightRowDefinition()
        {
            return new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) };
        }

        private static ColumnDefinition StarSizedColumnDefinition(int i)
        {
            return new ColumnDefinition { Width = new GridLength(i, GridUnitType.Star) };
        }

        private static ColumnDefinition FixedWidthColumnDefinition(int i)
        {
            return new ColumnDefinition { Width = new GridLength(i, GridUnitType.Pixel) };
        }

        /// <summary>
        /// Draws one transparent canvas per application in its middle column, spanning every row
        /// below the header, with one bezier line for each connection that has a method. Old
        /// canvases are removed first, so repeated calls replace the lines instead of stacking
        /// them. _height is the row count minus the header row, which equals maxRow. The width of
        /// column 1 and the height of row 1 are used for every application. Example: h = 30 and 5
        /// rows give _height = 4 and a canvas 120 px tall.
        /// </summary>
        private void InitConnections()
        {
            HomeScreenVM hvm = (this.DataContext as HomeScreenVM);
            if (hvm == null || hvm.Analyzer == null || hvm.Analyzer.ApplicationList == null)
            {
                return;
            }
            const int _LENGTH = 1;
            int _height = this.SubGrid.RowDefinitions.Count - _LENGTH;
            this.RemoveConnectionVisuals();
            // No columns means no applications were laid out, so there is nothing to connect.
            if (this.SubGrid.ColumnDefinitions.Count == 0)
            {
                return;
            }
            for (int appIndex = 0; appIndex < hvm.Analyzer.ApplicationList.Count; appIndex++)
            {
                ApplicationVM app = hvm.Analyzer.ApplicationList[appIndex];
                Canvas conCanvas = new Canvas();
                conCanvas.Background = Brushes.Transparent;
                // At least one stream or method row must exist. Otherwise row 1 does not exist and
                // nothing is drawn.
                if (this.SubGrid.RowDefinitions.Count > _LENGTH)
                {
                    double w = this.SubGrid.ColumnDefinitions[1].ActualWidth;
                    double h = this.SubGrid.RowDefinitions[1].ActualHeight;
                    conCanvas.Width = w;
                    conCanvas.Height = h * _height;
                    Grid.SetColumn(conCanvas, appIndex * 3 + 1);
                    Grid.SetRow(conCanvas, _LENGTH);
                    Grid.SetRowSpan(conCanvas, _height);
                    this.SubGrid.Children.Add(conCanvas);
                    this._connectionList.Add(conCanvas);
                    foreach (ConnectionVM con in app.ConnectionList)
                    {
                        // Connections without a method are skipped.
                        if (con.Method != null)
                        {
                            // The OneWay bindings let the ConnectionVM restyle the line live. They
                            // replace the defaults set in BuildLine for opacity, stroke, thickness
                            // and z-order.
                            System.Windows.Shapes.Path myPath = BuildLine(w, h, con);
                            Binding myBinding = new Binding();
                            myBinding.Source = con;
                            myBinding.Mode = BindingMode.OneWay;
                            myBinding.Path = new PropertyPath("Opacity");
                            myPath.SetBinding(Path.OpacityProperty, myBinding);
                            Binding myBinding2 = new Binding();
                            myBinding2.Source = con;
                            myBinding2.Mode = BindingMode.OneWay;
                            myBinding2.Path = new PropertyPath("Color");
                            myPath.SetBinding(Path.StrokeProperty, myBinding2);
                            Binding myBinding3 = new Binding();
                            myBinding3.Source = con;
                            myBinding3.Mode = BindingMode.OneWay;
                            myBinding3.Path = new PropertyPath("Thickness");
                            myPath.SetBinding(Path.StrokeThicknessProperty, myBinding3);
                            Binding myBinding4 = new Binding();
                            myBinding4.Source = con;
                            myBinding4.Mode = BindingMode.OneWay;
                            myBinding4.Path = new PropertyPath("ZOrder");
                            myPath.SetBinding(Panel.ZIndexProperty, myBinding4);
                            Grid.SetColumn(myPath, appIndex * 3 + 1);
                            Grid.SetRow(myPath, _LENGTH);
                            Grid.SetRowSpan(myPath, _height);
                            conCanvas.Children.Add(myPath);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs from the vertical centre of the stream's row at the left edge to the centre of the
        /// method's row at the right edge. Index 0 is the first row under the header. Example:
        /// height 30, width 80, stream Index 0 and method Index 2 give a line from (1, 15) to (79,
        /// 75). The control points sit 30 px right of the start and 20 px left of the end at the
        /// same heights, so the curve leaves and arrives horizontally.
        /// </summary>
        private static Path BuildLine(double width, double height, ConnectionVM con)
        {
            double cellCenter = height / 2;
            double xStart = 1;
            double yStart = height * con.Stream.Index + cellCenter;
            double xEnd = width - 1;
            double yEnd = height * con.Method.Index + height / 2;
            PathFigure myPathFigure = new PathFigure();
            myPathFigure.StartPoint = new Point(xStart, yStart);
            BezierSegment bs = new BezierSegment();
            bs.Point1 = new Point(xStart + 30, yStart);
            bs.Point2 = new Point(xEnd - 20, yEnd);
            bs.Point3 = new Point(xEnd, yEnd);
            PathSegmentCollection myPathSegmentCollection = new PathSegmentCollection();
            myPathSegmentCollection.Add(bs);
            
            myPathFigure.Segments = myPathSegmentCollection;
            
            PathFigureCollection myPathFigureCollection = new PathFigureCollection();
            myPathFigureCollection.Add(myPathFigure);

            PathGeometry myPathGeometry = new PathGeometry();
            myPathGeometry.Figures = myPathFigureCollection;
            return new Path { Data = myPathGeometry, Stroke = Brushes.Black, Opacity = 0.4,
                HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Center, 
                StrokeThickness = 1, ToolTip = con.Name };
        }

        /// <summary>
        /// Only the tracked canvases are removed, and with them the lines they hold. The list is
        /// emptied so the next draw starts fresh.
        /// </summary>
        private void RemoveConnectionVisuals()
        {
            foreach (Canvas c in this._connectionList)
            {
                this.SubGrid.Children.Remove(c);
            }
            this._connectionList.Clear();
        }


        /// <summary>
        /// Styles and positions a button but does not add it to the grid; the caller does that. The
        /// automation id encodes column and row. For example, a method button of application 1 at
        /// methodIndex 0 gets "HomeViewButton(5:1)".
        /// </summary>
        private static Button AddElement(Button button, int i, int j, int span, string name)
        {
            button.Content = name;
            button.Margin = new Thickness(2);
            button.Background = Brushes.Aquamarine;
            button.Padding = new Thickness(4);
            button.ToolTip = button.Content;
            System.Windows.Automation.AutomationProperties.SetAutomationId(button, String.Format("HomeViewButton({0}:{1})", i, j));
            Grid.SetColumn(button, i);
            Grid.SetColumnSpan(button, span);
            Grid.SetRow(button, j);
            return button;
        }


    }
}
