/*
 * Defines a user account on an analyzer and a command that deletes one user by name. GcUser is a
 * CSLA child object whose name, password and level are either loaded from a record or created with
 * defaults. Two validation rules check it, and it is written back by insert, update or delete
 * calls on an accessor that GetAccessor builds fresh from the parent analyzer's implementation key
 * and connection. GcDeleteUserCommand runs the same kind of accessor lookup inside the data
 * portal, acting on the analyzer passed in rather than on a GcUser object.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.RegularExpressions;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using System.ComponentModel;
using Csla.Validation;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcDeleteUserCommand : CommandBase
    {
        /// <summary>
        /// The fields are set before the call because the data portal runs the command object
        /// itself; the method returns true whenever DataPortal.Execute returns without throwing.
        /// </summary>
        public static bool Execute(GcAnalyzer analyzer, string userName)
        {
            GcDeleteUserCommand cmd = new GcDeleteUserCommand();
            cmd._analyzer = analyzer;
            cmd._userName = userName;
            cmd = DataPortal.Execute<GcDeleteUserCommand>(cmd);
            return true;
        }

        private string _userName;
        private GcAnalyzer _analyzer;

        private GcDeleteUserCommand()
        { }

        protected override void DataPortal_Execute()
        {
            // With no analyzer there is no accessor to create, so the command does nothing.
            if (_analyzer != null)
            {
                ICmdDeleteUser accessor = (ICmdDeleteUser)Lookup.CreateObject(typeof(ICmdDeleteUser), _analyzer.Implementation);
                accessor.SetConnection(_analyzer.GetConnection());
                accessor.Execute(_analyzer, _userName);
            }
        }
    }

    [Serializable]
    public class GcUser : GcBusinessBase<GcUser>, IDtoGcUser, IHasIdentificationTag
    {
        public string IdentificationTag
        {
            get
            {
                // Joins the parent analyzer's tag and the user name, so a parent tag "A1" and the
                // name "bob" give "A1:GcUser-bob".
                return string.Format("{0}:GcUser-{1}", ParentAnalyzer.IdentificationTag, Name);
            }
        }

        private static PropertyInfo<string> nameProperty = RegisterProperty<string>(o => o.Name);
        public string Name
        {
            get { return GetProperty(nameProperty); }
            set { SetProperty(nameProperty, value); }
        }

        private static PropertyInfo<string> passWordProperty = RegisterProperty<string>(o => o.PassWord);
        public string PassWord
        {
            get { return GetProperty(passWordProperty); }
            set { SetProperty(passWordProperty, value); }
        }

        private static PropertyInfo<UserLevelType> levelProperty = RegisterProperty<UserLevelType>(o => o.Level);
        public UserLevelType Level
        {
            get { return GetProperty(levelProperty); }
            set { SetProperty(levelProperty, value); }
        }

        /// <summary>
        /// Adds the object authorization rules.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "Csla.Library.ApplicationContext.set_GlobalContext(System.Collections.Hashtable)")]
        protected static void AddObjectAuthorizationRules()
        {
            // Fetching, creating, deleting and editing users are all limited to the single
            // ConfigureRole.
            GcAuthorizationRules.AllowGet(typeof(GcUser), new AuthorizationRoles[]{AuthorizationRoles.ConfigureRole});
            GcAuthorizationRules.AllowCreate(typeof(GcUser), new AuthorizationRoles[] { AuthorizationRoles.ConfigureRole});
            GcAuthorizationRules.AllowDelete(typeof(GcUser), new AuthorizationRoles[] { AuthorizationRoles.ConfigureRole});
            GcAuthorizationRules.AllowEdit(typeof(GcUser), new AuthorizationRoles[] { AuthorizationRoles.ConfigureRole});
        }

        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            // The rules run when their property is set; the name rule also reads the sibling users
            // in the parent list.
            ValidationRules.AddRule<GcUser>(NoEmptyAndDuplicateName, new RuleArgs(nameProperty));
            ValidationRules.AddRule<GcUser>(ValidPassword, new RuleArgs(passWordProperty));
        }

        private static bool ValidPassword<T>(T target, RuleArgs e) where T : GcUser
        {
            bool result = false;

            string passWord = target.ReadProperty(passWordProperty);

            // The pattern accepts one or more letters, digits, hyphens, dots or commas, so
            // "ab-1.2" passes while "ab 1" and "" fail.
            Regex rgx = new Regex("^[a-zA-Z0-9\\-\\.,]+$");

            // Null and empty passwords fail, so a user just created with an empty password stays
            // invalid until a password is set.
            if (passWord != null && passWord != string.Empty &&
                rgx.IsMatch(passWord))
            {
                result = true;
            }

            if (!result)
            {
                e.Description = MessageBuilder.BuildMessage("steValidation_GcUsers_Password_MustBeValid", "The password must consist of valid characters. Only the characters (a-z|A-Z|0-9|,|.|-) are supported.");
            }

            return result;
        }

        private static bool NoEmptyAndDuplicateName<T>(T target, RuleArgs e) where T : GcUser
        {
            bool result = true;
            // The cast assumes the parent is a GcUserList; a user with no parent skips both checks
            // and passes.
            System.ComponentModel.IBindingList h = (GcUserList)target.Parent;
            bool badCharacter = false;
            if (h != null)
            {
                string name = target.ReadProperty(nameProperty);
                // Requires a lowercase letter followed by at least one lowercase letter, digit or
                // underscore, so names are two characters or longer: "a1" passes, while "a", "1a"
                // and "Ab" fail.
                Regex rgx = new Regex("^[a-z][a-z0-9_]+$");
                if (name != null && name != string.Empty &&
                    rgx.IsMatch(name))
                {
                    // Set true once the name is well formed, so the code below can tell a format
                    // failure from a duplicate.
                    badCharacter = true;
                    foreach (GcUser nItem in (GcUserList)h)
                    {
                        // Comparing by reference skips the user itself; any other item with an
                        // equal name, compared case-sensitively, makes the rule fail.
                        if (nItem.Name == name && !object.ReferenceEquals(nItem, target))
                        {
                                result = false;
                                break;
                        }
                    }
                }
                else
                {
                    result = false;
                }
            }

            if (!result)
            {
                // If the flag is still false, the format check failed; if it is true, the name was
                // well formed but duplicated.
                if (!badCharacter)
                {
                    e.Description = MessageBuilder.BuildMessage("steValidation_GcUsers_Name_MustBeValid", "The username must consist of valid characters (a-z|0-9|_). The first character must be alphabetical (a-z).");
                    
                }
                else
                {
                    e.Description = MessageBuilder.BuildMessage("steValidation_GcUsers_Name_MustBeUnique", "The username must be unique.");
                }
            }



            return result;
        }

        #region Creator
        private GcUser()
        { }

        internal static GcUser BuildUsers(GcAnalyzer analyzer, IDtoGcUser elem)
        {
            return DataPortal.FetchChild<GcUser>(analyzer, elem);
        }

        internal static GcUser CreateUsers(GcAnalyzer analyzer, string name)
        {
            return DataPortal.CreateChild<GcUser>(analyzer, name);
        }

        #endregion

        #region Data Access

        protected void Child_Create(GcAnalyzer analyzer, string name)
        {
            CS3Trace logger = this.CS3Trace();
            logger.Debug(msg => "Begin");

            // The parent analyzer is stored first because IdentificationTag and GetAccessor read
            // it later.
            ParentAnalyzer = analyzer;

            MarkAsChild();

            LoadProperty(nameProperty, name);
            LoadProperty(passWordProperty, string.Empty);
            LoadProperty(levelProperty, UserLevelType.Operate);

            logger.Debug(msg => "End");
        }

        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcUser dto)
        {
            CS3Trace logger = this.CS3Trace();
            logger.Debug(msg => "Begin");

            ParentAnalyzer = analyzer;

            MarkAsChild();

            // LoadProperty sets the values without running rules or marking the object dirty, so a
            // freshly fetched user starts clean.
            LoadProperty(nameProperty, dto.Name);
            LoadProperty(passWordProperty, dto.PassWord);
            LoadProperty(levelProperty, dto.Level);

            logger.Debug(msg => "End");
        }

        protected void Child_Update()
        {
            CS3Trace logger = this.CS3Trace();
            logger.Debug(msg => "Begin");

            IDtoGcUserAccessor accessor = GetAccessor();
            // The user itself is passed as the record, since GcUser implements IDtoGcUser.
            accessor.UpdateObject(this);

            logger.Debug(msg => "End");
        }

        protected void Child_Insert()
        {
            CS3Trace logger = this.CS3Trace();
            logger.Debug(msg => "Begin");

            IDtoGcUserAccessor accessor = GetAccessor();
            accessor.InsertObject(this);

            logger.Debug(msg => "End");
        }

        protected void Child_DeleteSelf()
        {
            CS3Trace logger = this.CS3Trace();
            logger.Debug(msg => "Begin");

            IDtoGcUserAccessor accessor = GetAccessor();
            accessor.DeleteObject(this);

            logger.Debug(msg => "End");
        }

        private IDtoGcUserAccessor GetAccessor()
        {
            // A new accessor is created and connected on each call, using the parent analyzer's
            // connection, so ParentAnalyzer must already be set.
            IDtoGcUserAccessor accessor = (IDtoGcUserAccessor)Lookup.CreateObject(typeof(IDtoGcUserAccessor), ParentAnalyzer.Implementation);
            accessor.SetConnection(ParentAnalyzer.GetConnection());
            return accessor;
        }

        #endregion
    }
}
