// Replacement for Xceed's WPF DataGrid (Xceed.Wpf.DataGrid), written from its callers in this code
// base: the grid's collection view and its source, handing on to WPF's ListCollectionView and
// CollectionViewSource (current item, filter, grouping). Item properties give an item's value a
// field name of its own (read through ValuePath) and may bring the comparer that sorts that field.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Xceed.Wpf.DataGrid
{
    /// <summary>A field of the grid's items: its name, where the value is read and how it sorts.</summary>
    public class DataGridItemProperty
    {
        public DataGridItemProperty()
        {
        }

        public DataGridItemProperty(string name, string valuePath, Type dataType)
        {
            Name = name;
            ValuePath = valuePath;
            DataType = dataType;
        }

        public string Name { get; set; }

        /// <summary>Property path from the item to the value; the Name itself when not given.</summary>
        public string ValuePath { get; set; }

        public Type DataType { get; set; }

        /// <summary>Compares two values of this field when the view sorts by it.</summary>
        public IComparer SortComparer { get; set; }

        internal string Path
        {
            get { return string.IsNullOrEmpty(ValuePath) ? Name : ValuePath; }
        }
    }

    public class DataGridGroupDescription : PropertyGroupDescription
    {
        public DataGridGroupDescription()
        {
        }

        public DataGridGroupDescription(string propertyName)
            : base(propertyName)
        {
        }
    }

    /// <summary>
    /// A list view that sorts through its item properties: a sort description names a field, and the
    /// field's SortComparer (or the default comparer) orders the values read through its path.
    /// </summary>
    public class DataGridCollectionView : ListCollectionView, IItemProperties
    {
        private readonly SortDescriptionCollection _sortDescriptions = new SortDescriptionCollection();
        private ObservableCollection<DataGridItemProperty> _itemProperties = new ObservableCollection<DataGridItemProperty>();

        public DataGridCollectionView(IEnumerable collection)
            : base(collection as IList ?? collection.Cast<object>().ToList())
        {
            ((INotifyCollectionChanged)_sortDescriptions).CollectionChanged += (s, e) => ApplySort();
            _itemProperties.CollectionChanged += OnItemPropertiesChanged;
        }

        public override SortDescriptionCollection SortDescriptions
        {
            get { return _sortDescriptions; }
        }

        /// <summary>The fields declared for the items, then the items' own properties.</summary>
        ReadOnlyCollection<ItemPropertyInfo> IItemProperties.ItemProperties
        {
            get
            {
                List<ItemPropertyInfo> properties = _itemProperties
                    .Select(p => new ItemPropertyInfo(p.Name, p.DataType ?? typeof(object), null)).ToList();
                ReadOnlyCollection<ItemPropertyInfo> own = base.ItemProperties;
                if (own != null)
                    properties.AddRange(own.Where(o => properties.All(p => p.Name != o.Name)));
                return properties.AsReadOnly();
            }
        }

        /// <summary>The item properties of the source that made this view are shared with it.</summary>
        internal ObservableCollection<DataGridItemProperty> DataGridItemProperties
        {
            get { return _itemProperties; }
            set
            {
                _itemProperties.CollectionChanged -= OnItemPropertiesChanged;
                _itemProperties = value;
                _itemProperties.CollectionChanged += OnItemPropertiesChanged;
                ApplySort();
            }
        }

        /// <summary>The path that the named field is read through.</summary>
        internal string GetPath(string fieldName)
        {
            DataGridItemProperty property = _itemProperties.FirstOrDefault(p => p.Name == fieldName);
            return property != null ? property.Path : fieldName;
        }

        internal static object GetValue(object item, string path)
        {
            foreach (string part in path.Split('.'))
            {
                if (item == null)
                    return null;
                if (part.Length == 0)
                    continue;
                PropertyDescriptor property = TypeDescriptor.GetProperties(item)[part];
                if (property == null)
                    return null;
                item = property.GetValue(item);
            }
            return item;
        }

        private void OnItemPropertiesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ApplySort();
        }

        private void ApplySort()
        {
            CustomSort = _sortDescriptions.Count == 0 ? null : new FieldComparer(_sortDescriptions.ToList(), _itemProperties.ToList());
        }

        private sealed class FieldComparer : IComparer
        {
            private readonly List<SortDescription> _sorts;
            private readonly List<DataGridItemProperty> _properties;

            public FieldComparer(List<SortDescription> sorts, List<DataGridItemProperty> properties)
            {
                _sorts = sorts;
                _properties = properties;
            }

            public int Compare(object x, object y)
            {
                foreach (SortDescription sort in _sorts)
                {
                    DataGridItemProperty property = _properties.FirstOrDefault(p => p.Name == sort.PropertyName);
                    string path = property != null ? property.Path : sort.PropertyName;
                    IComparer comparer = (property != null ? property.SortComparer : null) ?? System.Collections.Comparer.Default;
                    int result = comparer.Compare(GetValue(x, path), GetValue(y, path));
                    if (result != 0)
                        return sort.Direction == ListSortDirection.Descending ? -result : result;
                }
                return 0;
            }
        }
    }

    /// <summary>A CollectionViewSource whose view is a DataGridCollectionView sharing these item properties.</summary>
    public class DataGridCollectionViewSourceBase : CollectionViewSource
    {
        public DataGridCollectionViewSourceBase()
        {
            ItemProperties = new ObservableCollection<DataGridItemProperty>();
            CollectionViewType = typeof(DataGridCollectionView);
        }

        public ObservableCollection<DataGridItemProperty> ItemProperties { get; private set; }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            var view = e.NewValue as DataGridCollectionView;
            if (e.Property == ViewProperty && view != null)
                view.DataGridItemProperties = ItemProperties;
        }
    }

    public class DataGridCollectionViewSource : DataGridCollectionViewSourceBase
    {
    }
}
