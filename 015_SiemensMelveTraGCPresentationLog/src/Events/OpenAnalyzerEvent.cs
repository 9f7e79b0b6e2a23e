/*
 * Aggregator event that carries an OpenAnalyzerEventArgument to ask for an analyzer to be opened.
 */
namespace Siemens.MelveTra.GC.PresentationLogic.Events
{
    using Microsoft.Practices.Composite.Presentation.Events;

    public class OpenAnalyzerEvent : CompositePresentationEvent<OpenAnalyzerEventArgument>
    {
    }
}
