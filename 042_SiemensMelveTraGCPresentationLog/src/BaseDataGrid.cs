namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using Siemens.MelveTra.GC.CommonUtilities;
    using Xceed.Wpf.DataGrid;

    /// <summary>
    /// The program's data grid. It keeps the layout the user gave its columns (width, order,
    /// visibility) for the session, per view (<see cref="CurrentViewName"/>) and grid name: the
    /// layout is taken when the grid is unloaded and applied again when it is loaded. The column
    /// headers' context menu resets it (<see cref="SettingsCleared"/>). Pasted text is handed to
    /// the <see cref="Paste"/> handlers, one line per item.
    /// </summary>
    public class BaseDataGrid : DataGridControl
    {
        private static readonly Dictionary<string, ColumnSetting[]> _settings = new Dictionary<string, ColumnSetting[]>();

        public BaseDataGrid()
        {
            Loaded += (s, e) => ApplySettings();
            Unloaded += (s, e) => SaveSettings();
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, OnPaste,
                (s, e) => e.CanExecute = Paste != null && Clipboard.ContainsText()));

            var reset = new MenuItem { Header = MessageBuilder.BuildMessage("steCaption_DataGrid_ResetLayout", "Reset Layout") };
            reset.Click += (s, e) => ClearSettings();
            var headerStyle = new Style(typeof(DataGridColumnHeader));
            headerStyle.Setters.Add(new Setter(ContextMenuProperty, new ContextMenu { Items = { reset } }));
            ColumnHeaderStyle = headerStyle;
        }

        /// <summary>
        /// Name of the view now shown; grids keep their layout per view.
        /// </summary>
        public static string CurrentViewName { get; set; }

        /// <summary>
        /// Sets the licence of the grid library. The grid here is the replacement in
        /// stubs/Xceed.Wpf.DataGrid, which needs none, so there is nothing to set.
        /// </summary>
        public static void SetDataGridLicence()
        {
        }

        /// <summary>
        /// Raised when text is pasted into the grid; a handler that takes the data sets Handled.
        /// </summary>
        public event EventHandler<PasteEventArgs> Paste;

        /// <summary>
        /// Raised after the layout was reset (all columns shown in their first order and width,
        /// no sorting); the owner applies its own defaults again.
        /// </summary>
        public event EventHandler SettingsCleared;

        /// <summary>
        /// Hides the column of the given field.
        /// </summary>
        public void HideColumn(string fieldName)
        {
            foreach (Column column in Columns.OfType<Column>().Where(c => c.FieldName == fieldName))
            {
                column.Visible = false;
            }
        }

        /// <summary>
        /// Forgets the layout kept for this grid and shows all columns in their first order and
        /// width, unsorted.
        /// </summary>
        public void ClearSettings()
        {
            string key = SettingsKey;
            if (key != null)
            {
                _settings.Remove(key);
            }

            for (int i = 0; i < Columns.Count; i++)
            {
                Columns[i].Visibility = Visibility.Visible;
                Columns[i].Width = DataGridLength.Auto;
                Columns[i].DisplayIndex = i;
                Columns[i].SortDirection = null;
            }
            Items.SortDescriptions.Clear();

            EventHandler handler = SettingsCleared;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private string SettingsKey
        {
            get { return string.IsNullOrEmpty(Name) ? null : CurrentViewName + "/" + Name; }
        }

        private void SaveSettings()
        {
            string key = SettingsKey;
            if (key != null)
            {
                _settings[key] = Columns.Select(c => new ColumnSetting(c)).ToArray();
            }
        }

        private void ApplySettings()
        {
            ColumnSetting[] settings;
            string key = SettingsKey;
            if (key == null || !_settings.TryGetValue(key, out settings) || settings.Length != Columns.Count)
            {
                return;
            }

            for (int i = 0; i < settings.Length; i++)
            {
                settings[i].ApplyTo(Columns[i]);
            }
        }

        private void OnPaste(object sender, ExecutedRoutedEventArgs e)
        {
            var lines = Clipboard.GetText().Split(new[] { "\r\n", "\n" }, StringSplitOptions.None).ToList();
            if (lines.Count > 0 && lines[lines.Count - 1].Length == 0)
            {
                lines.RemoveAt(lines.Count - 1);
            }

            var args = new PasteEventArgs(lines);
            EventHandler<PasteEventArgs> handler = Paste;
            if (handler != null)
            {
                handler(this, args);
            }
            e.Handled = args.Handled;
        }

        /// <summary>
        /// The pasted data: one entry per line of the pasted text.
        /// </summary>
        public class PasteEventArgs : EventArgs
        {
            public PasteEventArgs(IList<string> data)
            {
                Data = data;
            }

            public IList<string> Data { get; private set; }

            /// <summary>
            /// Set by the handler that took the data.
            /// </summary>
            public bool Handled { get; set; }
        }

        private class ColumnSetting
        {
            private readonly Visibility _visibility;
            private readonly DataGridLength _width;
            private readonly int _displayIndex;

            public ColumnSetting(DataGridColumn column)
            {
                _visibility = column.Visibility;
                _width = column.Width;
                _displayIndex = column.DisplayIndex;
            }

            public void ApplyTo(DataGridColumn column)
            {
                column.Visibility = _visibility;
                column.Width = _width;
                column.DisplayIndex = _displayIndex;
            }
        }
    }
}
