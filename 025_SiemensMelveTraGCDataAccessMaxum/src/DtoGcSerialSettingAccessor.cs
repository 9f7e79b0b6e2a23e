/*
 * Converts serial port settings between business objects and database rows. Each row holds a port
 * number, a one-letter usage code and a comma-separated configuration string. Reading splits that
 * string into baud rate, parity, data bits, stop bits, flow control and an optional interface
 * standard. Writing rebuilds it in the same field order, so both directions must change together.
 * Writing port 1 also copies its configuration into the modbus_setting column of system_control
 * over the shared connection.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

#endregion

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcSerialSettingAccessor: 
        DtoGcGenericAccessorBase<
            IDtoGcSerialSetting, 
            DtoGcSerialSetting, 
            object, 
            DaoGcSerialSettings, 
            DaoGcSerialSettingsAccessor, 
            DaoGcSerialSettingsPrimaryKey>,
        IDtoGcSerialSettingAccessor
    {
        /// <summary>
        /// Returns four new objects for ports 1 to 4 on each call. Ports 1 and 2 get 9600 baud,
        /// eight data bits, no parity and one stop bit. Port 1 is Modbus on RS232, and port 2 is
        /// the printer with the default standard. Ports 3 and 4 only get their number and NotUsed,
        /// so every other field keeps what the DtoGcSerialSetting constructor gives. Port 8 is not
        /// in the list.
        /// </summary>
        public List<IDtoGcSerialSetting> CreateDefaultList()
        {
            DtoGcSerialSetting serialSetting1 = new DtoGcSerialSetting();
            serialSetting1.PortNumber = PortId.Port1;
            serialSetting1.BaudRate = BaudrateType._9600;
            serialSetting1.DataBits = SerialDataBits.Eight;
            serialSetting1.Parity = SerialParity.none;
            serialSetting1.StopBits = SerialStopBits.One;
            serialSetting1.DefaultUsage = SerialPortDefaultUsage.Modbus;
            serialSetting1.Standard = SerialCommunicationStandard.RS232;

            DtoGcSerialSetting serialSetting2 = new DtoGcSerialSetting();
            serialSetting2.PortNumber = PortId.Port2;
            serialSetting2.BaudRate = BaudrateType._9600;
            serialSetting2.DataBits = SerialDataBits.Eight;
            serialSetting2.Parity = SerialParity.none;
            serialSetting2.StopBits = SerialStopBits.One;
            serialSetting2.DefaultUsage = SerialPortDefaultUsage.Printer;
            serialSetting2.Standard = SerialCommunicationStandard.Default;

            DtoGcSerialSetting serialSetting3 = new DtoGcSerialSetting();
            serialSetting3.PortNumber = PortId.Port3;
            serialSetting3.DefaultUsage = SerialPortDefaultUsage.NotUsed;

            DtoGcSerialSetting serialSetting4 = new DtoGcSerialSetting();
            serialSetting4.PortNumber = PortId.Port4;
            serialSetting4.DefaultUsage = SerialPortDefaultUsage.NotUsed;

            //Das Ergebnis zurückgeben
            return new List<IDtoGcSerialSetting> { 
                                                      serialSetting1, 
                                                      serialSetting2, 
                                                      serialSetting3, 
                                                      serialSetting4 };
        }

        #region abstract methods from the base class
        /// <summary>
        /// The criteria is ignored, so every call returns a fresh key with no field set here.
        /// </summary>
        protected override DaoGcSerialSettingsPrimaryKey mapCriteriaToDaoKey(object criteria)
        {
            return new DaoGcSerialSettingsPrimaryKey();
        }

        //Hier wird zwischen dem Dao- und dem Dto- object gemappt
        protected override void MapDaoToDto(DaoGcSerialSettings dao, DtoGcSerialSetting dto)
        {
            // The port number is mapped first, so an unknown stored value throws before any other
            // field is filled.
            dto.PortNumber = this.MapPortNumberToPortId(dao.Portnum);
            // Any code other than "M" or "P" reads back as NotUsed, including null and the "X"
            // that MapDtoToDao writes.
            dto.DefaultUsage = SerialPortDefaultUsage.NotUsed;
            if (dao.Default_use != null)
            {
                if (dao.Default_use.Equals("M"))
                {
                    dto.DefaultUsage = SerialPortDefaultUsage.Modbus;
                }
                else if (dao.Default_use.Equals("P"))
                {
                    dto.DefaultUsage = SerialPortDefaultUsage.Printer;
                }
            }

            if (dao.Configuration == null)
            {
                return;
            }

            string configString = dao.Configuration;
            Regex regEx = new Regex(",");
            // For example, "9600,e,7,2,h,485" splits into six fields: 9600 baud, even parity,
            // seven data bits, two stop bits, hardware flow control and RS485. A string with no
            // comma, including an empty one, gives one field, so the block below is skipped
            // without error.
            string[] elements = regEx.Split(configString);

            if (elements.Length > 1)
            {
                // Two fields throw here, and three or more pass, so elements[1] and elements[2]
                // below are always present.
                if (!this.CheckValidConfig(elements))
                {
                    throw new UserMessageException("Unexpected data in serial_settings: " + configString);
                }

                // Int32.Parse throws a FormatException if the first field is not a number.
                dto.BaudRate = InterfaceEnumsConverters.ConvertNullableIntToBaudrateType(Int32.Parse(elements[0]));
                // A parity letter other than n, o or e matches none of the three checks and leaves
                // Parity unchanged.
                if (elements[1].Equals("n"))
                {
                    dto.Parity = SerialParity.none;
                }

                if (elements[1].Equals("o"))
                {
                    dto.Parity = SerialParity.odd;
                }

                if (elements[1].Equals("e"))
                {
                    dto.Parity = SerialParity.even;
                }

                // Only "8" means eight data bits; any other value, not just "7", gives seven.
                if (elements[2].Equals("8"))
                {
                    dto.DataBits = SerialDataBits.Eight;
                }
                else
                {
                    dto.DataBits = SerialDataBits.Seven;
                }

                // Only a fourth field of "2" gives two stop bits. Anything else, including a
                // missing fourth field, gives one stop bit. With exactly three fields, elements[3]
                // is not read.
                if ((elements.Length > 3) && elements[3].Equals("2"))
                {
                    dto.StopBits = SerialStopBits.Two;
                }
                else
                {
                    dto.StopBits = SerialStopBits.One;
                }

                // Any fifth field other than "n" means hardware flow control. Without a fifth
                // field, FlowControl is left as it was.
                if ((elements.Length > 4) && (elements[4] != null))
                {
                    if (elements[4].Equals("n"))
                    {
                        dto.FlowControl = SerialFlowControl.None;
                    }
                    else
                    {
                        dto.FlowControl = SerialFlowControl.Hardware;
                    }
                }

                // Port 1 defaults to RS232 and port 2 to the default standard. A sixth field of
                // "485" or "232" overrides this default, and any other sixth field keeps it. Ports
                // 3, 4 and 8 get a standard only from a sixth field.
                if (dao.Portnum == 1)
                {
                    dto.Standard = SerialCommunicationStandard.RS232;
                }

                if (dao.Portnum == 2)
                {
                    dto.Standard = SerialCommunicationStandard.Default;
                }

                if ((elements.Length > 5) && (elements[5] != null))
                {
                    if (elements[5].Equals("485"))
                    {
                        dto.Standard = SerialCommunicationStandard.RS485;
                    }
                    else if (elements[5].Equals("232"))
                    {
                        dto.Standard = SerialCommunicationStandard.RS232;
                    }
                }
            }
        }
        
        private bool CheckValidConfig(string[] elements)
        {
            if (elements.Length < 3)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        //Hier wird zwischen dem Dto- und dem Dao- object gemappt
        protected override void MapDtoToDao(IDtoGcSerialSetting dto, DaoGcSerialSettings dao)
        {
            CS3Trace log = OBJECT.CS3Trace(this);
            // The string is built as baud, parity, data bits, stop bits and flow control, plus
            // "232" or "485" unless Standard is Default, in the order MapDaoToDto reads. For
            // example, 9600 baud, no parity, eight bits, one stop bit, no flow control and RS232
            // give "9600,n,8,1,n,232".
            StringBuilder builder = new StringBuilder();

            builder.Append(InterfaceEnumsConverters.ConvertBaudrateTypeToNullableInt(dto.BaudRate));
            builder.Append(',');
            // Each switch appends nothing for a value without a case, which leaves that field
            // empty between its commas.
            switch (dto.Parity)
            {
                case SerialParity.none:
                builder.Append('n');
                break;
                case SerialParity.odd:
                builder.Append('o');
                break;
                case SerialParity.even:
                builder.Append('e');
                break;
            }
            builder.Append(',');

            switch (dto.DataBits)
            {
                case SerialDataBits.Eight:
                builder.Append('8');
                break;
                case SerialDataBits.Seven:
                builder.Append('7');
                break;
            }
            builder.Append(',');

            switch (dto.StopBits)
            {
                case SerialStopBits.One:
                builder.Append('1');
                break;
                case SerialStopBits.Two:
                builder.Append('2');
                break;
            }
            builder.Append(',');

            switch (dto.FlowControl)
            {
                case SerialFlowControl.Hardware:
                builder.Append('h');
                break;
                case SerialFlowControl.None:
                builder.Append('n');
                break;
            }
            // The sixth separator is added only for a non-default standard. A Default standard
            // therefore ends the string after the flow field, and reading it back falls to the
            // per-port default.
            if (dto.Standard != SerialCommunicationStandard.Default)
            {
                builder.Append(',');
            }
            switch (dto.Standard)
            {
                case SerialCommunicationStandard.RS232:
                    builder.Append("232");
                    break;
                case SerialCommunicationStandard.RS485:
                    builder.Append("485");
                    break;
            }
            // No dao field has been set yet, so an unknown PortId throws with the dao untouched.
            dao.Portnum = this.MapPortIdToPortNumber(dto.PortNumber);

            // now set the default_use field
            if (dto.DefaultUsage == SerialPortDefaultUsage.Modbus)
            {
                // Each usage maps to one letter that MapDaoToDto reads back. A usage other than
                // Modbus, Printer or NotUsed leaves Default_use as it was.
                dao.Default_use = "M";
            }
            if (dto.DefaultUsage == SerialPortDefaultUsage.Printer)
            {
                dao.Default_use = "P";
            }
            if (dto.DefaultUsage == SerialPortDefaultUsage.NotUsed)
            {
                dao.Default_use = "X";
            }
            dao.Configuration = builder.ToString();
            if (dto.PortNumber == PortId.Port1)
            {
                // The value is the stored configuration with a "1:" prefix, for example
                // "1:9600,n,8,1,n,232".
                string currentUsingModbusSettings = "1:" + builder.ToString();
                SqlUpdateBuilder sqlUpdateBuilder = new SqlUpdateBuilder("system_control");
                sqlUpdateBuilder.AddValueField("id", 1, true);
                sqlUpdateBuilder.AddValueField("modbus_setting", currentUsingModbusSettings, false);
                log.Info(modbus_settings => currentUsingModbusSettings);

                try
                {
                    // A failure of this extra update is only logged, so the dao mapping above
                    // stays complete and the caller sees no error.
                    _con.ExecuteNonQuery(sqlUpdateBuilder);
                }
                catch (Exception e)
                {
                    log.LogException(e);
                }
            }
        }

        // this works only for our specific implementation
        // danger: Not robust against database errors
        private PortId MapPortNumberToPortId(int portNum)
        {
            // Stored port numbers 1 to 4 map to Port1 to Port4 and 8 maps to Port8. Any
            // other value is logged and throws, which aborts the whole read. MapPortIdToPortNumber
            // must stay the exact inverse of this mapping.
            switch (portNum)
            {
                case 1:
                    return PortId.Port1;
                case 2:
                    return PortId.Port2;
                case 3:
                    return PortId.Port3;
                case 4:
                    return PortId.Port4;
                case 8:
                    return PortId.Port8; // Port 8 is virtual port
                default:
                    CS3Trace log = OBJECT.CS3Trace(this);
                    string msgText = "Unexpected PortNumber: " + portNum;
                    log.Error(msg => msgText);
                    throw new Exception();
            }
        }

        // this works only for our specific implementation
        // danger: Not robust against database errors
        private int MapPortIdToPortNumber(PortId portId)
        {
            // This is the exact inverse of MapPortNumberToPortId: Port1 to Port4 give 1 to 4 and
            // Port8 gives 8. Any other value is logged and throws.
            switch (portId)
            {
                case PortId.Port1:
                    return 1;
                case PortId.Port2:
                    return 2;
                case PortId.Port3:
                    return 3;
                case PortId.Port4:
                    return 4;
                case PortId.Port8:
                    return 8;
                default:
                    CS3Trace log = OBJECT.CS3Trace(this);
                    string msgText = "Unexcpected PortId: " + portId;
                    log.Error(msg => msgText);
                    throw new Exception();
            }
        }
        #endregion

    }

                                   

    
}
