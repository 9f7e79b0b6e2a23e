namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System;
    using System.Windows.Markup;
    using Siemens.MelveTra.GC.CommonUtilities;

    /// <summary>
    /// A MarkupExtension which is able to retrieve txt-File Resources (to be used e.g. for binding without code behind, for example for column headers in a grid view</summary>
    public class LocaleResourceExtension : MarkupExtension
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LocaleResourceExtension"/> class.
        /// </summary>
        /// <param name="resourceKey">The resource key to fetch the Resource.</param>
        public LocaleResourceExtension(string resourceKey)
        {
            this.ResourceKey = resourceKey;
        }

        /// <summary>
        /// Gets or sets the resource key.
        /// </summary>
        /// <value>
        /// The resource key.
        /// </value>
        public string ResourceKey { get; set; }

        /// <summary>
        /// When implemented in a derived class, gets an object that is set as the value of the target property for this markup extension.
        /// </summary>
        /// <param name="serviceProvider">Object that can provide services for the markup extension.</param>
        /// <returns>
        /// The object value to set on the property where the extension is applied.
        /// </returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            IProvideValueTarget provider = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;

            // The key is also passed as the fallback, so an unknown key shows the key text itself.
            if (this.ResourceKey != null)
            {
                string resultingValue = MessageBuilder.BuildMessage(this.ResourceKey, this.ResourceKey);
                return resultingValue;
            }
            else
            {
                // A null key fails when the markup is evaluated.
                throw new NotSupportedException();
            }
        }
    }
}
