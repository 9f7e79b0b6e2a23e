/*
 * Extension lookups on any BOBase<T> that return the first MxApplication or MxMethod whose Id
 * matches; First throws InvalidOperationException when none does.
 */
using System;
using System.Linq;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    public static class ComfortFunctions
    {
        public static MxApplication ApplicationFromId<T>(this BOBase<T> boBase, int appId) 
        {
            return boBase.All<MxApplication>().First(app => app.Id == appId);
        }

        public static MxMethod MethodFromId<T>(this BOBase<T> boBase, int methId) 
        {
            return boBase.All<MxMethod>().First(bo => bo.Id == methId);
        }

    }
}
