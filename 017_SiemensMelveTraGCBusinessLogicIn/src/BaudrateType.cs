using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Baudrate values available for the serial port communication of Maxum(TM) II analyzer.
    /// </summary>
    /// <remarks>
    /// byte compareValue = (byte)BaudrateType._50;
    /// </remarks>
    public enum  BaudrateType : int
    {
        /// <summary>
        /// Enum values are list indices, not baud rates. For example 9600 baud is stored as 12, so
        /// cast to the index and never to the rate.
        /// </summary>
        _50 = 0,
        _75 = 1,
        _110 = 2,
        _134 = 3,
        _150 = 4,
        _200 = 5,
        _300 = 6,
        _600 = 7,
        _1200 = 8,
        _1800 = 9,
        _2400 = 10,
        _4800 = 11,
        _9600 = 12,
        _19200 = 13,
        _38400 = 14,
        _57600 = 15,
        _115200 = 16
    }
    
}
