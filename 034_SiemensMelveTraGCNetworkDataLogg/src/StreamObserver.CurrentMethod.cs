/*
 * Builds a snapshot of one analyzer method for logging. It looks up the method row by application
 * id and method id, then copies the row's name, id and compressed binary blocks, along with the
 * database serial number. It then attaches one Channel for each matching channel row and computes
 * the signature last. Any exception, including one caused by a missing method row, is traced and
 * makes the method return null.
 */
using System;
using System.Data;
using System.Linq;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.DataAccess.Common;
using Siemens.MelveTra.GC.Network.DataLogger.Contracts;
using Microsoft.CSharp.RuntimeBinder;
using Siemens.MelveTra.GC.CommonUtilities;
using GCA = Siemens.MelveTra.GC.DataAccess.Maxum;

namespace Siemens.MelveTra.GC.Network.DataLogger
{
    public partial class StreamObserver
    {
        private Method ConstructCurrMethod(
            int appId, int methodId,
            DateTime logTime)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            Method method = new Method();
            try
            {
                var rows = at_method.Rows2();

                // FirstOrDefault yields null when no row matches, and the member access on a null
                // dynamic below then throws, so the catch returns null.
                dynamic cmethod = rows.FirstOrDefault((dynamic m) =>
                    (m.application_id == appId && m.method_id == methodId));

                method.LogTime = logTime;
                method.SerialNumber = MDB.SerialNumber.TakeN(32);
                method.MethodId = cmethod.method_id;
                method.MethodName = cmethod.method_name.TakeN(80);
                // BinCfg is not read from the row but built separately from the application id and
                // the method id just copied.
                method.BinCfg = BinCfgBuilder.GetBinCfg(appId, method.MethodId);
                method.BinRun = EX.Compressed(cmethod.bin_run as byte[]);
                method.BinCyc = EX.Compressed(cmethod.bin_cyc as byte[]);
                method.BinBlf = EX.Compressed(cmethod.bin_blf as byte[]);
                method.BinBlh = EX.Compressed(cmethod.bin_blh as byte[]);

                Table ch = (Table)((dynamic)MDB.Tables).channel;

                // Channel rows are filtered on the same application id and method id, so only this
                // method's channels are attached.
                foreach (DataRow crow in ch.Where(
                    new Func<string, object>[]{
                (application_id) => appId,
                (method_id) => method.MethodId
            }).Rows)
                {
                    dynamic cchennel = crow.DO();

                    Channel channel = new Channel();
                    channel.LogTime = logTime;
                    channel.SerialNumber = method.SerialNumber.TakeN(32);
                    channel.ChannelId = cchennel.channel;
                    channel.BinInt = EX.Compressed(cchennel.bin_int as byte[]);
                    channel.BinMif = EX.Compressed(cchennel.bin_mif as byte[]);
                    channel.BinNpk = EX.Compressed(cchennel.bin_npk as byte[]);
                    channel.BinPrf = EX.Compressed(cchennel.bin_prf as byte[]);
                    channel.BinMap = EX.Compressed(cchennel.bin_map as byte[]);
                    channel.BinSmo = EX.Compressed(cchennel.bin_smo as byte[]);
                    channel.BinBln = EX.Compressed(cchennel.bin_bln as byte[]);
                    channel.BinSds = EX.Compressed(cchennel.bin_sds as byte[]);
                    method.Channels.Add(channel);
                }

                // The signature is computed after every field and channel has been set.
                method.Signature = method.CalcMd5();
                return method;
            }
            catch (Exception e)
            {
                // The partly built method is logged with the error message, showing which fields
                // were filled before the failure.
                trace.Error(AO => AnalyzerObserver.Ident,
                            XX => e.Message,
                     MethodObj => method.ToString2(true));
                return null;
            }
        }

    }
}
