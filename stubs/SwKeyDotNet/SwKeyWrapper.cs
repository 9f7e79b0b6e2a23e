// Stand-in for the software licence key library, which can not be had here. It always refuses:
// no key is registered for any application, every key is invalid and nothing is ever stored, so
// the program runs in its unlicensed (demo) mode. No setting, date or key passes it.
namespace Siemens.MelveTra.Common.SwKeyDotNet
{
    public static class SwKeyWrapper
    {
        /// <summary>The licensed applications a key can be registered for.</summary>
        public enum ESwKeyApp
        {
            ESWKEY_APP_DESKTOP,
            ESWKEY_APP_EXPORTWIZARD,
            ESWKEY_APP_ODBC,
            ESWKEY_APP_PLTCONFIG,
            ESWKEY_APP_WEB,
            ESWKEY_APP_BLOCK_CHART_IT,
            ESWKEY_APP_BATCH_OPT,
        }

        /// <summary>Opens the key store; the stand-in has none, so there is nothing to open.</summary>
        public static void DNSetSwKeyInit(int magic)
        {
        }

        /// <summary>The registration of an application: always none (empty, length 0).</summary>
        public static int DNGetSwKeyReg(int application, out string registration)
        {
            registration = string.Empty;
            return 0;
        }

        /// <summary>Checks a registration for an application: 0 would mean valid; always refused (-1).</summary>
        public static int DNValidateSwKeyApp(int application, int option, string registration, int count)
        {
            return -1;
        }

        /// <summary>Decodes a key: no key decodes, so the raw key is empty; -1 tells the failure.</summary>
        public static int DNCodeToSwKey(string key, ref string rawKey)
        {
            rawKey = string.Empty;
            return -1;
        }

        /// <summary>The name of a licensed application.</summary>
        public static string DNGetSwKeyAppName(int application)
        {
            return System.Enum.IsDefined(typeof(ESwKeyApp), application) ? ((ESwKeyApp)application).ToString() : string.Empty;
        }

        /// <summary>The customer a key belongs to: none, so serial number 0 and empty text.</summary>
        public static int DNGetSwKeyCustomer(string key, ref string customerInfo)
        {
            customerInfo = string.Empty;
            return 0;
        }

        /// <summary>The licence text of a key: empty, as no key is valid.</summary>
        public static int DNFormatSwKeyLicense(string key, ref string licenseText)
        {
            licenseText = string.Empty;
            return -1;
        }
    }
}
