/*
 * Converts between business-layer sequence entry objects and their generated database rows, and
 * hands each database call to one internal accessor held in a field. Every public operation first
 * gives that accessor the connection from the inherited _con field. It then maps objects with
 * MapDtoToDao before the call, or with MapDaoToDto after it. The run type is stored as an integer
 * bit mask and translated flag by flag in both directions. Creating or reading a single object is
 * refused, so reads go through QueryList, and writes go through update, insert and delete.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Provides basic database reads
    /// </summary>
    public class DtoGcSequenceEntryAccessor : DtoAccessorBase, IDtoGcSequenceEntryAccessor
    {
        #region IDtoAccessor<...> members

        /// <summary>
        /// Builds a primary key from only the criteria's application id and sequence id, then wraps
        /// each row the internal accessor returns for that key in a new DtoGcSequenceEntry. When no
        /// rows come back, the result is an empty list rather than null.
        /// </summary>
        public IList<IDtoGcSequenceEntry> QueryList(DtoGcSequenceEntryCriteria criteria)
        {
            Logging lgr = Logging.GetInstance();
            EH eh = new EH(lgr);

            // The connection has to be set before every call because the internal accessor is one
            // field that all operations of this instance reuse.
            internalAccessor.SetDbConnection(_con);
            DaoGcSequenceEntryPrimaryKey key = new DaoGcSequenceEntryPrimaryKey();
            key.Application_id = criteria.ApplicationId;
            key.Id = criteria.SequenceId;

            IList<DaoGcSequenceEntry> list = internalAccessor.QueryList(key);
            List<IDtoGcSequenceEntry> returnList = new List<IDtoGcSequenceEntry>();

            foreach (DaoGcSequenceEntry d in list)
            {
                DtoGcSequenceEntry dto = new DtoGcSequenceEntry();
                MapDaoToDto(d, dto);
                returnList.Add(dto);
            }

            eh.Exit();

            return returnList;
        }

        public IDtoGcSequenceEntry CreateObject()
        {
            // This accessor cannot create or read one entry on its own; entries are read through
            // QueryList.
            throw new NotSupportedException();
        }

        public IDtoGcSequenceEntry ReadObject(DtoGcSequenceEntryCriteria criteria)
        {
            throw new NotSupportedException();
        }

        public bool UpdateObject(IDtoGcSequenceEntry dto)
        {
            Logging lgr = Logging.GetInstance();
            EH eh = new EH(lgr);
            eh.Check_NotNull(dto, "dto was null");

            // A fresh row from the internal accessor is filled from the dto and written. The
            // method always returns true, so a failure can only surface as an exception from these
            // calls.
            internalAccessor.SetDbConnection(_con);

            DaoGcSequenceEntry dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);

            internalAccessor.UpdateObject(dao);

            eh.Exit();
            return true;
        }

        /// <summary>
        /// Follows the same path as UpdateObject but inserts. The dto is not checked here; it first
        /// reaches the checks inside MapDtoToDao.
        /// </summary>
        public bool InsertObject(IDtoGcSequenceEntry dto)
        {
            Logging lgr = Logging.GetInstance();
            EH eh = new EH(lgr);

            internalAccessor.SetDbConnection(_con);

            DaoGcSequenceEntry dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);

            internalAccessor.InsertObject(dao);

            eh.Exit();
            return true;
        }

        public bool DeleteObject(IDtoGcSequenceEntry dto)
        {
            Logging lgr = Logging.GetInstance();
            EH eh = new EH(lgr);
            
            internalAccessor.SetDbConnection(_con);
            // The whole dto is mapped, not only its key fields, and the filled row is passed to
            // the delete. The method always returns true.
            DaoGcSequenceEntry dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);

            internalAccessor.DeleteObject(dao);

            eh.Exit();
            return true;
        }

        #endregion

        /// <summary>
        /// Besides filling the plain columns, the application id is also written to Stream_app and
        /// Smapp, and the stream and method ids are written again to Smstream and Smmethod. After
        /// mapping, each of those column groups therefore holds the same values.
        /// </summary>
        private static void MapDtoToDao(IDtoGcSequenceEntry dto, DaoGcSequenceEntry dao)
        {
            Logging lgr = Logging.GetInstance();
            EH eh = new EH(lgr);
            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            dao.Application_id = dto.ApplicationId;
            dao.Id = dto.SequenceId;
            dao.Method_id = dto.MethodId;

            dao.Sqid = dto.Index;
            dao.Curr_cal = dto.Curr_cal;

            // A run type with no flags set is stored as null rather than 0 (see MapRunTypeToDao).
            dao.Run_type = MapRunTypeToDao((dto.RunType));

            dao.Stream_app = dto.ApplicationId;
            dao.Stream_id = dto.StreamId;

            dao.Smapp = dto.ApplicationId;
            dao.Smstream = dto.StreamId;
            dao.Smmethod = dto.MethodId;

            // Enable is overwritten only when EnableOnCreate has a value; otherwise the row keeps
            // what the internal accessor's CreateObject gave it.
            if (dto.EnableOnCreate != null)
            {
                dao.Enable = dto.EnableOnCreate;
            }

            eh.Exit();
        }

        /// <summary>
        /// Reads back only the key, method, stream, index, calibration and run type columns. Enable
        /// and the duplicated Stream_app, Smapp, Smstream and Smmethod columns are not copied into
        /// the dto.
        /// </summary>
        private void MapDaoToDto(DaoGcSequenceEntry dao, DtoGcSequenceEntry dto)
        {
            Logging lgr = Logging.GetInstance();
            EH eh = new EH(lgr);
            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            dto.ApplicationId = dao.Application_id;
            dto.SequenceId = dao.Id;
            dto.MethodId = dao.Method_id;

            dto.StreamId = dao.Stream_id;

            dto.Index = dao.Sqid;
            dto.Curr_cal = dao.Curr_cal;

            dto.RunType = MapRunTypeToDto(dao.Run_type);

            eh.Exit();
        }
        
        /// <summary>
        /// Tests eight single-bit values in the stored integer and ORs in the matching enum flag
        /// for each bit that is set, so any other bits are dropped. For example, 8388609 has the
        /// bits 1 and 8388608 set and yields Oneshot | StdInjContinuous. A null column yields no
        /// flags.
        /// </summary>
        private SequenceEntryRunType MapRunTypeToDto(int? intValue)
        {
            SequenceEntryRunType ret = 0;
            if (intValue != null)
            {
                int runType = (int)intValue;
                if(testForFlag(runType, 1))
                {
                    ret |= SequenceEntryRunType.Oneshot;
                }

                if(testForFlag(runType, 2))
                {
                    ret |= SequenceEntryRunType.Continuous;
                }

                if(testForFlag(runType, 524288))
                {
                    ret |= SequenceEntryRunType.BlankInjOneShot;
                }

                if (testForFlag(runType, 1048576))
                {
                    ret |= SequenceEntryRunType.BlankInjContinuous;
                }

                if (testForFlag(runType, 4194304))
                {
                    ret |= SequenceEntryRunType.StdInjOneShot;
                }

                if (testForFlag(runType, 8388608))
                {
                    ret |= SequenceEntryRunType.StdInjContinuous;
                }

                if (testForFlag(runType, 536870912))
                {
                    ret |= SequenceEntryRunType.ValInjOneShot;
                }

                if(testForFlag(runType, 1073741824))
                {
                    ret |= SequenceEntryRunType.ValInjContinuous;
                }
            }

            return ret;
        }

        /// <summary>
        /// Does the reverse of MapRunTypeToDto by adding the integer bit for each enum flag
        /// present. The eight constants are distinct single bits, so adding them equals ORing them,
        /// and their full sum of 1624768515 stays below int.MaxValue. An empty run type gives null,
        /// so a null column and a stored 0 both read back as no flags.
        /// </summary>
        private static int? MapRunTypeToDao(SequenceEntryRunType sequenceEntryRunType)
        {
            int? ret = null;
            if (sequenceEntryRunType != 0)
            {
                ret = 0;

                if (testForFlag(sequenceEntryRunType, SequenceEntryRunType.Oneshot))
                {
                    ret += 1;
                }

                if (testForFlag(sequenceEntryRunType, SequenceEntryRunType.Continuous))
                {
                    ret += 2;
                }

                if (testForFlag(sequenceEntryRunType, SequenceEntryRunType.BlankInjOneShot))
                {
                    ret += 524288;
                }

                if (testForFlag(sequenceEntryRunType, SequenceEntryRunType.BlankInjContinuous))
                {
                    ret += 1048576;
                }

                if (testForFlag(sequenceEntryRunType, SequenceEntryRunType.StdInjOneShot))
                {
                    ret += 4194304;
                }

                if (testForFlag(sequenceEntryRunType, SequenceEntryRunType.StdInjContinuous))
                {
                    ret += 8388608;
                }

                if (testForFlag(sequenceEntryRunType, SequenceEntryRunType.ValInjOneShot))
                {
                    ret += 536870912;
                }

                if (testForFlag(sequenceEntryRunType, SequenceEntryRunType.ValInjContinuous))
                {
                    ret += 1073741824;
                }
            }

            return ret;
        }

        /// <summary>
        /// A flag counts as present only when all of its bits are set in the value, not just some
        /// of them.
        /// </summary>
        private static bool testForFlag(SequenceEntryRunType sequenceEntryRunType, SequenceEntryRunType flag)
        {
            return ((sequenceEntryRunType & flag) == flag);
        }

        /// <summary>
        /// This is the integer twin of the enum overload above, used when the run type is read from
        /// the row.
        /// </summary>
        private static bool testForFlag(int sequenceEntryRunType, int flag)
        {
            return ((sequenceEntryRunType & flag) == flag);
        }
        
        #region Private Data Members

        /// <summary>
        /// One generated accessor per instance, shared by every operation here. Each operation sets
        /// its connection before using it.
        /// </summary>
        private DaoGcSequenceEntryAccessor internalAccessor = new DaoGcSequenceEntryAccessor();
        #endregion
    }
}
