/*
 * Empty criteria type for these queries; it defines no filter fields at all.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcSysDoCriteria
    {
    }
}
