/*
 * Exposes one row of the sys_hardware table as typed properties and links that hardware to
 * application-level records. HardwareType is derived from the integer type column and picks which
 * application table applies: detector, pressure controller or temperature controller. AssignToApp
 * adds a link in that table, Buddies finds existing links with the same HrdwrId, and UsedByApps
 * joins the names of their parents. The Sys* methods collect analog and digital I/O entries whose
 * sub-module type and PIC number match this controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BO = Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess.MxSysController;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    public class MxSysController : BOHardwareBase<BO>
    {
        public static string TableName;
        public static string FieldNames;

        /// <summary>
        /// Property2FieldMap is a static of the closed type BOBase&lt;MxSysController&gt;, so this
        /// map belongs to this class alone. Its keys must be the property names below and its
        /// values the columns their accessors read.
        /// </summary>
        static MxSysController()
        {
            TableName = "sys_hardware";
            FieldNames = "*";
            BOBase<BO>.Property2FieldMap = new Dictionary<string, string>
            {
                { "HrdwrId", "hrdwr_id" },
                { "Type", "type" },
                { "Status", "status" },
                { "ModuleId", "module_id" },
                { "Channel", "channel" },
                { "PicId", "pic_id" }
            };
        }

        /// <summary>
        /// Buddies and AssignToApp compare and copy this value, so it is the key that ties hardware
        /// to its application links.
        /// </summary>
        public override string HrdwrId
        {
            get { return this.Field<string>("hrdwr_id"); }
            set { this.SetField<string>("hrdwr_id", value); }
        }

        public int? Type
        {
            get { return this.Field<int?>("type"); }
            set { this.SetField<int?>("type", value); }
        }

        public int? Status
        {
            get { return this.Field<int?>("status"); }
            set { this.SetField<int?>("status", value); }
        }

        public string ModuleId
        {
            get { return this.Field<string>("module_id"); }
            set { this.SetField<string>("module_id", value); }
        }

        public int? Channel
        {
            get { return this.Field<int?>("channel"); }
            set { this.SetField<int?>("channel", value); }
        }

        public int? PicId
        {
            get { return this.Field<int?>("pic_id"); }
            set { this.SetField<int?>("pic_id", value); }
        }

        /// <summary>
        /// Returns null for any other hardware type. The new link's Id is the current largest Id in
        /// the target table plus one, e.g. existing detector links 2 and 5 give 6. Fields are set
        /// before Persist, the same create, set, persist order that Program uses.
        /// </summary>
        public IBO AssignToApp(MxApplication app)
        {
            if (this.HardwareType == HardwareType.Detector)
            {
                var det = this.Create<MxAppDetector>();
                det.Id = this.All<MxAppDetector>().Max<MxAppDetector>(bo => bo.Id, 0) + 1;
                det.ApplicationId = app.Id;
                det.HrdwrId = this.HrdwrId;
                det.Persist();
                return det;
            }
            else if (this.HardwareType == HardwareType.PressureController)
            {
                var pc = this.Create<MxAppPressureController>();
                pc.Id = this.All<MxAppPressureController>().Max<MxAppPressureController>(bo => bo.Id, 0) + 1;
                pc.ApplicationId = app.Id;
                pc.HrdwrId = this.HrdwrId;
                pc.Persist();
                return pc;
            }
            else if (this.HardwareType == HardwareType.TemperatureController)
            {
                var tc = this.Create<MxAppTemperatureController>();
                tc.Id = this.All<MxAppTemperatureController>().Max<MxAppTemperatureController>(bo => bo.Id, 0) + 1;
                tc.ApplicationId = app.Id;
                tc.HrdwrId = this.HrdwrId;
                tc.Persist();
                return tc;
            }
            else
                return null;
        }

        /// <summary>
        /// Returns null for hardware types that have no application table, and UsedByApps replaces
        /// that null with an empty array.
        /// </summary>
        public IBO[] Buddies()
        {
            if (this.HardwareType == HardwareType.Detector)
            {
                return this.All<MxAppDetector>().Where(bo => bo.HrdwrId == this.HrdwrId).ToArray();
            }
            else if (this.HardwareType == HardwareType.PressureController)
            {
                return this.All<MxAppPressureController>().Where(bo => bo.HrdwrId == this.HrdwrId).ToArray();
            }
            else if (this.HardwareType == HardwareType.TemperatureController)
            {
                return this.All<MxAppTemperatureController>().Where(bo => bo.HrdwrId == this.HrdwrId).ToArray();
            }
            else
                return null;
        }

        public string UsedByApps
        {
            get
            {
                // Parent().Name is bound at run time through dynamic, so each link type must
                // expose a Parent() whose result has a Name, or a RuntimeBinderException is
                // thrown. For example, links to applications named A and B give "A,B".
                return string.Join<object>(",", from b in (this.Buddies() ?? new IBO[0]) select ((dynamic)b).Parent().Name);
            }
        }

        /// <summary>
        /// Matches on both SubModuleType and PIC number. The same filter is repeated in the three
        /// methods below for the other I/O kinds.
        /// </summary>
        public MxSysAnalogInput[] SysAnalogInput()
        {

            return this.All<MxSysAnalogInput>().Where(
                        ai =>
                            ai.SubModuleType == SubModuleType
                            && ai.HID.PicNumber == PicId
                  ).ToArray();
        }
        public MxSysAnalogOutput[] SysAnalogOutput()
        {
            return this.All<MxSysAnalogOutput>().Where(
                        ai =>
                            ai.SubModuleType == SubModuleType
                            && ai.HID.PicNumber == PicId
                  ).ToArray();
        }
        public MxSysDigitalInput[] SysDigitalInput()
        {
            return this.All<MxSysDigitalInput>().Where(
                        ai =>
                            ai.SubModuleType == SubModuleType
                            && ai.HID.PicNumber == PicId
                  ).ToArray();
        }
        public MxSysDigitalOutput[] SysDigitalOutput()
        {
            return this.All<MxSysDigitalOutput>().Where(
                        ai =>
                            ai.SubModuleType == SubModuleType
                            && ai.HID.PicNumber == PicId
                  ).ToArray();
        }


        /// <summary>
        /// The setter writes through Type, so changing HardwareType changes the stored type column.
        /// </summary>
        public HardwareType HardwareType
        {
            get { return HardwareTypeMap.X.ToEnum(this.Type); }
            set { this.Type = HardwareTypeMap.X.ToValue(value); }
        }
    }
}
