/*
 * User control that draws a diagram: items laid out in a Grid, with connections as straight black
 * lines on a Canvas between item centers. Update installs the view model as DataContext, rebuilds
 * the grid and draws the lines. The lines are redrawn on every size change, and once more through
 * the dispatcher at Background priority, which runs after layout work queued ahead of it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public partial class ReferenceDiagram : UserControl
    {
        public ReferenceDiagram()
        {
            InitializeComponent();
            SizeChanged += ReferenceDiagram_SizeChanged;
        }

        void ReferenceDiagram_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            PaintConnections();
        }

        private void PaintConnections()
        {
            // Clearing first stops repeated calls from stacking lines. Without a
            // ReferenceDiagramVM DataContext, the canvas stays empty.
            Canvas.Children.Clear();
            ReferenceDiagramVM vm = DataContext as ReferenceDiagramVM;
            if (vm == null)
                return;

            foreach (var conn in vm.Connections)
            {
                Point source = conn.Source.Center;
                Point target = conn.Target.Center;

                Line line = new Line();
                line.X1 = source.X;
                line.Y1 = source.Y;
                line.X2 = target.X;
                line.Y2 = target.Y;
                line.Stroke = new SolidColorBrush(Colors.Black);
                Canvas.Children.Add(line);
            }
        }

        public void Update(ReferenceDiagramVM vm)
        {
            DataContext = vm;

            // The grid is rebuilt from scratch, so calling Update again replaces the previous
            // diagram.
            Grid.Children.Clear();
            Grid.RowDefinitions.Clear();
            Grid.ColumnDefinitions.Clear();

            for (int i = 0; i < vm.NrOfRows; i++)
            {
                RowDefinition row = new RowDefinition();
                // Every row is at least 80 units high and every column at least 200 wide.
                row.MinHeight = 80;
                Grid.RowDefinitions.Add(row);
            }
            for (int i = 0; i < vm.NrOfColums; i++)
            {
                ColumnDefinition column = new ColumnDefinition();
                column.MinWidth = 200;
                Grid.ColumnDefinitions.Add(column);
            }

            foreach (ReferenceDiagramItem item in vm.Children)
            {
                Grid.Children.Add(item);
            }
            // Draws now and queues a second pass after pending layout.
            PaintConnections();
            Dispatcher.BeginInvoke(new PaintConnectionsDelegate(PaintConnections), System.Windows.Threading.DispatcherPriority.Background);
        }

        /// <summary>
        /// Delegate type that lets PaintConnections be passed to Dispatcher.BeginInvoke.
        /// </summary>
        private delegate void PaintConnectionsDelegate();
    }

}
