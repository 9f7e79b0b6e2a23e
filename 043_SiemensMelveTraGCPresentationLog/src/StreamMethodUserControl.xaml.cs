using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for StreamMethodUserControl.xaml
    /// </summary>
     public partial class StreamMethodUserControl : UserControl
    {
        public StreamMethodUserControl()
        {
            this.InitializeComponent();
        }

     }

    /// <summary>
    /// StreamMethodVM
    /// </summary>
      internal class StreamMethodUserControlVM : GcMasterDetailVM<GcStreamMethod>
     {
        #region DelegateCommands

        /// <summary>
        /// Gets the move sample now delegate command object.
        /// </summary>
        /// <value>The move sample now delegate command object.</value>
        public DelegateCommand MoveNowCommand { get; private set; }

        /// <summary>
        /// Gets the force move sample now delegate command object.
        /// </summary>
        /// <value>The force move sample now delegate command object.</value>
        public DelegateCommand ForceMoveNowCommand { get; private set; }

        /// <summary>
        /// Gets the transmit now delegate command object.
        /// </summary>
        /// <value>The transmit now delegate command object.</value>
        public DelegateCommand TransmitNowCommand { get; private set; }

        /// <summary>
        /// Gets the log now delegate command object.
        /// </summary>
        /// <value>The log now delegate command object.</value>
        public DelegateCommand LogNowCommand { get; private set; }

        /// <summary>
        /// Gets the delete delegate command object.
        /// </summary>
        /// <value>The delete delegate command object.</value>
        public DelegateCommand DeleteStreamMethodCommand { get; private set; }
        #endregion

        #region Methods

        /// <summary>
        /// Parameterless constructor of VM.
        /// </summary>
        public StreamMethodUserControlVM()
        {
            // The grid view is built before the commands exist, so EvaluateCurrentItem null-checks
            // each command before re-querying it.
            this.InitDgcv();
            // * Delete Commandobject and Assigment
            // ***************************************************************
            this.DeleteStreamMethodCommand = new DelegateCommand(delegate(object x)
            {
                // Nothing is removed unless the grid's source is a GcStreamMethodList and an item
                // is current.
                var collection = this.CollectionView.SourceCollection as GcStreamMethodList;

                if ((collection != null) && (this.Current != null))
                {
                    collection.Remove(this.Current);
                }
            },
            delegate(object x)
            {
                // A stream method that reports itself as referenced cannot be deleted, and neither
                // can anything when no application or item is selected.
                if ((this.CurrentApplication != null) && (this.Current != null))
                {
                    if (this.Current.IsReferenced())
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            });

            // * MoveNowCommand Command and Assigment
            // ***************************************************************
            this.MoveNowCommand = new DelegateCommand(delegate(object x)
            {
                if ((this.CurrentApplication != null) && (this.Current != null))
                {
                    // The four immediate-action commands share one guard and pass the
                    // application's parent analyzer; they differ only in the command type sent.
                    GcStreamMethodCommand.Execute(this.CurrentApplication.ParentAnalyzer, this.Current, StreamMethodCommandType.MoveNow);
                }
            },
            delegate(object x)
            {
                // ReSharper disable once ConvertIfStatementToReturnStatement
                if ((this.CurrentApplication != null) && (this.Current != null))
                {
                    return true;
                }
                return false;
            });

            // * ForceMoveNowCommand Command and Assigment
            // ***************************************************************
            this.ForceMoveNowCommand = new DelegateCommand(delegate(object x)
            {
                if ((this.CurrentApplication != null) && (this.Current != null))
                {
                    GcStreamMethodCommand.Execute(this.CurrentApplication.ParentAnalyzer, this.Current, StreamMethodCommandType.ForceMoveNow);
                }
            },
            delegate(object x)
            {
                // ReSharper disable once ConvertIfStatementToReturnStatement
                if ((this.CurrentApplication != null) && (this.Current != null))
                {
                    return true;
                }
                return false;
            });

            // * TransmitNowCommand Command and Assigment
            // ***************************************************************
            this.TransmitNowCommand = new DelegateCommand(delegate(object x)
            {
                if ((this.CurrentApplication != null) && (this.Current != null))
                {
                    GcStreamMethodCommand.Execute(this.CurrentApplication.ParentAnalyzer, this.Current, StreamMethodCommandType.TransmitNow);
                }
            },
            delegate(object x)
            {
                // ReSharper disable once ConvertIfStatementToReturnStatement
                if ((this.CurrentApplication != null) && (this.Current != null))
                {
                    return true;
                }
                return false;
            });

            // * LogNowCommand Command and Assigment
            // ***************************************************************
            this.LogNowCommand = new DelegateCommand(delegate(object x)
            {
                if ((this.CurrentApplication != null) && (this.Current != null))
                {
                    GcStreamMethodCommand.Execute(this.CurrentApplication.ParentAnalyzer, this.Current, StreamMethodCommandType.LogNow);
                }
            },
            delegate(object x)
            {
                // ReSharper disable once ConvertIfStatementToReturnStatement
                if ((this.CurrentApplication != null) && (this.Current != null))
                {
                    return true;
                }
                return false;
            });
        }

        /// <summary>
        /// Evaluate current item.
        /// </summary>
        /// <param name="arg">The argument.</param>
        protected override void EvaluateCurrentItem(EvaluateCurrentItemArgument arg)
        {
            // Every command's CanExecute depends on Current, so all buttons are re-queried
            // whenever the current item is evaluated.
            base.EvaluateCurrentItem(arg);

            if (this.MoveNowCommand != null)
            {
                this.MoveNowCommand.RaiseCanExecuteChanged();
            }

            if (this.ForceMoveNowCommand != null)
            {
                this.ForceMoveNowCommand.RaiseCanExecuteChanged();
            }

            if (this.TransmitNowCommand != null)
            {
                this.TransmitNowCommand.RaiseCanExecuteChanged();
            }

            if (this.LogNowCommand != null)
            {
                this.LogNowCommand.RaiseCanExecuteChanged();
            }

            if (this.DeleteStreamMethodCommand != null)
            {
                this.DeleteStreamMethodCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Initializes the dgcv.
        /// </summary>
        public void InitDgcv()
        {
            var myDgcv = new Xceed.Wpf.DataGrid.DataGridCollectionViewSource();

            // Current and ProgramList are cleared first, so nothing from the previous application
            // survives when there is no application now.
            this.Current = null;
            this.ProgramList = null;

            if (this.CurrentApplication != null)
            {
                myDgcv.Source = this.CurrentApplication.StreamMethodList;
                // The program list is filtered by application id, so it must be rebuilt for each
                // application.
                this.ProgramList = this.BuildProgramList();
            }
            else
            {
                myDgcv.Source = null;
            }

            this.InitDgcv(myDgcv);
        }

        /// <summary>
        /// Evaluates the hosts when the analyze changes
        /// </summary>
        protected override void OnAnalyzerChanged()
        {
            // HostList is rebuilt on every read from the analyzer's host settings, so raising the
            // change is enough to make bindings fetch the new hosts.
            base.OnAnalyzerChanged();
            // ReSharper disable once ExplicitCallerInfoArgument
            this.OnPropertyChanged("HostList");
        }

        /// <summary>
        /// Evaluates the state of the application changed.
        /// </summary>
        protected override void OnApplicationChanged()
        {
            base.OnApplicationChanged();
            // A new application means a new stream method list, so the grid view and program list
            // are rebuilt.
            this.InitDgcv();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the host list.
        /// </summary>
        /// <value>The host list.</value>
        public IList<IdValuePair<string, string>> HostList
        {
            get
            {
                var fieldList = new List<IdValuePair<string, string>>();

                // The leading empty pair lets a stream method select no host. It is always
                // present, even with no analyzer.
                fieldList.Add(new IdValuePair<string, string>(string.Empty, string.Empty));

                if (this.CurrentAnalyzer != null)
                {
                    foreach (var host in this.CurrentAnalyzer.HostSettingList)
                    {
                        // Ids are turned into strings to match the empty entry's key type; hosts
                        // with ids 3 and 5 give the keys "", "3" and "5".
                        var newPair = new IdValuePair<string, string>(host.Id.ToString(), host.Name);

                        fieldList.Add(newPair);
                    }
                }

                return fieldList;
            }
        }

        /// <summary>
        /// Gets or sets the program list.
        /// </summary>
        /// <value>The program list.</value>
        public IList<IdValuePair<string, string>> ProgramList
        {
            get 
            { 
                return this._programList;  
            }

            set 
            {
                // ReSharper disable once ExplicitCallerInfoArgument
                this.SetField(ref this._programList, value, "ProgramList"); 
            }
        }

        private IList<IdValuePair<string, string>> _programList;

        /// <summary>
        /// Builds the list of programs belonging to the current application.
        /// </summary>
        /// <returns>The program list.</returns>
        public IList<IdValuePair<string, string>> BuildProgramList()
        {
            // Holds only the empty entry when there is no application.
            var fieldList = new List<IdValuePair<string, string>>();

            fieldList.Add(new IdValuePair<string, string>(string.Empty, string.Empty));
            if (this.CurrentApplication != null)
            {
                // Requires CurrentAnalyzer to be set whenever CurrentApplication is.
                foreach (var field in this.CurrentAnalyzer.ProgramList)
                {
                    // Only programs belonging to the current application are offered; programs of
                    // other applications on the same analyzer are left out.
                    if (field.ApplicationId == this.CurrentApplication.Id)
                    {
                        var newPair = new IdValuePair<string, string>(field.Id.ToString(), field.Name);

                        fieldList.Add(newPair);
                    }
                }
            }

            return fieldList;
        }
        #endregion
    }
}
