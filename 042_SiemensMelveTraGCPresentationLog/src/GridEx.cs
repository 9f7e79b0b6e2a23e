namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// A grid that keeps the row heights the user set (e.g. with a splitter) for the session, per
    /// view (<see cref="BaseDataGrid.CurrentViewName"/>) and grid name: taken when the grid is
    /// unloaded, applied again when it is loaded, followed by <see cref="SettingsApplied"/>.
    /// </summary>
    public class GridEx : Grid
    {
        private static readonly Dictionary<string, GridLength[]> _rowHeights = new Dictionary<string, GridLength[]>();

        public GridEx()
        {
            Loaded += (s, e) => ApplySettings();
            Unloaded += (s, e) => SaveSettings();
        }

        /// <summary>
        /// Raised after kept row heights were applied.
        /// </summary>
        public event EventHandler SettingsApplied;

        private string SettingsKey
        {
            get { return string.IsNullOrEmpty(Name) ? null : BaseDataGrid.CurrentViewName + "/" + Name; }
        }

        private void SaveSettings()
        {
            string key = SettingsKey;
            if (key != null)
            {
                _rowHeights[key] = RowDefinitions.Select(r => r.Height).ToArray();
            }
        }

        private void ApplySettings()
        {
            GridLength[] heights;
            string key = SettingsKey;
            if (key == null || !_rowHeights.TryGetValue(key, out heights) || heights.Length != RowDefinitions.Count)
            {
                return;
            }

            for (int i = 0; i < heights.Length; i++)
            {
                RowDefinitions[i].Height = heights[i];
            }

            EventHandler handler = SettingsApplied;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
