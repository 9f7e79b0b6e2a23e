/*
 * Editable root list of the users on one analyzer. A fetch first checks that the caller may read
 * users, then loads every user record through an accessor picked by the analyzer's implementation
 * key, leaving out the SYSTEM and PUBLIC accounts. Saving writes removed users first and then
 * every changed one, and AddItem appends a new user with the next free generated name. DeleteUser
 * instead removes a user directly through a command, without touching this list's change tracking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcUserList : GcBusinessListBase<GcUserList, GcUser>
    {
        /// <summary>
        /// NotUndoable keeps the analyzer out of CSLA's undo snapshots. Only a fetch that passes
        /// the authorization check sets it, and ParentAnalyzer returns it.
        /// </summary>
        [NotUndoable]
        private GcAnalyzer _analyzer;

        private GcUserList()
        { /* empty */ }

        public static GcUserList GetUserList(GcAnalyzer analyzer)
        {
            return DataPortal.Fetch<GcUserList>(analyzer);
        }

        public GcUser AddItem()
        {
            string NamePrefix = "name_";
            int MaxValue = 0;

            foreach (GcUser item in this)
            {
                // Only names made of the prefix plus a number count. For example, "name_1",
                // "name_3" and "name_x" give 3, because "name_x" does not parse and stays 0, so
                // the new user is "name_4"; an empty list gives "name_1".
                if (item.Name.StartsWith(NamePrefix))
                {
                    string extention = item.Name.Substring(NamePrefix.Length);
                    int lauf = 0;
                    try
                    {
                        lauf = Convert.ToInt32(extention);
#pragma warning disable 168
                    }
                    catch(Exception e)
                    {
#pragma warning restore 168
                    }
                    if(lauf > MaxValue)
                    {
                        MaxValue = lauf;
                    }
                }
            }

            ++MaxValue;
            GcUser newItem = GcUser.CreateUsers(ParentAnalyzer, NamePrefix + MaxValue.ToString());
            (this as System.Collections.ObjectModel.Collection<GcUser>).Add(newItem);
            return newItem;
        }

        public override GcAnalyzer ParentAnalyzer
        {
            get
            {
                return _analyzer;
            }
        }

        private void DataPortal_Fetch(GcAnalyzer analyzer)
        {
            // Without read permission the list comes back empty and the analyzer field stays null.
            if (!GcAuthorizationRules.CanGetObject(typeof(GcUser), analyzer))
                return;

            IDtoGcUserAccessor accessor = (IDtoGcUserAccessor)Lookup.CreateObject(typeof(IDtoGcUserAccessor), analyzer.Implementation);
            accessor.SetConnection(analyzer.GetConnection());

            _analyzer = analyzer;

            IList<IDtoGcUser> rawList;

            rawList = accessor.QueryList(new DtoGcUserCriteria());

            this.RaiseListChangedEvents = false;

            foreach (IDtoGcUser elem in rawList)
            {
                // The comparison is case-sensitive, so only these exact names are hidden.
                if (!elem.Name.Equals("SYSTEM") && !elem.Name.Equals("PUBLIC"))
                {
                    GcUser item = GcUser.BuildUsers(analyzer, elem);

                    (this as System.Collections.ObjectModel.Collection<GcUser>).Add(item);
                }
            }

            this.RaiseListChangedEvents = true;
        }

        protected override void DataPortal_Update()
        {
            bool monitorListChangedEvents = this.RaiseListChangedEvents;
            this.RaiseListChangedEvents = false;
            try
            {
                // Deleted users are sent to the store before inserts and updates, and unchanged
                // users are skipped.
                foreach (GcUser item in DeletedList)
                    Csla.DataPortal.UpdateChild(item);

                DeletedList.Clear();

                foreach (GcUser item in this)
                {
                    if (item.IsDirty)
                        Csla.DataPortal.UpdateChild(item);
                }
            }
            finally
            {
                // Restores whatever setting was in force before the save, even if a child update
                // throws.
                this.RaiseListChangedEvents = monitorListChangedEvents;
            }
        }

        /// <summary>
        /// The commands is executed by using "DataPortal" (CSLA).
        /// </summary>
        public void DeleteUser(GcAnalyzer analyzer, string userName)
        {
            CS3Trace logger = this.CS3Trace();
            logger.InfoHigh(buttonPressed => "[DeleteUserCommand] in BO for user='" + userName + "'");
            GcDeleteUserCommand.Execute(analyzer, userName);
        }
    }
}
