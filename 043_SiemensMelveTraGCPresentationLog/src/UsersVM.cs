/*
 * View model for the master-detail grid of users on the current analyzer. InitDgcv fetches a fresh
 * GcUserList for the current analyzer, stores it in UserList and wraps it in a
 * DataGridCollectionViewSource for the base class. It runs on construction, on analyzer change and
 * after delete, save and undo. Four DelegateCommands cover add, delete, save and undo. Each
 * command's can-execute test combines GcAuthorizationRules checks with the state of the analyzer,
 * the list or the selection, and EvaluateAuthorization and EvaluateSelectionChanged raise
 * CanExecuteChanged so the UI re-queries them. The save and undo commands are registered with the
 * application-wide composite save-all and undo commands.
 */
namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    using System;
    using System.ComponentModel;
    using System.Linq;

    using Csla;

    using Microsoft.Practices.Composite.Presentation.Commands;

    using Siemens.MelveTra.GC.CommonUtilities;
    using Siemens.MelveTra.GC.Model;
    using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
    using Siemens.MelveTra.GC.PresentationLogic.UiBase;

    using Xceed.Wpf.DataGrid;

    using GcBusinessLogic = Siemens.MelveTra.GC.BusinessLogic;

    /// <summary>
    /// View Model for the GC-Users.
    /// </summary>
    public class UsersVM : GcMasterDetailVM<GcUser>
    {
        /// <summary>
        /// It is the list of users defined in current analyzer. 
        /// </summary>
        private GcUserList _usersList = null;

        /// <summary>
        /// Indicates whether the content of the view is to be shown.
        /// </summary>
        private bool _showContent = true;

        /// <summary>
        /// Initializes a new instance of the UsersVM class.
        /// </summary>
        public UsersVM()
        {
            // Adding an item changes the list, so the save command's can-execute result is raised
            // again to make the UI re-query IsSavable.
            AddCommand = new DelegateCommand(
                                            delegate(object x)
                                            {
                                                this.UserList.AddItem();
                                                SaveUserListCommand.RaiseCanExecuteChanged();
                                            },
                                            delegate(object x)
                                            {
                                                // The CurrentAnalyzer test matters because UserList
                                                // is loaded only when an analyzer is set. Without an
                                                // analyzer, UserList can still be null when AddItem
                                                // is called.
                                                return GcAuthorizationRules.CanCreateObject(
                                                        typeof(GcUser),
                                                        WindowContext.Instance.CurrentAnalyzer)
                                                    && this.CurrentAnalyzer != null;
                                            });

            // Deletion does anything only when a WindowContext exists and the list has at least
            // one entry. The user to delete is the grid's current item, not the whole
            // multi-selection.
            DeleteCommand = new DelegateCommand(
                                                delegate
                                                {
                                                    CS3Trace trc = OBJECT.CS3Trace(this);
                                                    WindowContext wc = WindowContext.Instance;
                                                    if (wc != null)
                                                    {
                                                        GcUserList list = this.UserList;
                                                        if (list != null && list.Count > 0)
                                                        {
                                                            GcUser current = this.Current;
                                                            // The name is copied into a local before the worker
                                                            // starts. The background lambda and the trace
                                                            // message therefore use this name even if the
                                                            // current item changes while the deletion runs.
                                                            var nameOfUserToBeDeleted = current.Name;
                                                trc.InfoHigh(buttonPressed => 
                                                                "[DeleteUserCommand] in UI for user='" + nameOfUserToBeDeleted + "'");

                                                            try
                                                            {
                                                                ExceptionData outerEd = null;
                                                                GcAnalyzer analyzer = wc.CurrentAnalyzer;
                                                                // The deletion runs on a BackgroundWorker, and that
                                                                // worker is handed to ShowBusyWait so the window can
                                                                // show a busy state while it works.
                                                                BackgroundWorker bgWorker = new BackgroundWorker
                                                                                {
                                                                                WorkerReportsProgress = true, 
                                                                                WorkerSupportsCancellation = true
                                                                                };
                                                                bgWorker.DoWork += 
                                                        new DoWorkEventHandler
                                                        ((s, e) =>
                                                        {
                                                           // Exceptions from DeleteUser are caught inside the
                                                           // worker and logged through the trace. They never
                                                           // reach the outer catch, which covers only creating
                                                           // and starting the worker.
                                                           try { 
                                                                list.DeleteUser(analyzer, nameOfUserToBeDeleted);
                                                           }
                                                           catch (Exception ex)
                                                           {
                                                                outerEd = trc.LogException(ex);
                                                                e.Result = null;
                                                           } 
                                                            // Progress 100 is reported whether the deletion
                                                            // succeeded or threw.
                                                            bgWorker.ReportProgress(100); 
                                                        });
                                                                bgWorker.ProgressChanged += 
                                                        new ProgressChangedEventHandler
                                                        ((s, e) =>
                                                        {
                                                        });
                                                                bgWorker.RunWorkerCompleted += 
                                                        new RunWorkerCompletedEventHandler
                                                        ((s, e) =>
                                                        {
                                                        });
                                                                // The worker is started before it is passed to
                                                                // ShowBusyWait. InitDgcv then loads a new list from
                                                                // the analyzer and rebinds the grid to it.
                                                                bgWorker.RunWorkerAsync();
                                                                wc.ShowBusyWait(bgWorker);
                                                                this.InitDgcv();
                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                // The dialog uses the exception's type name as its
                                                                // second argument and the exception message as its
                                                                // third.
                                                                MessageDialog.Show(
                                                                    MessageDialog.MessageDialogType.Error,
                                                                    ex.GetType().ToString(),
                                                                    ex.Message);
                                                            }
                                                        }
                                                    }
                                                },
                                                delegate(object x)
                                                {
                                                    // Besides the authorization and analyzer checks, at
                                                    // least one row must be selected.
                                                    // EvaluateSelectionChanged raises this command's
                                                    // CanExecuteChanged so the test is redone whenever
                                                    // the selection changes.
                                                    return GcAuthorizationRules.CanDeleteObject(
                                                            typeof(GcUser),
                                                            WindowContext.Instance.CurrentAnalyzer)
                                                        && this.CurrentAnalyzer != null
                                                        && this.SelectedItems != null && this.SelectedItems.Count() > 0;
                                                });

            // On success the list is saved and then reloaded from the analyzer through InitDgcv,
            // so the grid shows a newly fetched list after saving.
            SaveUserListCommand = new DelegateCommand(
                                                    delegate
                                                    {
                                                        try
                                                        {
                                                           this.UserList.Save();
                                                            this.InitDgcv();
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            CS3Trace trc = OBJECT.CS3Trace(this);
                                                            ExceptionData ed = trc.LogException(ex);
                                                            // The dialog text is the localized save-problem
                                                            // message, a blank line, a "Technical Details" line
                                                            // and the innermost exception message. The same text
                                                            // is written to the trace as an error.
                                                            var msg = new System.Text.StringBuilder(MessageBuilder.BuildMessage("steMessage_SaveProblems"));
                                                            msg.Append(Environment.NewLine);
                                                            msg.Append(Environment.NewLine);
                                                            msg.Append("Technical Details");
                                                            msg.Append(Environment.NewLine);
                                                            msg.Append(ed.InnermostMessage);
                                                     trc.Error(
                                                        msg1 => msg.ToString());
                                                            MessageDialog.ShowHideDetails(
                                                                                    MessageDialog.MessageDialogType.Error,
                                                                                    msg.ToString(),
                                                                                    ed.DetailedInformation);
                                                            return;
                                                        }
                                        },
                                        delegate
                                                    {
                                                        // Because && binds tighter than ?:, this reads as
                                                        // (CanEditObject && UserList != null) ?
                                                        // UserList.IsSavable : false. For example, without
                                                        // edit rights the result is false, and a null
                                                        // UserList gives false without reading IsSavable.
                                                        return GcAuthorizationRules.CanEditObject(
                                                                typeof(GcUser),
                                                                WindowContext.Instance.CurrentAnalyzer)
                                                            && this.UserList != null ? this.UserList.IsSavable : false;
                                                    });
            // CancelEdit throws away the pending edits, and BeginEdit opens a new edit level right
            // away, so a later undo again has a state to return to. The list is then fetched again
            // from the analyzer.
            UndoUserListCommand = new DelegateCommand(
                                                        delegate
                                                        {
                                            this.UserList.CancelEdit();
                                            this.UserList.BeginEdit();
                                            this.InitDgcv();
                                                            return;
                                                        },
                                                        delegate
                                                        {
                                                            // Undo uses the same IsSavable test as save but has
                                                            // no authorization check.
                                                            return this.UserList != null 
                                                                && this.UserList.IsSavable;
                                                        });

            // The commands are created first, so the CanExecuteChanged calls inside
            // EvaluateAuthorization reach real command objects rather than being skipped by its
            // null checks.
            this.InitDgcv();
            EvaluateAuthorization();

            // Once registered, the application-wide save-all and undo commands also run this
            // view's save and undo commands.
            BaseCompositeCommands.SaveAllCommand.RegisterCommand(this.SaveUserListCommand);
            BaseCompositeCommands.GlobalUndoCommand.RegisterCommand(this.UndoUserListCommand);
        }

        /// <summary>
        /// Gets the Command for adding a new user.
        /// </summary>
        /// <value>
        /// The Add user command.
        /// </value>
        public DelegateCommand AddCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the Command for deleting the selected user.
        /// </summary>
        /// <value>
        /// The Delete user command.
        /// </value>
        public DelegateCommand DeleteCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the Command for saving all changes.
        /// </summary>
        /// <value>
        /// The Command for saving all changes.
        /// </value>
        public DelegateCommand SaveUserListCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the Command for canceling all changes.
        /// </summary>
        /// <value>
        /// The Command for canceling all changes.
        /// </value>
        public DelegateCommand UndoUserListCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the content of the view is to be shown.
        /// </summary>
        /// <value>
        /// <c>true</c> if the content of the view is to be shown; otherwise, <c>false</c>.
        /// You need a certain authorization level to view the users. 
        /// The control will stay empty, if you do not have the permission to view the users.
        /// </value>
        public bool ShowContent
        {
            get
            {
                return this._showContent;
            }

            set
            {
                // SetField receives the property name "ShowContent" along with the field and the
                // new value.
                this.SetField(ref this._showContent, value, "ShowContent");
            }
        }

        /// <summary>
        /// Re-initializes the DataGridCollectionViewSource according to current analyzer.
        /// </summary>
        public void InitDgcv()
        {
            // Without a current analyzer nothing happens, and UserList keeps whatever list it held
            // before.
            if (this.CurrentAnalyzer != null)
            {
                // Each call replaces UserList with a newly fetched list and builds a new
                // collection view source around it. Any references to the previous list are not
                // updated.
                UserList = GcUserList.GetUserList(this.CurrentAnalyzer);
                DataGridCollectionViewSource dgcvs = new DataGridCollectionViewSource {Source = this.UserList};
                this.InitDgcv(dgcvs);
            }
        }

        /// <summary>
        /// React on analyzer change.
        /// </summary>
        protected override void OnAnalyzerChanged()
        {
            // The base handling runs first. After that the list is reloaded for the new analyzer,
            // and the role and command states are evaluated again.
            base.OnAnalyzerChanged();

            this.InitDgcv();
            this.EvaluateAuthorization();
            return;
        }

        /// <summary>
        /// Evaluate the authorization level and enable disable corresponding controls in UI
        /// </summary>
        private void EvaluateAuthorization()
        {
            // Only SuperRole gets ShowContent true. Every other role, including a missing one,
            // gets false.
            var wc = WindowContext.Instance;
            // Only the super role sees the content; every other role gets an empty
            // control.
            if (wc.AuthorizedRole == GcBusinessLogic.Interfaces.AuthorizationRoles.SuperRole)
            {
                this.ShowContent = true;
            }
            else
            {
                this.ShowContent = false;
            }

            // The null checks let this method run even when the commands have not been created
            // yet. The undo command is not raised here.
            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }

            if (this.DeleteCommand != null)
            {
                this.DeleteCommand.RaiseCanExecuteChanged();
            }

            if (this.SaveUserListCommand != null)
            {
                this.SaveUserListCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Evaluates the selection changed.
        /// </summary>
        protected override void EvaluateSelectionChanged()
        {
            // The base selection handling runs first. Then the delete command's can-execute is
            // raised again, because it depends on SelectedItems.
            base.EvaluateSelectionChanged();

            if (DeleteCommand != null)
            {
                DeleteCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Gets or sets the user list itself.
        /// </summary>
        /// <value>
        /// The user list itself.
        /// </value>
        public GcUserList UserList
        {
             get
             {
                return this._usersList;
             }

             set
             {
                // Setting the list goes through SetField with the name "UserList", which is the
                // same path InitDgcv uses each time it replaces the list.
                this.SetField(ref this._usersList, value, "UserList");
             }
        }
    }
}
