/*
 * Declares validation reporting: every broken-rule message, and whether any broken rule is
 * critical.
 */
using System;
using System.Collections.Generic;
using Csla;

namespace Siemens.MelveTra.GC.Model
{
    public interface IRecursiveValidation
    {
        IList<string> GetMessagesFromAllBrokenRules();
        bool HasCriticalBrokenRule();
    }
}
