/*
 * Empty serializable criteria type for OPC state queries; it defines no filter.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    [Serializable]
    public class DtoGcOpcStateCriteria
    {
    }
}
