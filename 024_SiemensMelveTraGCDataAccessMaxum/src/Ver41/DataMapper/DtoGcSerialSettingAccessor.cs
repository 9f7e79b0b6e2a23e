/*
 * Stores serial port settings as one packed string in the Modbus_setting column of the system
 * control row and unpacks it again. MapDtoToDao writes
 * "port:baud,parity,databits,stopbits[,standard]", where port is COM1, COM2, 1 for Multiplexer or
 * 2 for Sampling. MapDaoToDto splits that string on ':' and then on ',' to read it back. A null
 * column stands for "no serial port" in both directions. Criteria are ignored, so every lookup
 * uses an empty key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Ver41.DataMapper
{
    internal class DtoGcSerialSettingAccessor : DtoGcGenericAccessorBase<

        IDtoGcSerialSetting,
        DtoGcSerialSetting,
        object,
        DaoGcSystemControl,
        DaoGcSystemControlAccessor,
        DaoGcSystemControlPrimaryKey
        >, IDtoGcSerialSettingAccessor
    {

        /// <summary>
        /// Builds one default entry without touching storage. PortNumber and FlowControl are left
        /// at their DTO defaults.
        /// </summary>
        public List<IDtoGcSerialSetting> CreateDefaultList()
        {
            DtoGcSerialSetting dto = new DtoGcSerialSetting();

            dto.BaudRate = BaudrateType.br9600;
            dto.DataBits = SerialDataBits.Data8;
            dto.Parity = SerialParity.none;
            dto.StopBits = SerialStopBits.One;
            dto.DefaultUsage = SerialPortDefaultUsage.Not_Used;
            dto.Standard = SerialCommunicationStandard.R485;


            return new List<IDtoGcSerialSetting>() { dto };
        }

        /// <summary>
        /// For example, "2:19200,e,7" gives port Sampling, baud converted from 19200, even parity
        /// and 7 data bits. With only three fields after the colon it gets one stop bit, and
        /// Standard is left untouched because the port is not COM1 or COM2 and there is no fifth
        /// field.
        /// </summary>
        protected override void MapDaoToDto(DaoGcSystemControl dao, DtoGcSerialSetting dto)

        {
 
           

            String encodedValues = dao.Modbus_setting;

            // A null column means no port. Standard and DefaultUsage are not set on this path and
            // keep what the DTO already holds.
            if (encodedValues == null)
            {
               dto.PortNumber = PortId.No_Serial;
               dto.BaudRate = BaudrateType.br9600;
               dto.Parity = SerialParity.none;
                dto.DataBits = SerialDataBits.Data8;
                dto.StopBits = SerialStopBits.One;
                dto.FlowControl = SerialFlowControl.None;
            }
            else
            {
                Regex regex = new Regex(":");
                String[] resultsOne = regex.Split(encodedValues);
                dto.PortNumber = MapStringToPortId(resultsOne[0]);
                // COM1 and COM2 start with Standard R232, which a fifth field can override below.
                switch (dto.PortNumber)
                {
                    case PortId.COM1:
                        dto.Standard = SerialCommunicationStandard.R232;
                        break;
                    case PortId.COM2:
                        dto.Standard = SerialCommunicationStandard.R232;
                        break;
                }

                dto.DefaultUsage = SerialPortDefaultUsage.Not_Used;

                Regex regex2 = new Regex(",");
                // Text without ':' leaves resultsOne with a single element, so indexing [1] throws
                // IndexOutOfRangeException. A non-numeric baud field makes int.Parse throw
                // FormatException.
                String[] resultsTwo = regex2.Split(resultsOne[1]);

                dto.BaudRate = InterfaceEnumsConverters.ConvertNullableIntToBaudrateType(int.Parse(resultsTwo[0]));

                // Letters other than lower-case n, o or e leave Parity unchanged.
                if (resultsTwo[1].Equals("n"))
                {
                    dto.Parity = SerialParity.none;
                }

                if (resultsTwo[1].Equals("o"))
                {
                    dto.Parity = SerialParity.odd;
                }

                if (resultsTwo[1].Equals("e"))
                {
                    dto.Parity = SerialParity.even;
                }

                // Any data bits field other than "8" reads as 7 bits.
                if (resultsTwo[2].Equals("8"))
                {
                    dto.DataBits = SerialDataBits.Data8;
                }
                else
                {
                    dto.DataBits = SerialDataBits.Data7;
                }

                // The stop bits field is optional. When it is missing, or is anything but "2", it
                // reads as one.
                if (resultsTwo.Count() > 3)
                {
                    if (resultsTwo[3].Equals("2"))
                    {
                        dto.StopBits = SerialStopBits.Two;
                    }
                    else
                    {
                        dto.StopBits = SerialStopBits.One;
                    }
                }
                else
                {
                    dto.StopBits = SerialStopBits.One;
                }

                // A fifth field of 232 or 485 sets the standard. Any other value keeps what was
                // set before.
                if (resultsTwo.Count() > 4)
                {
                    if (resultsTwo[4].Equals("232"))
                    {
                        dto.Standard = SerialCommunicationStandard.R232;
                    }


                    if (resultsTwo[4].Equals("485"))
                    {
                        dto.Standard = SerialCommunicationStandard.R485;

                    }
                }
                dto.FlowControl = SerialFlowControl.None;

            }
        }

        /// <summary>
        /// Upper-casing makes the match case-insensitive, so "com1" is accepted. Any other text is
        /// traced as an error and raises a plain Exception, which aborts MapDaoToDto.
        /// </summary>
        private PortId MapStringToPortId(String encodedPort)
        {
            encodedPort = encodedPort.ToUpperInvariant();
            switch (encodedPort)
            {
                case "COM1":
                    return PortId.COM1;
                case "COM2":
                    return PortId.COM2;
                case "1":
                    return PortId.Multiplexer;
                case "2":
                    return PortId.Sampling;
                default:
                    {
                        string msgText = "Unexcpected encoded Port: " + encodedPort;
                        OBJECT.CS3Trace(this).Error(msg => msgText);
                        throw new Exception();
                    }
            }

        }

        protected override void MapDtoToDao(IDtoGcSerialSetting dto, DaoGcSystemControl dao)
        {
            // Every write targets the row with Id 1.
            dao.Id = 1;
            StringBuilder encodedValues = new StringBuilder();

            // No_Serial is written as null, which MapDaoToDto reads back as No_Serial.
            if (dto.PortNumber == PortId.No_Serial)
            {
                dao.Modbus_setting = null;
            }
            else
            {
                switch (dto.PortNumber)
                {
                    case PortId.COM1:
                        encodedValues.Append(@"COM1");
                        break;
                    case PortId.COM2:
                        encodedValues.Append(@"COM2");
                        break;
                    case PortId.Multiplexer:
                        encodedValues.Append(1);
                        break;
                    case PortId.Sampling:
                        encodedValues.Append(2);
                        break;

                }
                encodedValues.Append(':');
                // The standard is written as a fifth field after the stop bits, so it survives
                // reading back.
                encodedValues.Append(InterfaceEnumsConverters.ConvertBaudrateTypeToNullableInt(dto.BaudRate));
                encodedValues.Append(',');
                // Each enum value becomes the character the reader compares against. For example,
                // none, Data8, One and R485 append ",n,8,1,485" after the baud.
                switch (dto.Parity)
                {
                    case SerialParity.none:
                        encodedValues.Append('n');
                        break;
                    case SerialParity.odd:
                        encodedValues.Append('o');
                        break;
                    case SerialParity.even:
                        encodedValues.Append('e');
                        break;
                }
                encodedValues.Append(',');
                switch (dto.DataBits)
                {
                    case SerialDataBits.Data8:
                        encodedValues.Append('8');
                        break;
                    case SerialDataBits.Data7:
                        encodedValues.Append('7');
                        break;
                }
                encodedValues.Append(',');
                switch (dto.StopBits)
                {
                    case SerialStopBits.One:
                        encodedValues.Append('1');
                        break;
                    case SerialStopBits.Two:
                        encodedValues.Append('2');
                        break;
                }
                // The standard carries its own leading comma, so an unlisted standard leaves four
                // fields, which the reader accepts.
                switch (dto.Standard)
                {
                    case SerialCommunicationStandard.R232:
                        encodedValues.Append(",232");
                        break;
                    case SerialCommunicationStandard.R485:
                        encodedValues.Append(",485");
                        break;
                }

                dao.Modbus_setting = encodedValues.ToString();
            }
        }

        /// <summary>
        /// The criteria argument is ignored, and a new empty key is returned.
        /// </summary>
        protected override DaoGcSystemControlPrimaryKey mapCriteriaToDaoKey(object criteria)
        {
            var pkDao = new DaoGcSystemControlPrimaryKey();

            return pkDao;
        }


    }
}
