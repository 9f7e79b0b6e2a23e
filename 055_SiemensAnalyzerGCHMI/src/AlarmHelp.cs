/*
 * Looks up localized alarm description and action texts through the form's AlarmHelpLocalizer,
 * building the key from a prefix and the text id; for example, id 12 gives "AlarmDesc_12".
 */
namespace Siemens.Analyzer.GC.HMI
{
    using System;
    using System.Resources;
    using System.Windows.Forms;

    internal class AlarmHelp
    {
        LocalHMIForm _hmiForm;

        public AlarmHelp(LocalHMIForm hmiForm)
        {
            _hmiForm = hmiForm;
        }

        public string GetAlarmHelp(int textid)
        {
            return _hmiForm.AlarmHelpLocalizer.GetText("AlarmDesc_" + textid);
        }

        public string GetAlarmAction(int textid)
        {
            return _hmiForm.AlarmHelpLocalizer.GetText("AlarmAction_" + textid);
        }
    }
}
