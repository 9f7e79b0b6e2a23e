/*
 * Base of every colour set: a single name that can be read and set.
 */
namespace Siemens.MelveTra.GC.PresentationLogic.Chart
{    
    public interface IColorSetting
    {
        string Name
        {
            get;
            set;
        }
    }
}
