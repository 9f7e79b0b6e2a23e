namespace Common
{
    // Duplicate of BLEType enum in i5classes.h
    public enum BLEventType : byte
    {
        /// <summary>
        /// Values are character codes, so this byte must match the codes shown. Adding a member
        /// needs an unused code.
        /// </summary>
        eBLEUnknown		= 0x20,
        eBLEBaseline	= 0x42,	// 'B'
        eBLEValley		= 0x56,	// 'V'
        eBLEShoulder	= 0x53,	// 'S'
        eBLEManual		= 0x4D,	// 'M'
        eBLETangent		= 0x54,	// 'T'
        eBLEFwHoriz		= 0x48,	// 'H'
        eBLEBkHoriz		= 0x68,	// 'h'
        eBLEPos			= 0x50,	// 'P'
        eBLENeg			= 0x4E,	// 'N'
        eBLEEndData		= 0x45,	// 'E'
        eBLEForce		= 0x66,	// 'f'
        eBLESplitPk		= 0x78,	// 'x'
        eBLEMoveBL		= 0x6D, // 'm'
        eBLEForceValley = 0x76,	// 'v'
        eBLEIntgOff		= 0x49, // 'I'
        eBLEDisablePkStopCorr	= 0x44,	// 'D'
        eBLEResetBL		= 0x52	// 'R'
    };
}
