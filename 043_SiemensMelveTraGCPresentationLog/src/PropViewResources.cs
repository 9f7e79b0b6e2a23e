/*
 * Looks up a named list of PropView entries in the element's own resources, accepting either an
 * array or any enumerable. If neither is found, it falls back to a shared dictionary loaded from a
 * component URI. A failed load is logged as a warning and gives null.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
   public class PropViewResources
   {
       public static IEnumerable<PropView> GetPropViewList(FrameworkElement fe, string name)
       {
           // A missing key or a value of another type gives null here and falls through to the
           // next lookup.
           PropView[] props = fe.Resources[name] as PropView[];
           if (props != null) return props;
           IEnumerable<PropView> ienProps = fe.Resources[name] as IEnumerable<PropView>;
           if (ienProps != null) return ienProps;

           try
           {
               string resourceLocator =
                   "/GcPL.UserControls;component/Hardware/CommonPropViewsDictionary.xaml";
              // The dictionary is loaded again on every call. If it lacks the key or holds another
              // type, the method returns null without logging a warning.
              var ResourceDictionary= new ResourceDictionary() { Source = new Uri(resourceLocator, UriKind.Relative) };
              return ResourceDictionary[name] as IEnumerable<PropView>;
           }
           catch ( Exception ex )
           {
               var CS3Trace = new CS3Trace(null);
               CS3Trace.Warn(
                   PropViewResourceNotFound => name, 
                   Exception => ex.Message 
                   );
               return null;
           }
       }
   }

}
