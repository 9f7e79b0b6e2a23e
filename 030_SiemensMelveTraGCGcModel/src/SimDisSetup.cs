using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.DbAccess;
using Csla;
using System.Data;
using Csla.Core;
using System.Xml.Linq;
using Common;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Child business object holding one analysis method's SimDis settings: setup, calibration,
    /// response correction, result tables, D86 correlations, Reid vapor and vapor/liquid. It is
    /// built as a child either by the detector constructor or from a binary stream.
    /// </summary>
    [Serializable()]
    public class SimDisSetup : GcBusinessBase<SimDisSetup>
    {
        /// <summary>
        /// SetupMethod has no lazy default in its getter. It is filled only by the constructors, so
        /// an object built any other way returns null here.
        /// </summary>
        private static PropertyInfo<SetupMethod> SetupMethodTemplate = RegisterProperty<SetupMethod>(new PropertyInfo<SetupMethod>("SetupMethod", "SetupMethod", null));
        public SetupMethod SetupMethod
        {
            get { return GetProperty<SetupMethod>(SetupMethodTemplate); }
            set { SetProperty<SetupMethod>(SetupMethodTemplate, value); }
        }

        private static PropertyInfo<CalibrationMethod> CalibrationMethodTemplate = RegisterProperty<CalibrationMethod>(new PropertyInfo<CalibrationMethod>("CalibrationMethod", "CalibrationMethod", null));
        public CalibrationMethod CalibrationMethod
        {
            get
            {
                // The calibration method is created on first read, so callers never see null.
                // Unlike the other lazy sub-objects, it is not followed by Reset().
                if (!FieldExistsAndIsNotNull(CalibrationMethodTemplate))
                {
                    // LoadProperty stores the new object without raising property-changed or dirty
                    // tracking. A first read therefore does not make the parent dirty.
                    LoadProperty<CalibrationMethod>(CalibrationMethodTemplate, CalibrationMethod.NewCalibrationMethod());
                }
                return GetProperty<CalibrationMethod>(CalibrationMethodTemplate);
            }
            set { SetProperty<CalibrationMethod>(CalibrationMethodTemplate, value); }
        }

        private static PropertyInfo<ResponseCorrMethod> ResponseCorrMethodTemplate = RegisterProperty<ResponseCorrMethod>(new PropertyInfo<ResponseCorrMethod>("ResponseCorrMethod", "ResponseCorrMethod", null));
        public ResponseCorrMethod ResponseCorrMethod
        {
            get
            {
                if (!FieldExistsAndIsNotNull(ResponseCorrMethodTemplate))
                {
                    // Reset() runs through the property getter after the field has been loaded.
                    // The field is non-null by then, so the getter does not recurse.
                    LoadProperty<ResponseCorrMethod>(ResponseCorrMethodTemplate, ResponseCorrMethod.NewResponseCorrMethod());
                    this.ResponseCorrMethod.Reset();
                }
                return GetProperty<ResponseCorrMethod>(ResponseCorrMethodTemplate);
            }
            set { SetProperty<ResponseCorrMethod>(ResponseCorrMethodTemplate, value); }
        }

        private static PropertyInfo<ResultSetupMethod> ResultSetupMethodTemplate = RegisterProperty<ResultSetupMethod>(new PropertyInfo<ResultSetupMethod>("ResultSetupMethod", "ResultSetupMethod", null));
        public ResultSetupMethod ResultSetupMethod
        {
            get
            {
                if (!FieldExistsAndIsNotNull(ResultSetupMethodTemplate))
                {
                    LoadProperty<ResultSetupMethod>(ResultSetupMethodTemplate, ResultSetupMethod.NewResultSetupMethod());
                    this.ResultSetupMethod.Reset();
                }
                return GetProperty<ResultSetupMethod>(ResultSetupMethodTemplate);
            }
            set { SetProperty<ResultSetupMethod>(ResultSetupMethodTemplate, value); }
        }

        private static PropertyInfo<D86Method> D86MethodTemplate = RegisterProperty<D86Method>(new PropertyInfo<D86Method>("D86Method", "D86Method", null));
        public D86Method D86Method
        {
            get
            {
                if (!FieldExistsAndIsNotNull(D86MethodTemplate))
                {
                    LoadProperty<D86Method>(D86MethodTemplate, D86Method.NewD86Method());
                    this.D86Method.Reset();
                }
                return GetProperty<D86Method>(D86MethodTemplate);
            }
            set { SetProperty<D86Method>(D86MethodTemplate, value); }
        }

        private static PropertyInfo<ReidVaporMethod> ReidVaporMethodTemplate = RegisterProperty<ReidVaporMethod>(new PropertyInfo<ReidVaporMethod>("ReidVaporMethod", "ReidVaporMethod", null));
        public ReidVaporMethod ReidVaporMethod
        {
            get
            {
                if (!FieldExistsAndIsNotNull(ReidVaporMethodTemplate))
                {
                    LoadProperty<ReidVaporMethod>(ReidVaporMethodTemplate, ReidVaporMethod.NewReidVaporMethod());
                    this.ReidVaporMethod.Reset();
                }
                return GetProperty<ReidVaporMethod>(ReidVaporMethodTemplate);
            }
            set { SetProperty<ReidVaporMethod>(ReidVaporMethodTemplate, value); }
        }

        private static PropertyInfo<VaporLiquidMethod> VaporLiquidMethodTemplate = RegisterProperty<VaporLiquidMethod>(new PropertyInfo<VaporLiquidMethod>("VaporLiquidMethod", "VaporLiquidMethod", null));
        public VaporLiquidMethod VaporLiquidMethod
        {
            get 
            {
                // The vapor/liquid method is created on demand and, unlike most siblings, is not
                // Reset() afterwards.
                if (!FieldExistsAndIsNotNull(VaporLiquidMethodTemplate))
                {
                    LoadProperty<VaporLiquidMethod>(VaporLiquidMethodTemplate, 
                                                                  VaporLiquidMethod.NewVaporLiquidMethod());
                }
                return GetProperty<VaporLiquidMethod>(VaporLiquidMethodTemplate); 
            }
            set { SetProperty<VaporLiquidMethod>(VaporLiquidMethodTemplate, value); }
        }

        /// <summary>
        /// True only for the default object built by GetDefaultSimDisSetup when nothing was found
        /// in the database. MarkAllClean clears it.
        /// </summary>
        private bool _isEmpty = false;

        /// <summary>
        /// Renumber "ID" properties of all sub objects. Except the "TotalAreaID". 
        /// The ID values starts from "startId".
        /// </summary>
        public void RenumberAllSimDisResultIds(int startId)
        {
            // Rule checking is suppressed while IDs are reassigned one by one. Otherwise each
            // assignment would be checked for duplicates against IDs that are still half
            // renumbered, and spurious errors would result.
            SetupMethod.SuppressRuleChecking = true;
            // TotalAreaID takes the first ID. The post-increment means each assignment consumes
            // exactly one number. For example, startId 100 gives TotalAreaID 100, and the temp
            // array starts at 101.
            SetupMethod.TotalAreaID = startId++;
            SetupMethod.SuppressRuleChecking = false;

            // Each RenumberId returns the next free ID after its own entries. The order of these
            // calls therefore fixes the ID ranges: temp, cut, vol, Arco, Exxon. Reordering them
            // shifts every ID that follows.
            startId = ResultSetupMethod.ResultSetupTempArray.RenumberId(startId, false);
            startId = ResultSetupMethod.ResultSetupCutArray.RenumberId(startId, false);
            startId = ResultSetupMethod.ResultSetupVolArray.RenumberId(startId, false);
            startId = D86Method.D86ArcoCorrArray.RenumberId(startId, false);
            startId = D86Method.D86ExxonTempArray.RenumberId(startId, false);

            // RvpID comes after all array entries, and the four VL IDs follow it in sequence. For
            // example, if the arrays end at 120, RvpID is 120 and VL4ID..VL20LID are 121..124.
            ReidVaporMethod.SuppressRuleChecking = true;
            ReidVaporMethod.RvpID = startId++;
            ReidVaporMethod.SuppressRuleChecking = false;

            VaporLiquidMethod.SuppressRuleChecking = true;
            VaporLiquidMethod.VL4ID = startId++;
            VaporLiquidMethod.VL20ID = startId++;
            VaporLiquidMethod.VL45ID = startId++;
            VaporLiquidMethod.VL20LID = startId++;
            VaporLiquidMethod.SuppressRuleChecking = false;


            // Rules are re-run only after every ID is assigned, so each duplicate check sees the
            // final numbering.
            SetupMethod.CheckRules("TotalAreaID");

            ResultSetupMethod.ResultSetupTempArray.CheckRules("ID");
            ResultSetupMethod.ResultSetupCutArray.CheckRules("ID");
            ResultSetupMethod.ResultSetupVolArray.CheckRules("ID");
            D86Method.D86ArcoCorrArray.CheckRules("ID");
            D86Method.D86ExxonTempArray.CheckRules("ID");
            
            ReidVaporMethod.CheckRules("RvpID");

            VaporLiquidMethod.CheckRules("VL4ID");
            VaporLiquidMethod.CheckRules("VL20ID");
            VaporLiquidMethod.CheckRules("VL45ID");
            VaporLiquidMethod.CheckRules("VL20LID");
        }

        /// <summary>
        /// Format given string. If doesn't contain the string to be find, or contains it more than once, 
        /// and the default string is not empty, then set it to the default string.
        /// </summary>
        /// <param name="str">The string to be formated.</param>
        /// <param name="findStr">The string to be find.</param>
        /// <param name="replaceStr">The string to be replaced.</param>
        /// <param name="defaultStr">The "generic string" to be used when no legal string is available. Could be an empty string.</param>
        /// <param name="defaultBefore">
        /// True to use generic string when no legal result string available;
        /// False tu use original string passed in, and use generic string when result string is illegal.
        /// </param>
        /// <returns>Formated string.</returns>
        public static string FmtReplace(string str, string findStr, string replaceStr, string defaultStr, bool defaultBefore)
        {
            // An empty result means a sanity-check failure: str, findStr or replaceStr was null or
            // empty.
            string retStr = string.Empty;
            // A non-empty defaultStr turns on the rule that the text must contain findStr exactly
            // once.
            bool DuplicateCheck = !string.IsNullOrEmpty(defaultStr);

            // sanity checks
            if ( string.IsNullOrEmpty(str) || string.IsNullOrEmpty(findStr) || string.IsNullOrEmpty(replaceStr) )
                return retStr;            

            // duplicate check
            int count = 0, index = 0;
            // This counts non-overlapping, culture-invariant occurrences. The index advances past
            // each match, so "%%%%" holds "%%" twice, not three times.
            while ( (index = str.IndexOf(findStr, index, StringComparison.InvariantCulture))!=-1 )
            {
                index += findStr.Length;
                count++;
            }

            // With defaultBefore, the default string itself goes through the replacement below.
            // Without it, the default is returned unchanged. If defaultStr is empty, the original
            // string is kept even when the count is 0 or more than 1.
            if (count != 1)
                // duplicated or not find, use default string
                if (DuplicateCheck)
                    if (defaultBefore)
                        retStr = defaultStr;
                    else
                        return defaultStr;
                else
                    retStr = str;
            else
                retStr = str;

            // replace str
            int indx = -1;
            string temp = retStr;
            // Only the first occurrence is replaced. With no default check, a string containing
            // findStr several times gets just the first one changed.
            indx = temp.IndexOf(findStr);
            if (indx >= 0)
            {
                retStr = temp.Substring(0, indx);
                retStr += replaceStr;
                retStr += temp.Substring(indx + findStr.Length);
            }

            // return
            return retStr;
        }

        /// <summary>
        /// Replace "%" symbols with given format.
        /// </summary>
        /// <param name="str">The input string.</param>
        /// <param name="toDouble">True to replace "%" with "%%", false to replace "%%" with "%".</param>
        /// <returns>The modified string.</returns>
        public static string ReplacePercent(string str, bool toDouble)
        {
            //% -> %%
            //%% -> %
            string findStr = toDouble ? "%" : "%%";
            string replStr = toDouble ? "%%" : "%";
            string retStr = string.Empty;

            // Null and empty input both return an empty string.
            if (string.IsNullOrEmpty(str))
                return retStr;

            string tempStr = str;
            int index;
            do
            {
                // This uses culture-sensitive IndexOf, unlike FmtReplace's first scan, which uses
                // the invariant culture.
                index = tempStr.IndexOf(findStr);
                if (index < 0)
                    retStr += tempStr;
                else
                {
                    retStr += tempStr.Substring(0, index);
                    retStr += replStr;
                    tempStr = tempStr.Substring(index + findStr.Length);
                }
            } while (index >= 0);

            return retStr;
        }

        /// <summary>
        /// Check whether the given object ID is existed among all SimDis related objects.
        /// </summary>
        /// <param name="id">The ID to check.</param>
        /// <param name="excludeObject">The object to exclude from checking.</param>
        /// <param name="excludeProperty">Excluded property name.</param>
        /// <returns>True of ID is valid, false otherwise.</returns>
        public bool ValidateSimDisObjectId(int id, object excludeObject, string excludeProperty)
        {
            // Validation only; duplicates found are not pushed into any object's rules.
            return ValidateSimDisObjectId(id, excludeObject, excludeProperty, false);
        }

        /// <summary>
        /// Check whether the given object ID is existed among all SimDis related objects.
        /// </summary>
        /// <param name="id">The ID to check.</param>
        /// <param name="excludeObject">The object to exclude from checking.</param>
        /// <param name="excludeProperty">Excluded property name.</param>
        /// <param name="checkIdRule">True to evaluate the object Id Rule, false otherwise</param>
        /// <returns>True of ID is valid, false otherwise.</returns>
        public bool ValidateSimDisObjectId(int id, object excludeObject, string excludeProperty, bool checkIdRule)
        {
            // check "TotalArea" in setup method
            if (SetupMethod != excludeObject &&     // not excluded object
                SetupMethod.TotalAreaEnabled &&     // result setup object is enabled
                SetupMethod.TotalAreaID == id)      // ID is equal to current one
            {
                // Only the first clash found is re-checked, because the method returns right
                // after.
                if (checkIdRule)
                    SetupMethod.CheckRules("TotalAreaID");

                return false;
            }

            // check result setup objects
            foreach (ResultSetupTemp temp in ResultSetupMethod.ResultSetupTempArray)
            {
                if (temp != excludeObject &&    // not excluded object
                    temp.Enabled &&             // result setup object is enabled
                    temp.ID == id)              // ID is equal to current one
                {
                    if (checkIdRule)
                        temp.CheckRules("ID");

                    return false;
                }
            }
            foreach (ResultSetupCut cut in ResultSetupMethod.ResultSetupCutArray)
            {
                if (cut != excludeObject &&     // not excluded object
                    cut.Enabled &&              // result setup object is enabled
                    cut.ID == id)               // ID is equal to current one
                {
                    if (checkIdRule)
                        cut.CheckRules("ID");

                    return false;
                }
            }
            foreach (ResultSetupVol vol in ResultSetupMethod.ResultSetupVolArray)
            {
                if (vol != excludeObject &&     // not excluded object
                    vol.Enabled &&              // result setup object is enabled
                    vol.ID == id)               // ID is equal to current one
                {
                    if (checkIdRule)
                        vol.CheckRules("ID");

                    return false;
                }
            }

            // check D86 setup objects
            foreach (D86ArcoCorr arco in D86Method.D86ArcoCorrArray)
            {
                if (arco != excludeObject &&    // not excluded object
                    arco.Enabled &&             // result setup object is enabled
                    arco.ID == id)              // ID is equal to current one
                {
                    if (checkIdRule)
                        arco.CheckRules("ID");

                    return false;
                }
            }
            foreach (D86ExxonTemp temp in D86Method.D86ExxonTempArray)
            {
                if (temp != excludeObject &&    // not excluded object
                    temp.Enabled &&             // result setup object is enabled
                    temp.ID == id)              // ID is equal to current one
                {
                    if (checkIdRule)
                        temp.CheckRules("ID");

                    return false;
                }
            }

            // check Reid vapor method setup object
            if (ReidVaporMethod != excludeObject &&                 // not excluded object
                ReidVaporMethod.CalcRVP &&                          // object is enabled
                ReidVaporMethod.RvpID == id)                        // ID is equal to current one
            {
                if (checkIdRule)
                    ReidVaporMethod.CheckRules("RvpID");

                return false;
            }

            // check vapor liquid method setup object
            if (VaporLiquidMethod != excludeObject)                 // not excluded object
            {
                // VaporLiquidMethod holds four IDs on one object. When that object is not
                // excluded, excludeProperty lets a single VL ID be skipped.
                if (excludeProperty != "VL4ID"                                  // not excluded property
                    && VaporLiquidMethod.VL4Calc                                // object is enabled
                    && VaporLiquidMethod.VL4ID == id)                           // ID is equal to current one
                {
                    if (checkIdRule)
                        VaporLiquidMethod.CheckRules("VL4ID");

                    return false;           
                }

                if (excludeProperty != "VL20ID"                                 // not excluded property
                    && VaporLiquidMethod.VL20Calc                               // object is enabled
                    && VaporLiquidMethod.VL20ID == id)                          // ID is equal to current one
                {
                    if (checkIdRule)
                        VaporLiquidMethod.CheckRules("VL20ID");

                    return false;
                }

                if (excludeProperty != "VL45ID"                                 // not excluded property
                    && VaporLiquidMethod.VL45Calc                               // object is enabled
                    && VaporLiquidMethod.VL45ID == id)                          // ID is equal to current one
                {
                    if (checkIdRule)
                        VaporLiquidMethod.CheckRules("VL45ID");

                    return false;
                }

                if (excludeProperty != "VL20LID"                                // not excluded property
                    && VaporLiquidMethod.VL20LCalc                              // object is enabled
                    && VaporLiquidMethod.VL20LID == id)                         // ID is equal to current one
                {
                    if (checkIdRule)
                        VaporLiquidMethod.CheckRules("VL20LID");

                    return false;
                }
            }

            // check if named peak table idx is in use
            Method parentMethod = AnalyzerContext.GetParentMethod(this);
            if (parentMethod != null)
            {
                // Only the first table that matches the detector is checked.
                NamedPeakArray curNamedPeakTable = (from p in parentMethod.NamedPeakArrayList
                                                    where p.DetectorId == this.SetupMethod.DetID
                                                    select p).FirstOrDefault();
                if (curNamedPeakTable != null)
                {
                    foreach (NamedPeak namedPeak in curNamedPeakTable.NamedPeakList)
                    {
                        // Named peaks have no enabled flag, so every peak in the table counts.
                        if (namedPeak != excludeObject && namedPeak.CalibObject.Id == id)
                            return false;
                    }
                }
            }

            // if all check passed, return true
            return true;
        }

        /// <summary>
        /// Check if given object has duplicated Id rule.
        /// </summary>
        /// <param name="id">The new Id.</param>
        /// <param name="sourceObj">The object to be evaluated.</param>
        /// <param name="propertyName">The property name of evaluated object.</param>
        public void CheckForDuplicatedId(int id, object sourceObj, string propertyName)
        {
            // On a clash, the conflicting object has already been re-checked. Here the source
            // object's own ID rule is re-run so both sides show the error.
            bool isValid = ValidateSimDisObjectId(id, sourceObj, propertyName, true);
            if (!isValid)
            {
                // Dispatch is by the runtime type name, so a subclass with another name is not
                // re-checked. For VaporLiquidMethod, propertyName picks which of its four IDs is
                // re-checked.
                string objType = sourceObj.GetType().Name;
                switch (objType)
                {
                    case "SetupMethod":
                        ((SetupMethod)sourceObj).CheckRules("TotalAreaID");
                        break;
                    case "ResultSetupTemp":
                        ((ResultSetupTemp)sourceObj).CheckRules("ID");
                        break;
                    case "ResultSetupCut":
                        ((ResultSetupCut)sourceObj).CheckRules("ID");
                        break;
                    case "ResultSetupVol":
                        ((ResultSetupVol)sourceObj).CheckRules("ID");
                        break;
                    case "D86ArcoCorr":
                        ((D86ArcoCorr)sourceObj).CheckRules("ID");
                        break;
                    case "D86ExxonTemp":
                        ((D86ExxonTemp)sourceObj).CheckRules("ID");
                        break;
                    case "ReidVaporMethod":
                        ((ReidVaporMethod)sourceObj).CheckRules("RvpID");
                        break;
                    case "VaporLiquidMethod":
                        switch (propertyName)
                        {
                            case "VL4ID":
                                ((VaporLiquidMethod)sourceObj).CheckRules("VL4ID");
                                break;
                            case "VL20ID":
                                ((VaporLiquidMethod)sourceObj).CheckRules("VL20ID");
                                break;
                            case "VL45ID":
                                ((VaporLiquidMethod)sourceObj).CheckRules("VL45ID");
                                break;
                            case "VL20LID":
                                ((VaporLiquidMethod)sourceObj).CheckRules("VL20LID");
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Check ID rule for every SimDis object.
        /// </summary>
        /// <param name="excludeObject">The object to exclude from checking.</param>
        /// <param name="excludeProperty">Excluded property name.</param>
        public void CheckIdRuleOfAllSimDisObjects(object excludeObject, string excludeProperty)
        {
            // check setup method object
            if (SetupMethod != excludeObject)
                SetupMethod.CheckRules("TotalAreaID");

            // check result setup objects
            foreach (ResultSetupTemp temp in ResultSetupMethod.ResultSetupTempArray)
                if (temp != excludeObject)
                    temp.CheckRules("ID");
            foreach (ResultSetupCut cut in ResultSetupMethod.ResultSetupCutArray)
                if (cut != excludeObject)
                    cut.CheckRules("ID");
            foreach (ResultSetupVol vol in ResultSetupMethod.ResultSetupVolArray)
                if (vol != excludeObject)
                    vol.CheckRules("ID");

            // check D86 setup objects
            foreach (D86ArcoCorr arco in D86Method.D86ArcoCorrArray)
                if (arco != excludeObject)
                    arco.CheckRules("ID");
            foreach (D86ExxonTemp temp in D86Method.D86ExxonTempArray)
                if (temp != excludeObject)
                    temp.CheckRules("ID");

            // check Reid vapor method setup object
            if (ReidVaporMethod != excludeObject)
                ReidVaporMethod.CheckRules("RvpID");

            // check vapor liquid method setup object
            if (VaporLiquidMethod != excludeObject)
            {
                if (excludeProperty != "VL4ID")
                    VaporLiquidMethod.CheckRules("VL4ID");
                if (excludeProperty != "VL20ID")
                    VaporLiquidMethod.CheckRules("VL20ID");
                if (excludeProperty != "VL45ID")
                    VaporLiquidMethod.CheckRules("VL45ID");
                if (excludeProperty != "VL20LID")
                    VaporLiquidMethod.CheckRules("VL20LID");
            }
        }

        /// <summary>
        /// Check ID rule for all invalid SimDis objects, but doesn't check the non-duplicated objects.
        /// </summary>
        public void CheckIdRuleOfInvalidSimDisObjects()
        {
            // check setup method object
            if (SetupMethod.TotalAreaEnabled && !SetupMethod.IsSelfValid)
                SetupMethod.CheckRules("TotalAreaID");

            // check result setup objects
            foreach (ResultSetupTemp temp in ResultSetupMethod.ResultSetupTempArray)
                if (temp.Enabled && !temp.IsSelfValid)
                    temp.CheckRules("ID");
            foreach (ResultSetupCut cut in ResultSetupMethod.ResultSetupCutArray)
                if (cut.Enabled && !cut.IsSelfValid)
                    cut.CheckRules("ID");
            foreach (ResultSetupVol vol in ResultSetupMethod.ResultSetupVolArray)
                if (vol.Enabled && !vol.IsSelfValid)
                    vol.CheckRules("ID");

            // check D86 setup objects
            foreach (D86ArcoCorr arco in D86Method.D86ArcoCorrArray)
                if (arco.Enabled && !arco.IsSelfValid)
                    arco.CheckRules("ID");
            foreach (D86ExxonTemp temp in D86Method.D86ExxonTempArray)
                if (temp.Enabled && !temp.IsSelfValid)
                    temp.CheckRules("ID");

            // check Reid vapor method setup object
            if (ReidVaporMethod.CalcRVP && !ReidVaporMethod.IsSelfValid)
                ReidVaporMethod.CheckRules("RvpID");

            // check vapor liquid method setup object
            if (VaporLiquidMethod.VL4Calc && !VaporLiquidMethod.IsSelfValid)
                VaporLiquidMethod.CheckRules("VL4ID");
            if (VaporLiquidMethod.VL20Calc && !VaporLiquidMethod.IsSelfValid)
                VaporLiquidMethod.CheckRules("VL20ID");
            if (VaporLiquidMethod.VL45Calc && !VaporLiquidMethod.IsSelfValid)
                VaporLiquidMethod.CheckRules("VL45ID");
            if (VaporLiquidMethod.VL20LCalc && !VaporLiquidMethod.IsSelfValid)
                VaporLiquidMethod.CheckRules("VL20LID");
        }

        /// <summary>
        /// Check rules of all Simdis objects.
        /// </summary>
        public void CheckAllSimDisRules()
        {
            SetupMethod.CheckRules();
            CalibrationMethod.CheckRules();
            // Only the calibration array matching the displayed type is validated. The other
            // array's errors are neither checked nor reported.
            if (CalibrationMethod.ShowType == SimdisCalibType.eCalReg)
                CalibrationMethod.SimdisCalibArray.CheckRules();
            else
                CalibrationMethod.LabCalibArray.CheckRules();

            ResultSetupMethod.CheckRules();
            ResultSetupMethod.ResultSetupTempArray.CheckRules();
            ResultSetupMethod.ResultSetupCutArray.CheckRules();
            ResultSetupMethod.ResultSetupVolArray.CheckRules();
            D86Method.CheckRules();
            D86Method.D86ArcoCorrArray.CheckRules();
            D86Method.D86ExxonTempArray.CheckRules();
            D86Method.D86ExxonCutArray.CheckRules();
            D86Method.D86ExxonCorrArray.CheckRules();
            ReidVaporMethod.CheckRules();
            ReidVaporMethod.ReidVaporCutArray.CheckRules();
            VaporLiquidMethod.CheckRules();
        }

        /// <summary>
        /// Get error infomation from all sub-objects.
        /// </summary>
        /// <param name="errorInfo">Error information list.</param>
        public void GetErrorInfo(List<MethodErrorInfo> errorInfo)
        {
            // Errors are collected only when a parent method is found, because each entry carries
            // that method's application and method IDs.
            Method Owner = AnalyzerContext.GetParentMethod(this);
            if (Owner == null) return;
            int appId = Owner.ApplicationId;
            int methodId = Owner.Id;

            if (!SetupMethod.IsSelfValid)                                                                  // Setup
                errorInfo.Add(new MethodErrorInfo("SimDis Setup Method", typeof(SimDisSetup),
                                                  new object[] { appId, methodId }, SetupMethod));

            // This mirrors CheckAllSimDisRules: only the calibration array currently shown is
            // reported.
            if (CalibrationMethod.ShowType == SimdisCalibType.eCalReg)                              // Regular Calibration
            {
                if (!CalibrationMethod.SimdisCalibArray.IsValid)
                    errorInfo.Add(new MethodErrorInfo("SimDis Regular Calibration Method", typeof(SimDisSetup),
                                                      new object[] { appId, methodId }, CalibrationMethod.SimdisCalibArray));
            }
            else                                                                                    // Laboratory Calibration
            {
                if (!CalibrationMethod.LabCalibArray.IsValid)
                    errorInfo.Add(new MethodErrorInfo("SimDis Laboratory Calibration Method", typeof(SimDisSetup),
                                                      new object[] { appId, methodId }, CalibrationMethod.LabCalibArray));
            }
            
            if (!ResponseCorrMethod.IsSelfValid)                                                           // Response Factors Correction
                errorInfo.Add(new MethodErrorInfo("SimDis Response Factor Correction Method", typeof(SimDisSetup),
                                                  new object[] { appId, methodId }, ResponseCorrMethod));

            if (!ResultSetupMethod.ResultSetupTempArray.IsValid)                                           // Boiling Point Results Setup
                errorInfo.Add(new MethodErrorInfo("SimDis Boling Point Results Setup", typeof(SimDisSetup),
                                                  new object[] { appId, methodId }, ResultSetupMethod.ResultSetupTempArray));
            if (!ResultSetupMethod.ResultSetupCutArray.IsValid)                                            // Cut Volume Results Setup
                errorInfo.Add(new MethodErrorInfo("SimDis Cut Volume Results Setup", typeof(SimDisSetup),
                                                  new object[] { appId, methodId }, ResultSetupMethod.ResultSetupCutArray));
            if (!ResultSetupMethod.ResultSetupVolArray.IsValid)                                            // Summed Volume Results Setup
                errorInfo.Add(new MethodErrorInfo("SimDis Summed Volume Results Setup", typeof(SimDisSetup),
                                                  new object[] { appId, methodId }, ResultSetupMethod.ResultSetupVolArray));

            if (!D86Method.D86ArcoCorrArray.IsValid)                                                       // Ford et al. Correlation Factors Setup
                errorInfo.Add(new MethodErrorInfo("SimDis D86 Correlation Factors Setup (Ford et al.)", typeof(SimDisSetup),
                                                  new object[] { appId, methodId }, D86Method.D86ArcoCorrArray));
            if (!D86Method.D86ExxonTempArray.IsValid)                                                      // Temperature Points Setup
                errorInfo.Add(new MethodErrorInfo("SimDis D86 Temperature Points Setup (Bird & Kimball)", typeof(SimDisSetup),
                                                  new object[] { appId, methodId }, D86Method.D86ExxonTempArray));
            if (!D86Method.D86ExxonCutArray.IsValid)                                                       // Bird & Kimball D86 Cut Ranges Setup
                errorInfo.Add(new MethodErrorInfo("SimDis D86 Cut Ranges Setup (Bird & Kimball)", typeof(SimDisSetup),
                                                  new object[] { appId, methodId }, D86Method.D86ExxonCutArray));
            if (!D86Method.D86ExxonCorrArray.IsValid)                                                      // Bird & Kimball D86 Coefficients Setup
                errorInfo.Add(new MethodErrorInfo("SimDis D86 Coefficients Setup (Bird & Kimball)", typeof(SimDisSetup),
                                                  new object[] { appId, methodId }, D86Method.D86ExxonCorrArray));

            if (!ReidVaporMethod.IsSelfValid)                                                              // Reid Vapor Pressure Method
                errorInfo.Add(new MethodErrorInfo("SimDis Reid Vapor Pressure Method", typeof(SimDisSetup),
                                                  new object[] { appId, methodId }, ReidVaporMethod));

            if (!VaporLiquidMethod.IsSelfValid)                                                            // Vapor Liquid Setup
                errorInfo.Add(new MethodErrorInfo("SimDis Vapor Liquid Setup", typeof(SimDisSetup),
                                                  new object[] { appId, methodId }, VaporLiquidMethod));
        }

        #region ToByteArray

        public byte[] ToByteArray()
        {
            byte[] retArray = null;
            using (MemoryStream mem = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(mem))
                {
                    // The layout is a header string, a uint version of 1, then the seven
                    // sub-objects in fixed order. The reading constructor expects exactly this
                    // order.
                    EZChromBinaryUtilities.WriteString(bw, "[CSimdisCollection]");
                    uint version = 1;
                    bw.Write(version);

                    SetupMethod.WriteBinary(bw);
                    CalibrationMethod.WriteBinary(bw);
                    ResponseCorrMethod.WriteBinary(bw);
                    ResultSetupMethod.WriteBinary(bw);
                    D86Method.WriteBinary(bw);
                    ReidVaporMethod.WriteBinary(bw);
                    VaporLiquidMethod.WriteBinary(bw);
                }

                // ToArray runs after the writer is disposed. Disposing flushes the writer; ToArray
                // still works on a closed MemoryStream.
                retArray = mem.ToArray();
            }
            return retArray;
        }

        #endregion ToByteArray


        #region SaveXmlFile
        public void SaveXmlFile(string filePath)
        {
            XElement root = GetXml();
            root.Save(filePath);
        }

        internal void WriteXml(XElement parent)
        {
            parent.Add(GetXml());
        }

        private XElement GetXml()
        {
            // Save the SimDis configure data as Xml file.
            XElement root = new XElement("SimDisSetup", new XAttribute("ObjectVersion", 1));

            if (SetupMethod != null)
                SetupMethod.WriteXml(root);
            if (CalibrationMethod != null)
                CalibrationMethod.WriteXml(root);
            if (ResponseCorrMethod != null)
                ResponseCorrMethod.WriteXml(root);
            if (ResultSetupMethod != null)
                ResultSetupMethod.WriteXml(root);
            if (D86Method != null)
                D86Method.WriteXml(root);
            if (ReidVaporMethod != null)
                ReidVaporMethod.WriteXml(root);
            if (VaporLiquidMethod != null)
                VaporLiquidMethod.WriteXml(root);

            return root;
        }
        #endregion SaveXmlFile


        #region DataPortal

        public override void MarkAllClean()
        {
            // FieldExistsAndIsNotNull is tested first so marking clean never triggers the lazy
            // getters to create default sub-objects.
            if (FieldExistsAndIsNotNull(SetupMethodTemplate) && SetupMethod.IsDirty)
                SetupMethod.MarkAllClean();
            if (FieldExistsAndIsNotNull(CalibrationMethodTemplate) && CalibrationMethod.IsDirty)
                CalibrationMethod.MarkAllClean();
            if (FieldExistsAndIsNotNull(ResponseCorrMethodTemplate) && ResponseCorrMethod.IsDirty)
                ResponseCorrMethod.MarkAllClean();
            if (FieldExistsAndIsNotNull(ResultSetupMethodTemplate) && ResultSetupMethod.IsDirty)
                ResultSetupMethod.MarkAllClean();
            if (FieldExistsAndIsNotNull(D86MethodTemplate) && D86Method.IsDirty)
                D86Method.MarkAllClean();
            if (FieldExistsAndIsNotNull(ReidVaporMethodTemplate) && ReidVaporMethod.IsDirty)
                ReidVaporMethod.MarkAllClean();
            if (FieldExistsAndIsNotNull(VaporLiquidMethodTemplate) && VaporLiquidMethod.IsDirty)
                VaporLiquidMethod.MarkAllClean();

            MarkOld();
            // Any clean state, including one after a save or load, means the object is no longer
            // treated as the empty default.
            IsEmpty = false;
        }

        internal bool IsEmpty 
        {
            get { return _isEmpty; }
            private set { _isEmpty = value; }
        }

        public static SimDisSetup NewSimDisSetup(int detId)
        {
            return new SimDisSetup(detId);
        }

        /// <summary>
        /// Get a new simDisSetup object from given Method.
        /// </summary>
        internal static SimDisSetup GetSimDisSetupFromDatabase(Method met)
        {
            SimDisSetup simDisSetup = null;

            // get from DB, assumes there is only one SimDis collection for each analysis method
            if ((met.Source & ObjectSource.Database) != ObjectSource.None)
            {
                RtrdbConnection conn = met.DbConnection;
                if (conn.IsConnected)
                {
                    foreach (DataRow row in conn.channel.Rows)
                    {
                        if ((int)row["application_id"] == met.ApplicationId && (int)row["method_id"] == met.Id)
                        {
                            // A DBNull or non-byte value becomes null through "as", and
                            // GetSimDisSetup(byte[]) then returns null, so the next matching row
                            // is tried.
                            simDisSetup = GetSimDisSetup(row["bin_sds"] as byte[]);
                            if (simDisSetup != null)
                                break;
                        }
                    }
                }
            }

            return simDisSetup;
        }

        /// <summary>
        /// Return one SimDisSetup object with default settings.
        /// </summary>
        /// <returns>Default SimDisSetup object which is fixed. Returned null for 
        /// error cases such as no detector available.</returns>
        internal static SimDisSetup GetDefaultSimDisSetup(Method met)
        {
            // create default object. Default settings are fixed.
            // first FID detector is used no matter which one is active.
            SimDisSetup simDisSetup = null;
            // Prefers the first detector whose type text is "FID". If none matches, the first
            // detector in the list is used. With no application or no detectors, the result is
            // null.
            int detId = -1;

            GcApplication app = met.GetAncestor(typeof(GcApplication)) as GcApplication;
            if (app != null)
            {
                foreach (AppDetector det in app.DetectorList)
                {
                    if (det.DetectorTypeText == "FID")
                    {
                        detId = det.Id;
                        break;
                    }
                }
                if (detId < 0 && app.DetectorList.Count > 0)
                    detId = app.DetectorList[0].Id;
            }

            if (detId >= 0)
            {
                simDisSetup = NewSimDisSetup(detId);
                // MarkAllClean sets IsEmpty false, so IsEmpty must be set after it.
                simDisSetup.MarkAllClean();             // default object set as clean so there is no need to save to database
                simDisSetup.IsEmpty = true;
            }
            return simDisSetup;
        }

        /// <summary>
        /// Get SimDisSetup object for given Method. Return a default intial object
        /// if there is no such object defined in the database.
        /// </summary>
        /// <param name="met">Method whose SimDisSetup is needed.</param>
        internal static SimDisSetup GetSimDisSetup(Method met)
        {
            // get from DB, assumes there is only one SimDis collection for each analysis method
            SimDisSetup simDisSetup = GetSimDisSetupFromDatabase(met);

            // if no object found, return default object
            if (simDisSetup == null)
                simDisSetup = GetDefaultSimDisSetup(met);

            // May still be null when neither the database nor any detector supplies a setup.
            return simDisSetup;
        }

        /// <summary>
        /// Get SimDisSetup object for given byte stream data.
        /// </summary>
        /// <param name="bin">Byte stream representing data in serialized format.</param>
        /// <returns>Instance of SimDisSetup object. Returned null if bin is null.</returns>
        public static SimDisSetup GetSimDisSetup(byte[] bin)
        {
            SimDisSetup simDisSetup = null;

            // sanity check
            if (bin != null)
            {
                //////////////////
                // Binary Format Version
                // 1: current version
                //////////////////
                using (MemoryStream mem = new MemoryStream(bin))
                {
                    using (BinaryReader br = new BinaryReader(mem))
                    {
                        simDisSetup = GetSimDisSetup(br);
                    }
                }
            }

            return simDisSetup;
        }

        internal static SimDisSetup GetSimDisSetup(BinaryReader br)
        {
            // An unsupported version throws. A stream that is too short fails in the readers
            // rather than returning null.
            return new SimDisSetup(br);
        }

        #endregion DataPortal

        #region Object Factory
        private SimDisSetup(BinaryReader br)
        {
            // The object is a child of its method, so it is saved through the parent, not on its
            // own.
            MarkAsChild();

            // The header string is read and discarded without being compared. Only the version is
            // checked.
            EZChromBinaryUtilities.ReadString(br);
            uint version = br.ReadUInt32();
            if (version != 1)
                throw new Exception("Invalid SimDisSetup object version.");

            // The sub-objects must be read in exactly the order ToByteArray writes them. Each one
            // consumes its own bytes from the shared reader.
            LoadProperty<SetupMethod>(SetupMethodTemplate, SetupMethod.GetSetupMethod(br));
            LoadProperty<CalibrationMethod>(CalibrationMethodTemplate, CalibrationMethod.GetCalibrationMethod(br));
            LoadProperty<ResponseCorrMethod>(ResponseCorrMethodTemplate, ResponseCorrMethod.GetResponseCorrMethod(br));
            LoadProperty<ResultSetupMethod>(ResultSetupMethodTemplate, ResultSetupMethod.GetResultSetupMethod(br));
            LoadProperty<D86Method>(D86MethodTemplate, D86Method.GetD86Method(br));
            LoadProperty<ReidVaporMethod>(ReidVaporMethodTemplate, ReidVaporMethod.GetReidVaporMethod(br));
            LoadProperty<VaporLiquidMethod>(VaporLiquidMethodTemplate, VaporLiquidMethod.GetVaporLiquidMethod(br));        

            // MarkOld marks the loaded data as existing rather than new.
            MarkOld();
        }

        private SimDisSetup(int detId)
        {
            MarkAsChild();
            // Only SetupMethod is created eagerly, for the given detector. The other sub-objects
            // are created lazily by their getters.
            LoadProperty<SetupMethod>(SetupMethodTemplate, SetupMethod.NewSetupMethod(detId));
        }
        #endregion Object Factory
    }
}
