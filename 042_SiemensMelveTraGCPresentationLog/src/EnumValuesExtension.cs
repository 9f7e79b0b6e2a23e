namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System;
    using System.Windows.Markup;

    /// <summary>
    /// An <see cref="MarkupExtension"/> used to fetch the list of values of enums
    /// </summary>
    [MarkupExtensionReturnType(typeof(object[]))]
    public class EnumValuesExtension : MarkupExtension
    {
        /// <summary>
        /// Initializes a new instance of the EnumValueExtension class.
        /// </summary>
        public EnumValuesExtension()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the EnumValueExtension class.
        /// </summary>
        /// <param name="enumType">Type of the enum.</param>
        public EnumValuesExtension(Type enumType)
            : this()
        {
            this.EnumType = enumType;
        }

        /// <summary>
        /// Gets or sets a <see cref="Type"/> instance identifying an enum.
        /// </summary>
        [ConstructorArgument("enumType")]
        public Type EnumType { get; set; }
        
        /// <summary>
        /// Returns an array with the values of the enum set in <see cref="EnumType"/>,
        /// intended for binding from XAML code to the ItemsSource of a <see cref="System.Windows.Controls.ComboBox"/>
        /// </summary>
        /// <param name="serviceProvider">Object that can provide services for the markup extension.</param>
        /// <returns>The values of the enum.</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Fails when the markup is evaluated rather than at compile time if EnumType was never
            // set.
            if (this.EnumType == null)
            {
                throw new ArgumentException("The enum type is not set");
            }

            // Enum.GetValues throws if EnumType is not an enum type; values come back in
            // underlying-value order.
            return Enum.GetValues(this.EnumType);
        }
    }
}
