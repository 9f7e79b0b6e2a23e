// Replacement for the Prism 2 composite library (Microsoft.Practices.Composite), written from its
// callers in this code base: the logging contract that bootstrappers hand their logger through.
namespace Microsoft.Practices.Composite.Logging
{
    public enum Category
    {
        Debug,
        Exception,
        Info,
        Warn
    }

    public enum Priority
    {
        None,
        High,
        Medium,
        Low
    }

    public interface ILoggerFacade
    {
        void Log(string message, Category category, Priority priority);
    }
}
