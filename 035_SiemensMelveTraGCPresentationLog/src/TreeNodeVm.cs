using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Common;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
    /// <summary>
    /// The TreeNodeVm class defines a base implementation of the ITreeNode interface.  
    /// </summary>
    public class TreeNodeVm : ITreeNodeVm
    {

        #region Fields

        /// <summary>
        /// Shared placeholder child that lets a lazily loaded node show an expander before its real
        /// children exist. One instance serves every node, and it has no parent or text.
        /// </summary>
        static protected readonly TreeNodeVm DummyChild = new TreeNodeVm();

        private string _text;
        private Visibility _visibility;
        private bool _isEnabled = true;
        private bool _isSelected = false;
        private bool _isExpanded = false;
        protected object _nodeArgument;
        protected string _path = string.Empty;
        protected ContextMenu _contextMenu;

        private BindingList<ITreeNodeVm> _children;

        #endregion Fields

        #region Constructors

        protected TreeNodeVm()
        {
        }

        public TreeNodeVm(string text, Type objectType, object objInfo, TreeNodeVm parent,
                        bool lazyLoadChildren)
        {
            Text = text;
            
            ObjectType = objectType;
            ObjectInfo = objInfo;
            Parent = parent;

            if (lazyLoadChildren)
            {
                Children.Add(DummyChild);
            }
            else
            {
                // This virtual call runs a derived override before the derived constructor body
                // has run.
                LoadChildren(null);
            }
            // this is for updating IsModified property (keep eye on ContentModified)
            ((BindingList<ITreeNodeVm>)Children).ListChanged += _children_ListChanged;
        }

        #endregion Constructors

        #region Properties

        protected bool IsLoaded
        {
            // A null list counts as not loaded. An empty list counts as loaded. A list holding
            // only the placeholder counts as not loaded.
            get { return (_children != null && (_children.Count != 1 || _children[0] != DummyChild)); }
        }
        public Type ObjectType { get; set; }

        public object ObjectInfo { get; set; }

        public TreeNodeVm GetAncestor(Type objType)
        {
            TreeNodeVm ancestor = null;
            TreeNodeVm nodevm = this;
            // Walks all the way to the root, so the topmost matching ancestor wins. It stops early
            // at a parent that is not a TreeNodeVm, and returns null if nothing matches.
            while (nodevm.Parent != null)
            {
                nodevm = nodevm.Parent as TreeNodeVm;

                if (nodevm == null)
                    break;

                if ((nodevm.ObjectType != null) && (nodevm.ObjectType == objType))
                {
                    ancestor = nodevm;
                    //Multiple units can be created in Hardware, in this case don't break until you find a root unit node
                    //Topmost method node will be assigned as Ancestor in this case
                }
            }
            return ancestor;
        }
        protected void LoadGrandChildren()
        {
            // Passing false asks each child to load its own children eagerly.
            var lazyLoadGrandChildren = false;

            foreach (var item in Children)
                (item as TreeNodeVm).LoadChildren(lazyLoadGrandChildren);
        }

        private void _children_ListChanged(object sender, ListChangedEventArgs e)
        {
            OnPropertyChanged("IsModified");
        }

        #endregion Properties

        #region ITreeNodeVm Members

        /// <summary>
        /// Gets or sets the text (to be) displayed for the item in the tree.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set
            {
                if (_text != value)
                {
                    _text = value;
                    OnPropertyChanged("Text");
                }
            }
        }      

        /// <summary>
        /// Gets/sets whether the user can select the item in the tree.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (value != _isEnabled)
                {
                    _isEnabled = value;
                    OnPropertyChanged("IsEnabled");
                }
            }
        }   

        /// <summary>
        /// Gets/sets the tree node visibility value
        /// </summary>
        public Visibility Visibility
        {
            // The default field value is Visibility.Visible, because it is the enum's zero value.
            get { return _visibility; }
            set
            {
                if (value != _visibility)
                {
                    _visibility = value;
                    OnPropertyChanged("Visibility");
                }
            }
        }

        /// <summary>
        /// Gets/sets whether this item is currently selected in the tree.
        /// </summary>
        public virtual bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;

                    if (_isSelected)
                    {
                        // Only selecting, not deselecting, hides the other content views and
                        // changes the default method.
                        IAppNavService appNavService = ServiceManager.GetAppNavService();
                        appNavService.HideAllNavigationContentViews();

                        Method objMethod = this.ObjectInfo as Method;
                        if (objMethod == null)
                        {
                            // Falls back to the topmost Method ancestor. That ancestor is used
                            // only if its ObjectInfo is a Method.
                            TreeNodeVm ancestor = GetAncestor(typeof(Method));
                            if (ancestor != null)
                            {
                                objMethod = ancestor.ObjectInfo as Method;
                            }

                        }
                        if (objMethod != null)
                        {
                            GcApplication parentApp = AnalyzerContext.GetParentApplication(objMethod);
                            // The default method is set before IsSelected is raised, so listeners
                            // already see the new default.
                            parentApp.DefaultMethod = objMethod;
                        }

                    }

                    OnPropertyChanged("IsSelected");
                }
            }
        }

        /// <summary>
        /// Gets/sets whether this item is currently expanded in the tree.
        /// </summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (value != _isExpanded)
                {
                    _isExpanded = value;
                    OnPropertyChanged("IsExpanded");
                }


                // Runs on every set, even an unchanged one, so setting true always re-expands the
                // whole ancestor chain.
                if (_isExpanded == true && Parent != null)
                {
                    Parent.IsExpanded = true;
                }

                // Runs on every set, collapse included, while the list is null or holds only the
                // placeholder.
                if (!IsLoaded)
                {
                    LoadChildren(null);
                }
            }
        }


        /// <summary>
        /// Gets whether any child of this item has been modified.
        /// </summary>
        public virtual bool IsModified
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the Id for the item in the tree.
        /// </summary>
        public virtual string NodeId
        {
            get { return _path; }
        }

        public object NodeArgument
        {
            get { return _nodeArgument; }
            set { _nodeArgument = value; }
        }

        public virtual ContextMenu ContextMenu
        {
            get { return _contextMenu; }
        }

        /// <summary>
        /// Gets the parent tree item or null if it is at the root.
        /// </summary>
        public ITreeNodeVm Parent { get; private set; }

        /// <summary>
        /// Gets the items (if any) contained by this item.
        /// </summary>
        public IList<ITreeNodeVm> Children
        {
            get
            {
                // Created on first access, including after Dispose. A list recreated that way has
                // no ListChanged handler.
                if (_children == null)
                    _children = new BindingList<ITreeNodeVm>();

                return _children;
            }
        }

        /// <summary>
        /// Loads the children immediately contained by this item.
        /// </summary>
        public virtual void LoadChildren(bool? lazyLoadGrandChildren)
        {
        }

        /// <summary>
        /// Returns a value indicating whether the item's text contains the value specified.
        /// </summary>
        /// <param name="text">The text to search on.</param>
        /// <returns>True if it is found, otherwise false.</returns>
        public bool ContainsText(string text)
        {
            // An empty search or empty node text never matches.
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(Text)) return false;

            // Case-insensitive substring match under invariant culture, so "oven" matches "Column
            // Oven".
            return (this.Text.IndexOf(text, StringComparison.InvariantCultureIgnoreCase) > -1);
        }

        public virtual bool Delete(bool confirm)
        {
            //By default no delete action is possible.
            return false;
        }
        #endregion ITreeNodeVm Members

        #region INotifyPropertyChanged Members 

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion INotifyPropertyChanged Members

        #region IDisposable Members

        protected bool _isDisposed = false;
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this._isDisposed)
            {
                try
                {
                    if (disposing)
                    {
                        if (_children != null)
                        {
                            // Unsubscribing before Clear keeps the reset from raising IsModified
                            // during disposal.
                            _children.ListChanged -= _children_ListChanged;
                            _children.Clear();
                            _children = null;
                        }

                        // Free other state (managed objects).
                        System.GC.SuppressFinalize(this);
                    }
                }
                catch (Exception)
                {
                    // On failure the flag stays false and the exception is rethrown, so a later
                    // Dispose tries again.
                    this._isDisposed = false;
                    throw;
                }
            }
            // Reached only when nothing threw. Repeated calls after success do nothing.
            this._isDisposed = true;
        }
        #endregion
    }
}
