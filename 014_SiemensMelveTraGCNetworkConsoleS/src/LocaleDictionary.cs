/*
 * Supplies the English text for the four message keys used by the console host; Program registers
 * an instance with MessageBuilder before any window caption or prompt is built.
 */
using System;

namespace Siemens.MelveTra.GC.Network.ConsoleServiceHost
{
    public class LocaleDictionary : CommonUtilities.ILocMessageSource
    {
        public bool LookupMessageId(string key, ref string value)
        {
            bool rc = false;

            // Sets value and returns true only for a known key; any other key, including null,
            // which matches no case, returns false and leaves value as passed in.
            switch( key )
            {
                case "steCaption_DL_Title":
                {
                    rc = true;
                    value = @"GCP Data Logger";
                    break;
                }
                case "steCaption_DL_TitleRunning":
                {
                    rc = true;
                    value = @"GCP Data Logger - Running";
                    break;
                }
                case "steMessage_DL_WantToStop":
                {
                    rc = true;
                    value = @"Do you really want to stop the Gas Chromatograph Portal Data Logger?";
                    break;
                }
                case "steMessage_DL_FoundRunningDL":
                {
                    rc = true;
                    value = @"Found a running data logger.";
                    break;
                }
            }

            return rc;
        }
    }
}
