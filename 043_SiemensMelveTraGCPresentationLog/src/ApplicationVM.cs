/*
 * Wraps one application for display as three collections: its streams, its methods, and the
 * connections that join them. Build sorts streams and methods by Id and gives each its sorted
 * position as Index. It then walks every entry of every sequence and groups entries that share a
 * method Id and a stream Id into one ConnectionVM, creating the connection on first sight and
 * adding to it afterwards. The model application is held only through a weak reference, so this
 * object does not keep it alive. Dispose disposes all child view models before clearing the lists.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Unity;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    internal class ApplicationVM : InpcViewModel, IDisposable
    {
        #region Properties

        public ObservableCollection<StreamVM> StreamList = new ObservableCollection<StreamVM>();

        public ObservableCollection<ConnectionVM> ConnectionList = new ObservableCollection<ConnectionVM>();

        public ObservableCollection<MethodVM> MethodList = new ObservableCollection<MethodVM>();

        /// <summary>
        /// Weak, so Application returns null once the model application has been collected.
        /// </summary>
        private WeakReference ApplicationReference = new WeakReference(null);

        public string Name { get; private set; }

        public GcApplication Application
        {
            get
            {
                if (ApplicationReference.IsAlive)
                {
                    return ApplicationReference.Target as GcApplication;
                }
                else
                {
                    return null;
                }
            }

            private set { ApplicationReference.Target = value; }
        }

        #endregion Properties

        #region Member

        /// <summary>
        /// Builds a sample with a random name and random numbers of streams and methods whose Id
        /// and Index equal the loop counter; no model stands behind it, so ConnectionList stays
        /// empty and Application stays null.
        /// </summary>
        internal static ApplicationVM BuildRandom()
        {
            ApplicationVM result = new ApplicationVM
            {
                Name = Randomizer.RandomName("Application "),
            };
            for (int i = 0; i < Randomizer.RandomInteger(6); i++)
            {
                result.StreamList.Add(StreamVM.BuildRandom(i));
            }
            for (int i = 0; i < Randomizer.RandomInteger(6); i++)
            {
                result.MethodList.Add(MethodVM.BuildRandom(i));
            }
            return result;
        }

        internal static ApplicationVM Build(GcApplicationInfo appInfo)
        {
            ApplicationVM result = new ApplicationVM {Name = appInfo.Name, Application = appInfo.Application};

            // Sorting fixes the Index values: streams with Ids 7, 2 and 5 get Index 0, 1 and 2 in
            // the order 2, 5, 7.
            var orderedStreams = appInfo.Application.StreamList.OrderBy(p => p.Id);
            for (int i = 0; i < orderedStreams.Count(); i++)
            {
                result.StreamList.Add(StreamVM.Build(orderedStreams.ElementAt(i), i));
            }
            var orderedMethods = appInfo.Application.MethodList.OrderBy(p => p.Id);
            for (int i = 0; i < orderedMethods.Count(); i++)
            {
                result.MethodList.Add(MethodVM.Build(orderedMethods.ElementAt(i), i));
            }
            GcSequenceList sequenceList = appInfo.Application.GetSequenceList();
            foreach (GcSequence sequence in sequenceList)
            {
                GcSequenceEntryList entryList = sequence.GetSequenceEntryList();
                foreach (GcSequenceEntry entry in entryList)
                {
                    // Entries with a null or negative method Id or stream Id are skipped and never
                    // produce a connection.
                    if (entry.MethodId != null && entry.MethodId >= 0 && entry.StreamId != null && entry.StreamId >= 0)
                    {
                        // Lookup is by both Ids, so two entries with method 3 and stream 1, even
                        // from different sequences, share one connection, which keeps the name
                        // built from the first sequence seen.
                        ConnectionVM connection = result.ConnectionList.FirstOrDefault(p => p.Method != null && p.Method.Id == entry.MethodId && p.Stream != null && p.Stream.Id == entry.StreamId);
                        if (connection == null)
                        {
                            StreamVM stream = result.StreamList.FirstOrDefault(p => p.Id == entry.StreamId);
                            MethodVM method = result.MethodList.FirstOrDefault(p => p.Id == entry.MethodId);
                            // An Id with no matching view model still yields a connection, with
                            // "?" in its name and a null stream or method.
                            string methodName = "?";
                            if (method != null)
                            {
                                methodName = method.Name;
                            }
                            string streamName = "?";
                            if (stream != null)
                            {
                                streamName = stream.Name;
                            }
                            // For sequence "Seq1", stream "S" and method "M" the name is "Seq1 (S
                            // --- M)".
                            string connectionName = sequence.Name + " (" + streamName + " --- " + methodName + ")";
                            ConnectionVM newConnection = new ConnectionVM(entry, stream, method, connectionName);
                            result.ConnectionList.Add(newConnection);
                        }
                        else
                        {
                            connection.Add(entry);
                        }
                    }
                }
            }
            // Init runs only after all entries are grouped, so each connection's current and
            // enabled flags reflect every entry it holds.
            foreach (ConnectionVM connection in result.ConnectionList)
            {
                connection.Init();
            }

            return result;
        }

        /// <summary>
        /// Navigates to the application's overview only while the model application is still alive;
        /// otherwise nothing happens.
        /// </summary>
        internal void Activate()
        {
            GcApplication application = Application;
            if (application != null)
            {
                INavigationService navigationService =
                    UnityProvider.Container.Resolve<IMainPresenterService>().NavigationService;
                NavigationArgument navArg = new NavigationArgument(KnownViewTypes.Application, application.Id,
                                                                   MessageBuilder.BuildMessage("steCaption_Overview"),                                                                   null)
                    ;
                navigationService.NavigateTo(navArg);
            }
        }

        #endregion Member
        #region IDisposable Members

        public void Dispose()
        {
            // Connections are disposed first, which unsubscribes their handlers from the sequence
            // entry states.
            foreach (var connectionVm in this.ConnectionList)
            {
                connectionVm.Dispose();
            }

            foreach (var streamVm in this.StreamList)
            {
                streamVm.Dispose();
            }

            foreach (var methodVm in this.MethodList)
            {
                methodVm.Dispose();
            }

            this.ConnectionList.Clear();
            this.StreamList.Clear();
            this.MethodList.Clear();
            this.ApplicationReference = null;
        }

        #endregion
    }
}
