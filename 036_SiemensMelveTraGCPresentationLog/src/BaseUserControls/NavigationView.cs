/*
 * Holds one navigation tree for a view: a caption, id, view type, category and a list of top-level
 * steps whose nodes form a tree through Children and Parent. The current position is kept as a
 * slash-separated path of node ids, CurrentLogicalPath, which FindPath resolves back to a node.
 * Selecting a node expands its ancestors, clears the old selection, stores the new path and marks
 * the node selected. Each change of the path publishes a request to end editing and, when SaveAll
 * can run, asks the user to save all or undo. Init clears the selection and restores the stored
 * path, or falls back to the first step.
 */
namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Input;
    using System.Linq;

    using Unity;

    using Siemens.MelveTra.GC.CommonUtilities;

    using Siemens.MelveTra.GC.PresentationLogic.UiBase;

    using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls.Properties;

    using Microsoft.Practices.Composite.Presentation.Commands;

    public class NavigationView : INPC, INavigationView
    {
        //##########################################################################################################################
#region Caption

        private string _caption;
        public string Caption { get => _caption; set => SetField(ref _caption, value, "Caption"); }

#endregion

#region Id

        private int _id;
        public int Id { get => _id; set => SetField(ref _id, value, "Id"); }

#endregion

#region Steps

        private ObservableCollection<ITreeNodeVm> _steps;
        public ObservableCollection<ITreeNodeVm> Steps { get => _steps; set => SetField(ref _steps, value, "Steps"); }

#endregion

#region CurrentLogicalPath

        private string _currentLogicalPath;

        public string CurrentLogicalPath
        {
            get => _currentLogicalPath;
            set
            {
                // SetField returns whether the value changed, so the end-edit request and save
                // prompt run only then; assigning the same path again does nothing.
                bool modified = SetField(ref _currentLogicalPath, value, "CurrentLogicalPath");
                
                if (modified)
                {
                    OnCurrentLogicalPathChanged();
                }
            }
        }

        /// <summary>
        /// Goes through the CurrentLogicalPath setter, so storing a different path triggers the
        /// same change handling as any other assignment.
        /// </summary>
        public void StoreCurrentPath(ITreeNodeVm step)
        {
            CurrentLogicalPath = step.GetCompletePath();
        }

        /// <summary>
        /// Resolves the stored path back to a node each time it is read; yields null when the path
        /// is empty or does not resolve.
        /// </summary>
        public string CurrentNodeId
        {
            get
            {
                ITreeNodeVm node = FindPath(CurrentLogicalPath);

                if (node != null)
                {
                    return node.NodeId;
                }

                return null;
            }
        }

        public NavigationViewType ViewType { get => _viewType; set => SetField(ref _viewType, value, "ViewType"); }

        #endregion
        //##########################################################################################################################
        public NavigationView(string caption, int viewId, KnownViewTypes category, NavigationViewType viewType,
            ICommand activateCommand, ICommand deactivateCommand, object commandParameter)
        {
            // Steps is created before anything else, so the Add methods and the searches never see
            // a null list.
            Steps = new ObservableCollection<ITreeNodeVm>();

            Caption = caption;
            Id = viewId;
            ViewType = viewType;
            this._viewCategory = category;
        }
        //==========================================================================================================================
        public void AddNavigationNode(ITreeNodeVm parent, string logicalPath, string caption, Type pageType)
        {
            // The new step is appended to the top-level Steps list whatever parent is given;
            // parent is only handed to the step itself.
            NavigationStep step = new NavigationStep(parent, logicalPath, caption, pageType);

            Steps.Add(step);
        }
        //==========================================================================================================================
        public void AddNavigationNode(ITreeNodeVm parent, string logicalPath, string caption, ICommand nodeCommand)
        {
            // This overload builds the step without a page type and attaches a command to it
            // instead.
            NavigationStep step = new NavigationStep(parent, logicalPath, caption);

            step.NodeCommand = nodeCommand;

            Steps.Add(step);
        }
        //==========================================================================================================================
        public void ForceCurrentLogicalPathChanged()
        {
            // Runs the change handling even when the path has not changed, which the property
            // setter alone never does.
            OnCurrentLogicalPathChanged();
        }
        //==========================================================================================================================
        protected virtual void OnCurrentLogicalPathChanged()
        {
            this.CS3Trace();

            IUnityContainer unityContainer = UnityProvider.Container;

            if (unityContainer != null)
            {
                // The end-edit request is published before SaveAll's CanExecute is queried, so any
                // handler that commits pending edits has done so by the time the check runs.
                Microsoft.Practices.Composite.Events.IEventAggregator evtAggregator;
                evtAggregator = unityContainer.Resolve<Microsoft.Practices.Composite.Events.IEventAggregator>();
                RequestEndEditEvent reqDeEditEvent = evtAggregator.GetEvent<RequestEndEditEvent>();
                reqDeEditEvent.Publish(new object());
            }

            bool res = BaseCompositeCommands.SaveAllCommand.CanExecute(null);

            // The user must choose: OK saves everything, Cancel runs the global undo. The path has
            // already been stored either way.
            if (res)
            {
                MessageBoxResult boxResult = MessageBox.Show(WindowContextHelper.GetShell(),
                        MessageBuilder.BuildMessage("steMessage_SaveAll_OkToSave"),
                    MessageBuilder.BuildMessage("steMessage_SaveAll_Header"),
                    MessageBoxButton.OKCancel);

                if (boxResult == MessageBoxResult.OK)
                {
                    BaseCompositeCommands.SaveAllCommand.Execute(null);
                }
                else
                {
                    BaseCompositeCommands.GlobalUndoCommand.Execute(null);
                }
            }
        }
        //==========================================================================================================================
        public void ClearSelection()
        {
            IList<ITreeNodeVm> steps = Steps;
            ClearSelectionRecursive(steps);
        }
        //==========================================================================================================================
        private void ClearSelectionRecursive(IList<ITreeNodeVm> nodes)
        {
            // Depth-first walk: the first selected node found is cleared and the walk ends there.
            // Children of collapsed nodes are not visited.
            foreach (ITreeNodeVm node in nodes)
            {
                if (node.IsSelected)
                {
                    node.IsSelected = false;
                    return;
                }

                if (node.IsExpanded)
                {
                    ClearSelectionRecursive(node.Children);
                }
            }
        }

        //##########################################################################################################################
        public ITreeNodeVm FindNode(string nodeId)
        {
            // Null ids yield null. Ids containing '/' are rejected with NotSupportedException, so
            // only single node ids, not paths, are accepted here.
            if (nodeId == null)
            {
                return null;
            }

            if (nodeId.Contains('/'))
            {
                throw new NotSupportedException("Not supported anymore. " + nodeId);
            }

            // A plain id is looked up anywhere in the tree by FindUniqueElement.
            ITreeNodeVm node = FindUniqueElement(nodeId);

            if (node != null)
            {
                return node;
            }

            return null;
        }
        //==========================================================================================================================
        public void ResetCurrentPath()
        {
            // Reselects the node at the stored path. If the path is empty or no longer resolves,
            // the first top-level step is selected instead, without updating CurrentLogicalPath.
            ITreeNodeVm node = FindPath(CurrentLogicalPath);

            if (node != null)
            {
                SelectNode(node);
            }
            else
            {
                SelectFirstNode();
            }
        }
        //==========================================================================================================================
        private ITreeNodeVm FindPath(string path)
        {
            // Null or empty paths resolve to nothing, without logging.
            if ((path == null) || (path.Length == 0))
            {
                return null;
            }

            try
            {
                // For "A/B", the loop finds the top-level step whose NodeId is "A", then searches
                // its Children for "B" and returns that node, since it is the last element.
                string[] pathElements = path.Split('/');
                IList<ITreeNodeVm> nodes = this.Steps;

                int num = 0;
                foreach (string pathElem in pathElements)
                {
                    // First throws when no node on the current level has the id; the catch logs it
                    // and the method returns null.
                    ITreeNodeVm step = nodes.First<ITreeNodeVm>(tn => tn.NodeId == pathElem);

                    if (num == (pathElements.Count() - 1))
                    {
                        return step;
                    }

                    nodes = step.Children;
                    num++;
                }
            }
            catch (Exception e)
            {
                this.CS3Trace().Error(Msg => e.Message, Path => path);
            }

            return null;
        }
        //==========================================================================================================================
        public ITreeNodeVm FindUniqueElement(string nodeId)
        {
            try
            {
                // The first pass searches the whole tree without touching expansion state. The
                // second pass, with expansion enabled, runs only if the first finds nothing.
                foreach (ITreeNodeVm step in Steps)
                {
                    ITreeNodeVm result = FindUniqueImpl(nodeId, step, false);

                    if (result != null)
                    {
                        return result;
                    }
                }

                foreach (ITreeNodeVm step in Steps)
                {
                    ITreeNodeVm result = FindUniqueImpl(nodeId, step, true);

                    if (result != null)
                    {
                        return result;
                    }
                }
            }
            catch (Exception e)
            {
                this.CS3Trace().Error(Msg => e.Message, Path => nodeId);
            }

            return null;
        }
        //==========================================================================================================================
        private ITreeNodeVm FindUniqueImpl(string nodeId, ITreeNodeVm node, bool doExpand)
        {
            // Depth-first: the node itself is tested before its children, and children are walked
            // whether or not the node is expanded.
            if (nodeId.Equals(node.NodeId))
            {
                return node;
            }

            bool expState = node.IsExpanded;

            if (!expState)
            {
                // In the expanding pass, a collapsed node is set expanded while its children are
                // searched.
                if (doExpand)
                {
                    node.IsExpanded = true;
                }
            }

            foreach (ITreeNodeVm step in node.Children)
            {
                ITreeNodeVm result = FindUniqueImpl(nodeId, step, doExpand);

                if (result != null)
                {
                    // The original expansion state is put back on every exit, match or not, so
                    // IsExpanded ends as the search found it.
                    node.IsExpanded = expState;
                    return result;
                }
            }

            node.IsExpanded = expState;
            return null;
        }
        //==========================================================================================================================
        public void SelectNode(ITreeNodeVm node)
        {
            try
            {
                // Walks up through Parent and expands every collapsed ancestor of the node.
                ITreeNodeVm parentNode = node;

                while (parentNode != null)
                {
                    parentNode = parentNode.Parent;

                    if ((parentNode != null) && (parentNode.IsExpanded == false))
                    {
                        parentNode.IsExpanded = true;
                    }
                }

                // The old selection is cleared while CurrentLogicalPath still points to it.
                // Setting the path afterwards runs the end-edit request and save prompt before the
                // new node is marked selected.
                UnselectCurrentNode();
                CurrentLogicalPath = node.GetCompletePath();

                if (node != null)
                {
                    node.IsSelected = true;
                }
            }
            catch (Exception e)
            {
                // On any failure, the error is logged and the first top-level step is selected as
                // a fallback.
                this.CS3Trace().Error(Msg => e.Message, Node => node.NodeId);

                SelectFirstNode();
            }
        }
        //==========================================================================================================================
        private void UnselectCurrentNode()
        {
            if (CurrentLogicalPath != null)
            {
                ITreeNodeVm node = FindPath(CurrentLogicalPath);

                if (node != null)
                {
                    node.IsSelected = false;
                }
            }
        }

        //==========================================================================================================================
        private void SelectFirstNode()
        {
            // Only sets IsSelected; CurrentLogicalPath is left unchanged. With no steps, nothing
            // happens.
            ITreeNodeVm node = Steps.FirstOrDefault();

            if (node != null)
            {
                node.IsSelected = true;
            }
        }
        //==========================================================================================================================
        public string GetFirstNodeId()
        {
            // Returns null when there are no top-level steps.
            ITreeNodeVm node = Steps.FirstOrDefault();

            if (node != null)
            {
                return node.NodeId;
            }

            return null;
        }
        //==========================================================================================================================
        #region Initialize ViewModel
        //==========================================================================================================================
        public void Init()
        {
            // The selection is cleared first, so the earlier selection does not remain alongside
            // the node that ResetCurrentPath selects.
            ClearSelection();
            ResetCurrentPath();
        }
        #endregion
        //##########################################################################################################################
        #region Get

        private NavigationViewType _viewType;
        protected KnownViewTypes _viewCategory;

        //==========================================================================================================================
        public virtual bool ShowNavigationBar { get { return true; } }

        /// <summary>
        /// Returns the category passed to the constructor, unless a subclass has changed the
        /// protected field.
        /// </summary>
        public KnownViewTypes GetViewCategory()
        {
            return this._viewCategory;
        }
        #endregion
    }
}
