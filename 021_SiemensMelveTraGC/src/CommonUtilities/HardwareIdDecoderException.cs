namespace Siemens.MelveTra.GC.CommonUtilities {

    using System;


    /// <summary>
    /// The hardware ID decoder exception.
    /// </summary>
    internal class HardwareIdDecoderException : ApplicationException {

        /// <summary>
        /// Initializes a new instance of the <see cref="HardwareIdDecoderException"/> class.
        /// </summary>
        /// <param name="message">
        /// The exception message.
        /// </param>
        public HardwareIdDecoderException(string message)
            : base(message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="HardwareIdDecoderException"/> class.
        /// </summary>
        public HardwareIdDecoderException(string message, Exception innerException)
            : base(message, innerException) { }
    }
}
