using Unity;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    /// <summary>
    /// Provides static Access to Unity Container. 
    /// </summary>
    public class UnityProvider
    {
        /// <summary>
        /// Null until some code assigns Container, so reads before that get null.
        /// </summary>
        private static IUnityContainer _container;
        public static IUnityContainer Container { get { return _container; } set { _container = value; } }
    }
}
