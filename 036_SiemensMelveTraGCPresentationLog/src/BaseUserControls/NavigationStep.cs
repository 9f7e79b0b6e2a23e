/*
 * A tree-node view model for a navigation tree: it holds a caption, a node id taken from a logical
 * path, child nodes and selection, expansion and enable flags, and raises PropertyChanged for most
 * of them through SetField. Each construction runs InitNavigationStep, which attaches a default
 * command resolved from the Unity container, and that command's CanExecute result drives
 * IsEnabled. Activate runs the command with NodeArgument. CreateInstance builds the content
 * element by reflection from ContentElementType, which must already be set.
 */
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Microsoft.Practices.Composite.Events;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System;
using System.Reflection;
using Microsoft.Practices.Composite.UnityExtensions;
using Unity;
using System.Windows.Input;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    public class NavigationStep : INavigationStep
    {
        /// <summary>
        /// Parameter signature that CreateInstance looks for first: a constructor taking a single
        /// IEventAggregator.
        /// </summary>
        private readonly Type[] EventAggregatorTypes = new[] { typeof(IEventAggregator) };

        private string _rawCaption;
        private string _text;
        private bool _isAlive;
        private Type _contentElementType;
        private FrameworkElement _contentElementInstance;
        private string _logicalPath;
        private int _sortIndex;
        private IList<ITreeNodeVm> _children;
        private bool _isSelected;
        private bool _isExpanded;
        private bool _isEnabled;
        private ICommand _nodeCommand;
        private bool _hasDummyChild;
        private ITreeNodeVm _parent;

  
           public virtual string  Text { get { return _text; }
                                      // Private, so only InitNavigationStep sets it; the
                                      // untranslated caption is kept in _rawCaption and the result
                                      // of MessageBuilder.BuildMessage, given the raw caption as
                                      // both arguments, becomes the displayed text.
                                      private set { 
                                                    _rawCaption = value;
                                                      // translate text
                                                      var translated = MessageBuilder.BuildMessage(_rawCaption, _rawCaption);
                                                      _text = translated;
                                                  }
                                     } 

        /// <summary>
        /// Skips translation, so Text and the raw caption become equal; no PropertyChanged is
        /// raised, so bound views keep showing the old text.
        /// </summary>
        public void SetRawCaption(string rawCaption)
        {
            _rawCaption = rawCaption;
            _text = rawCaption;
        }
        public string GetRawCaption()
        {
            return _rawCaption;
        }


        /// <summary>
        /// Backed by _isAlive; within this class only Activate sets it, and only to true.
        /// </summary>
        public bool IsActive { get { return _isAlive; } set {this.SetField<bool>(ref _isAlive, value, "IsActive"); } }

        public Type ContentElementType { get { return _contentElementType; } set {this.SetField<Type>(ref _contentElementType, value, "ContentElementType"); } }
 
        public FrameworkElement ContentElementInstance
        {
            get
            {
                return _contentElementInstance;
            }
            set
            {
                this.SetField<FrameworkElement>(ref _contentElementInstance, value, "ContentElementInstance");
            }
        }

        /// <summary>
        /// Read-only: the logical path passed at construction, also used by ToString.
        /// </summary>
        public virtual string  NodeId { get { return _logicalPath; } }

        public int SortIndex { get { return _sortIndex; } set { this.SetField<int>(ref _sortIndex, value, "SortIndex"); } }

        public virtual IList<ITreeNodeVm> Children { get { return _children; } }

        /// <summary>
        /// Children is exposed as IList, but the instance is an ObservableCollection, so additions
        /// and removals notify bound views.
        /// </summary>
        private void SetChildren(ObservableCollection<ITreeNodeVm> value) {  _children = value; }

        public virtual bool IsSelected { get {return _isSelected;} set{this.SetField<bool>(ref _isSelected, value, "IsSelected");} } 

        public virtual bool IsExpanded { get { return _isExpanded; } set { this.SetField<bool>(ref _isExpanded, value, "IsExpanded"); } }

        public virtual bool IsEnabled{  get {  return _isEnabled; }  set { this.SetField<bool>(ref _isEnabled, value, "IsEnabled"); }} 

        /// <summary>
        /// IsEnabled is assigned after InitNavigationStep and so replaces the CanExecute result
        /// taken when the command was attached: a step is enabled exactly when userControlType is
        /// non-null, until the command's CanExecuteChanged fires again.
        /// </summary>
        public NavigationStep(ITreeNodeVm parent, string logicalPath, string caption, Type userControlType)
        {
            InitNavigationStep(parent, logicalPath, caption);
            this.ContentElementType = userControlType;

            if (userControlType != null)
            {
                this.IsEnabled = true;
            }
            else
            {
                this.IsEnabled = false;
            }
        }

        public NavigationStep(string logicalPath, string caption, Type userControlType)
        {
            InitNavigationStep(null, logicalPath, caption);
            this.ContentElementType = userControlType;
            if (userControlType != null)
            {
                this.IsEnabled = true;
            }
            else
            {
                this.IsEnabled = false;
            }
        }

        /// <summary>
        /// Without a control type, ContentElementType stays null and IsEnabled comes only from the
        /// default command's CanExecute.
        /// </summary>
        public NavigationStep(string logicalPath, string caption) 
        {
            InitNavigationStep(null, logicalPath, caption);
        }

        public NavigationStep(ITreeNodeVm parent, string logicalPath, string caption)
        {
            InitNavigationStep(parent, logicalPath, caption);
        }

        /// <summary>
        /// The order matters: NodeArgument must exist before NodeCommand is assigned, because the
        /// NodeCommand setter immediately calls CanExecute with it. SortIndex defaults to 1000.
        /// </summary>
        private void InitNavigationStep(ITreeNodeVm parent, string logicalPath, string caption)
        {
            this.Text = caption;
            this.ContentElementType = null;
            this.SortIndex = 1000;
            this.SetChildren(new ObservableCollection<ITreeNodeVm>());
            this.Parent = parent;
            _logicalPath = logicalPath;
            this.IsEnabled = true;
            this.NodeArgument = new NavigationStepArgument(this,null);
            // A NavigationStepHandler is resolved for every step built, and its default command
            // becomes this step's command.
            var handler = UnityProvider.Container.Resolve<NavigationStepHandler>();
            this.NodeCommand = handler.NavigationStepDefaultCommand;
        }

        public virtual void Evaluate()
        {
            return;
        }

        /// <summary>
        /// Get/Set Arguments used to Pass to the NodeCommand 
        /// </summary>
        public object NodeArgument { get; set; }

        /// <summary>
        /// Get/Set Command to execute if the Node is selected 
        /// </summary>
        public ICommand NodeCommand 
        {
            get
            {
                return this._nodeCommand;
            }
            set
            {
                // Detaching from the previous command keeps its CanExecuteChanged from updating
                // this node after it has been replaced; assigning the same command again leaves a
                // single subscription.
                if (this._nodeCommand != null)
                {
                    this._nodeCommand.CanExecuteChanged -= new EventHandler(this.NodeCommand_CanExecuteChanged);
                }

                this._nodeCommand = value;
                if (this._nodeCommand != null)
                {
                    this.IsEnabled = this._nodeCommand.CanExecute(this.NodeArgument);
                    this._nodeCommand.CanExecuteChanged += new EventHandler(this.NodeCommand_CanExecuteChanged);
                }
                else
                {
                    // With no command the node can't run anything, so it is disabled.
                    this.IsEnabled = false;
                }
            }
        }
 
        /// <summary>
        /// Keeps IsEnabled in step with the command whenever the command reports that its
        /// executability changed.
        /// </summary>
        private void NodeCommand_CanExecuteChanged(object sender, EventArgs e)
        {
            this.IsEnabled = this.NodeCommand.CanExecute(this.NodeArgument);
        }

        public virtual bool HasDummyChild{get{return _hasDummyChild;} set{_hasDummyChild = value; } }

        public virtual bool IsModified{get { return false; }}

        public virtual ITreeNodeVm Parent
        {
            get { return this._parent; }
            set { this.SetField<ITreeNodeVm>(ref _parent, value, "Parent"); }
        }

        public virtual ContextMenu ContextMenu { get { return null; } }
 
        /// <summary>
        /// Loads nothing itself; it only forwards the flag to each direct child, so a node with no
        /// children does nothing.
        /// </summary>
        public void LoadChildren(bool? loadGrandChildren)
        {
            foreach (ITreeNodeVm child in this.Children)
            {
                child.LoadChildren(loadGrandChildren);
            }
            return;
        }

        // activation of the navigation step
        public virtual void Activate()
        {
            // The connection state is tested first, then the step is marked active, and only then
            // is the command executed with NodeArgument.
            ContextMediator.Instance.TestConnectionState(true);
            this.IsActive = true;
            if(this.NodeCommand != null) this.NodeCommand.Execute(this.NodeArgument);  
        }

        /// <summary>
        /// Case-insensitive, culture-invariant substring search on the translated text: Text
        /// "Device Settings" with "settings" gives true, and a null or empty search string or
        /// caption always gives false.
        /// </summary>
        public bool ContainsText(string text)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty (this.Text))
            {
                return false;
            }

            return (this.Text.IndexOf(text, StringComparison.InvariantCultureIgnoreCase) > -1);
        }

        public virtual bool Delete(bool confirm)
        {
            return false;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Returns false and raises nothing when the default equality comparer finds the values
        /// equal; otherwise it stores the value and raises PropertyChanged with the given name.
        /// </summary>
        protected bool SetField<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        // displays node id as default return value
        public override string ToString()
        {
            return NodeId;
        }

        public Visibility Visibility
        {
            get { return Visibility.Visible; }
        }


        /// <summary>
        /// Requires ContentElementType to be non-null, or GetConstructor throws. A constructor
        /// taking IEventAggregator is preferred, then a parameterless one, then a bare
        /// FrameworkElement. The "as" cast leaves the instance null when the built object isn't a
        /// FrameworkElement.
        /// </summary>
        internal void CreateInstance()
        {
            var transparentTypeConstructor = ContentElementType.GetConstructor(EventAggregatorTypes);
            if (transparentTypeConstructor != null)
            {
                var transparentType = UnityContainerHelper.TryResolve<IEventAggregator>(UnityProvider.Container);
                // If no event aggregator can be resolved, the method returns without building
                // anything, so ContentElementInstance keeps its earlier value.
                if (null == transparentType) return;
                var args = new object [] { transparentType };
                ContentElementInstance = transparentTypeConstructor.Invoke(args) as FrameworkElement;
            }
            else
            {
                var emptyTypeConstructor = ContentElementType.GetConstructor(Type.EmptyTypes);
                if (emptyTypeConstructor != null)
                {
                    ContentElementInstance = emptyTypeConstructor.Invoke(null) as FrameworkElement;
                }
                else
                {
                    // Fallback for types with neither supported constructor: a bare
                    // FrameworkElement, so the step still gets an element.
                    ContentElementInstance = new FrameworkElement();
                }
            }
        }
    }
}
