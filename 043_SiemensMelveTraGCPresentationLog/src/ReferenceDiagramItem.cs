/*
 * Builds a grid-based reference diagram. ReferenceDiagramVM creates ReferenceDiagramItem controls
 * and places each in a Grid cell through the attached Column and Row values. It grows its row and
 * column counts to cover every cell used and records connections between pairs of items. Coloured
 * items take their column from the ItemColor value, so each kind lines up in one column, and their
 * background from the matching entry in itemColors.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class ReferenceDiagramItem : HeaderedContentControl
    {
        /// <summary>
        /// The kind of an item, told by its colour; the diagram puts each kind in its own column,
        /// in this order (chromatogram, Modbus entry, result and its outputs, limit, alarm handler,
        /// alarm program or output).
        /// </summary>
        public enum ItemColor { Red, MagentaLight, Gold, Green, OrangeLight, BlueLight }

        /// <summary>
        /// Indexed by (int)ItemColor, so the entries must keep the enum's order and count; for
        /// example, Gold (2) gives Colors.Gold.
        /// </summary>
        internal static readonly Color[] itemColors = { Colors.LightCoral, Colors.Plum, Colors.Gold, Colors.LightGreen, Colors.NavajoWhite, Colors.LightBlue };

        /// <summary>
        /// Default for Command. Its CanExecute always returns false, so an item with no command set
        /// never runs one, and Command never starts out null.
        /// </summary>
        static DelegateCommand NullCommand = new DelegateCommand(x => { }, x => false);
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(ReferenceDiagramItem), new UIPropertyMetadata(NullCommand));
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
        public void SetPosition(int column, int row)
        {
            Grid.SetColumn(this, column);
            Grid.SetRow(this, row);
        }
        public Point Center
        {
            get
            {
                // This is the offset from the visual parent. Before layout, both it and the actual
                // size are zero, so Center is (0,0) until the item has been arranged.
                var pos = VisualTreeHelper.GetOffset(this);
                var width = ActualWidth;
                var height = ActualHeight;
                return new Point(pos.X + width / 2, pos.Y + height / 2);
            }
        }
    }

    public class ReferenceDiagramVM : InpcViewModel
    {
        public int NrOfRows
        {
            get;
            private set;
        }
        public int NrOfColums
        {
            get;
            private set;
        }
        public List<ReferenceDiagramItem> Children = new List<ReferenceDiagramItem>();
        public List<ReferenceDiagramConnection> Connections = new List<ReferenceDiagramConnection>();

        public ReferenceDiagramVM()
        {
        }
        public ReferenceDiagramItem AddItem(string header, string content, int x, int y)
        {
            // The counts only grow. Adding at x=3, y=0 to an empty diagram makes NrOfColums 4 and
            // NrOfRows 1, and nothing here lowers them.
            if (x + 1 > NrOfColums) NrOfColums = x + 1;
            if (y + 1 > NrOfRows) NrOfRows = y + 1;

            var item = new ReferenceDiagramItem();
            item.Header = header;
            item.Content = content;
            item.SetPosition(x, y);
            Children.Add(item);
            return item;
        }
        /// <summary>
        /// Adds an item in the column of its colour, on the given row.
        /// </summary>
        public ReferenceDiagramItem AddItem(string header, string content, ReferenceDiagramItem.ItemColor color, int row = 0)
        {
            // The enum value doubles as the column index, so Green (3) lands in column 3.
            var item = AddItem(header, content, (int)color, row);
            item.Background = new SolidColorBrush(ReferenceDiagramItem.itemColors[(int)color]);
            return item;
        }
        public void AddConnection(ReferenceDiagramItem source, ReferenceDiagramItem target)
        {
            Connections.Add(new ReferenceDiagramConnection(source, target));
        }
    }
}
