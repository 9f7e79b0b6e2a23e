/*
 * Display model for one stream: its name, Id and list position, plus a weak link to the model
 * stream so the view does not keep it alive. Stream returns the model only while it is alive.
 * Activate asks the main module service to show the results of this stream in its parent
 * application. Dispose drops the weak link.
 */
using System;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Unity;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    internal class StreamVM : InpcViewModel, IDisposable
    {
        private WeakReference StreamReference;

        public string Name { get; private set; }

        public int Index { get; private set; }

        public int Id { get; private set; }

        public GcStream Stream
        {
            get
            {
                // Once the stream is collected, IsAlive is false and null is returned.
                if (StreamReference.IsAlive)
                {
                    return StreamReference.Target as GcStream;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Sample instance with Id and Index both equal to i and no model link.
        /// </summary>
        internal static StreamVM BuildRandom(int i)
        {
            return new StreamVM { Name = Randomizer.RandomName("Stream"), Id = i, Index = i };
        }

        /// <summary>
        /// Index is the position in the Id-sorted list built by ApplicationVM.Build, while Id comes
        /// from the model stream.
        /// </summary>
        internal static StreamVM Build(GcStream stream, int index)
        {
            return new StreamVM { StreamReference = new WeakReference(stream), Name = stream.Name, Id = stream.Id, Index = index };
        }

        internal void Activate()
        {
            GcStream gcStream = (this.StreamReference.Target as GcStream);
            // Nothing happens once the stream has been collected, when it has no parent
            // application, or when the service cannot be resolved.
            if (gcStream != null)
            {
                GcApplication app = gcStream.ParentApplication;
                if (app != null)
                {
                    var navigationService =
                        UnityProvider.Container.Resolve<IMainModuleService>();
                    if (navigationService != null)
                    {
                        navigationService.NavigateToApplicationResults(app.Id, gcStream.Id);
                    }
                }
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            StreamReference = null;
        }

        #endregion
    }
}
