/*
 * Wraps one object that can carry a limit and exposes its Id, a display name and its current
 * limit, all read-only. The object can be a result config, an external result, or an analog or
 * digital input or output. Each BuildLimitBearer overload hands its object to the data portal. The
 * portal runs the Child_Fetch with the same parameter type, which stores the object and loads Id
 * and Name. CurrentLimit stores nothing itself and reads the limit from the wrapped object on
 * every call. For an external result it follows the stored application and limit ids through the
 * owning analyzer.
 */
using System;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcLimitBearer : GcBindableReadOnlyBase<GcLimitBearer>
    {
        /// <summary>
        /// Loaded only by the Child_Fetch overloads. For results and external results it holds a
        /// composed label rather than the raw object name.
        /// </summary>
        private static PropertyInfo<string> NameProperty = RegisterProperty<string>(typeof(GcLimitBearer), new PropertyInfo<string>("Name", "Name"));

        /// <summary>
        /// Neither undone nor serialized, so a deserialized copy holds null here. Both CurrentLimit
        /// and LimitedObject then return null.
        /// </summary>
        [NotUndoable]
        [NonSerialized]
        private object _limitedObject;

        public string Name
        {
            get { return GetProperty(NameProperty); }
        }

        private static PropertyInfo<int> IdProperty = RegisterProperty<int>(typeof(GcLimitBearer), new PropertyInfo<int>("Id", "Id"));

        public int Id
        {
            get { return GetProperty(IdProperty); }
        }

        /// <summary>
        /// The object's runtime type is tested in turn, and the first matching branch supplies the
        /// limit. An external result keeps no limit object, only LimitApplication (an application
        /// id) and LimitReference (a limit id). These are resolved through the analyzer's
        /// ApplicationInfoList and then that application's LimitList. The result is null if either
        /// id, the parent analyzer, the application info or its application is missing, or if
        /// FindById finds nothing.
        /// </summary>
        public IGcLimitBase CurrentLimit
        {
            get
            {
                if (_limitedObject != null)
                {
                    if (_limitedObject is GcResultConfig resultConfig)
                    {
                        return resultConfig.Limit;
                    }

                    if (_limitedObject is GcExternalResult externalResult)
                    {
                        if (externalResult?.LimitReference != null && externalResult.LimitApplication != null)
                        {
                            if (externalResult.ParentAnalyzer != null)
                            {
                                var internalResultAppInfo =
                                    externalResult.ParentAnalyzer.ApplicationInfoList.GetApplicationInfoById(
                                        (int)externalResult.LimitApplication);
                                if (internalResultAppInfo?.Application != null)
                                {
                                    return internalResultAppInfo.Application.LimitList.FindById(
                                        (int)externalResult.LimitReference);
                                }
                            }
                        }
                    }
                    if (_limitedObject is GcAnalogInput analogInput)
                    {
                        return analogInput.Limit;
                    }
                    if (_limitedObject is GcAnalogOutput analogOutput)
                    {
                        return analogOutput.Limit;
                    }
                    if (_limitedObject is GcDigitalInput digitalInput)
                    {
                        return digitalInput.Limit;
                    }
                    if (_limitedObject is GcDigitalOutput digitalOutput)
                    {
                        return digitalOutput.Limit;
                    }
                }

                // Also reached when no object is wrapped or its type is none of the six handled
                // ones.
                return null;
            }
        }

        /// <summary>
        /// GcLimitedItem.BuildLimitedItem switches on the exact runtime type of this object.
        /// </summary>
        public object LimitedObject
        {
            get
            {
                return _limitedObject;
            }
        }

        /// <summary>
        /// The compile-time type of the argument picks both this overload and the Child_Fetch that
        /// the data portal runs.
        /// </summary>
        internal static GcLimitBearer BuildLimitBearer(GcResultConfig iter)
        {
            return DataPortal.FetchChild<GcLimitBearer>(iter);
        }

        internal static GcLimitBearer BuildLimitBearer(GcExternalResult iter)
        {
            return DataPortal.FetchChild<GcLimitBearer>(iter);
        }

        internal static GcLimitBearer BuildLimitBearer(GcAnalogInput iter)
        {
            return DataPortal.FetchChild<GcLimitBearer>(iter);
        }

        internal static GcLimitBearer BuildLimitBearer(GcAnalogOutput iter)
        {
            return DataPortal.FetchChild<GcLimitBearer>(iter);
        }

        internal static GcLimitBearer BuildLimitBearer(GcDigitalInput iter)
        {
            return DataPortal.FetchChild<GcLimitBearer>(iter);
        }

        internal static GcLimitBearer BuildLimitBearer(GcDigitalOutput iter)
        {
            return DataPortal.FetchChild<GcLimitBearer>(iter);
        }

        private void Child_Fetch(GcResultConfig iter)
        {
            _limitedObject = iter;
            LoadProperty(IdProperty, iter.Id);
            // A result named "Temp" on stream 2 becomes "Temp (Stream 2)".
            var name = iter.Name + " (Stream " + iter.StreamId + ")";
            LoadProperty(NameProperty, name);
        }

        private void Child_Fetch(GcExternalResult iter)
        {
            _limitedObject = iter;
            LoadProperty(IdProperty, iter.Id);
            var name = iter.Name;
            // The suffix is added only when a stream or an application is set. For example, name
            // "X" with stream 3 and application 7 gives "X ( Stream 3 App 7 )". With only the
            // stream set it gives "X ( Stream 3 )". With neither set the plain name is kept.
            if (iter.ResultStream != null || iter.ResultApplication != null)
            {
                var extraLabel = " (";
                if (iter.ResultStream != null)
                {
                    extraLabel = string.Concat(extraLabel, " Stream ", iter.ResultStream);
                }

                if (iter.ResultApplication != null)
                {
                    extraLabel = string.Concat(extraLabel, " App ", iter.ResultApplication);
                }
                
                extraLabel += " )";
                name += extraLabel;
            }
            
            LoadProperty(NameProperty, name);

        }

        /// <summary>
        /// The four hardware overloads are identical apart from the parameter type, and they use
        /// the object's name unchanged.
        /// </summary>
        private void Child_Fetch(GcAnalogInput iter)
        {
            _limitedObject = iter;
            LoadProperty(IdProperty, iter.Id);
            LoadProperty(NameProperty, iter.Name);
        }

        private void Child_Fetch(GcAnalogOutput iter)
        {
            _limitedObject = iter;
            LoadProperty(IdProperty, iter.Id);
            LoadProperty(NameProperty, iter.Name);
        }

        private void Child_Fetch(GcDigitalInput iter)
        {
            _limitedObject = iter;
            LoadProperty(IdProperty, iter.Id);
            LoadProperty(NameProperty, iter.Name);
        }

        private void Child_Fetch(GcDigitalOutput iter)
        {
            _limitedObject = iter;
            LoadProperty(IdProperty, iter.Id);
            LoadProperty(NameProperty, iter.Name);
        }
    }
}
