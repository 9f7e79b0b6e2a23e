using System.ComponentModel;

namespace Common
{
    /// <summary>
    /// Interface implemented by AnnotationModule
    /// </summary>
    public interface IChromAnnotationOptionService : INotifyPropertyChanged
    {       
        /// <summary>
        /// Exposes the annotation option; changes are raised through INotifyPropertyChanged.
        /// </summary>
        bool Name { get; }
    }
}
