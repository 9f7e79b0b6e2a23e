using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Reads and writes the analyzer name and OPC flag through the system control table, and fills
    /// the address and device id from the open connection.
    /// </summary>
    internal class DtoGcAnalyzerAccessor : DtoAccessorBase, IDtoGcAnalyzerAccessor
    {
        /// <summary>
        /// System_control is a separate Table from System_info.
        /// System_info table contains OS, Bios, flash status (read-only, as maintained in DPU HW)
        /// System_Control contains Opcs flag and Opcs location (which has to be updated)
        /// </summary>
        DaoGcSystemControlAccessor internalAccessor = new DaoGcSystemControlAccessor();

        public IList<IDtoGcAnalyzer> QueryList(DtoGcAnalyzerConnectCriteria identifier)
        {
            throw new NotSupportedException();
        }

        public IDtoGcAnalyzer CreateObject()
        {
            // This address is used here just to get the guts of MaxumDtoAccessor up and running.
            // It is not intended to be kept in subsequent iterations.
            DtoGcAnalyzerConnectCriteria defaultIdentifier = new DtoGcAnalyzerConnectCriteria(IPAddress.Loopback, 4179, "SYSTEM", "<password>");
            
            return ReadObject(defaultIdentifier);
        }
        /// <summary>
        /// Opens a connection only on first use and reuses it afterwards, so later criteria with a
        /// different address are ignored.
        /// </summary>
        public IDtoGcAnalyzer ReadObject(DtoGcAnalyzerConnectCriteria identifier)
        {
            DtoGcAnalyzer dto = new DtoGcAnalyzer();

            if (_con == null)
            {
                MaxumConnection conn = new MaxumConnection();
                conn.Connect(identifier.Address, identifier.Username, identifier.Password, 
                    identifier.Port,false);
                _con = conn;
            }
            internalAccessor.SetDbConnection(_con);

            // An empty key returns every row; only the first is used, so an empty table throws on
            // the index.
            IList<DaoGcSystemControl> daoList = internalAccessor.QueryList(new DaoGcSystemControlPrimaryKey());  //get everything
            MapDaoToDto(daoList[0], dto);

            return dto;
        }

        public bool InsertObject(IDtoGcAnalyzer obj)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Relies on a connection already set by an earlier read; the accessor is rebound each time
        /// because the connection is held outside it.
        /// </summary>
        public bool UpdateObject(IDtoGcAnalyzer dto)
        {
            //since the Connection object moved to DataAccessStrategy, we need to maintain it externally and hook it up to the internalAccessor           
            internalAccessor.SetDbConnection(_con);

            DaoGcSystemControl dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.UpdateObject(dao);           

            return true;
        }

        public bool DeleteObject(IDtoGcAnalyzer obj)
        {
            throw new NotSupportedException();
        }

        private void MapDaoToDto(DaoGcSystemControl dao, DtoGcAnalyzer dto)
        {
             // A null name becomes an empty string so callers never receive null.
             dto.Name = dao.Name == null ? String.Empty : dao.Name;
             dto.OpcEnabled = dao.Opcflag.GetValueOrDefault(false);
             // A missing device type is passed to the converter as 0.
             dto.Type = AnalyzerTypeConverter.Convert(dao.Device_type.GetValueOrDefault(0));

            // "localhost" is checked first because IPAddress.Parse cannot parse a host name.
            if (((Connection)_con).IpAddress == "localhost" || IPAddress.IsLoopback(IPAddress.Parse(((Connection)_con).IpAddress)))
             {
                 dto.IsLoopback = true;
                 dto.IpAddress = IPAddress.Loopback;
             }
             else
             {
                 dto.IsLoopback = false;
                 dto.IpAddress = IPAddress.Parse(((Connection)_con).IpAddress);
             }

             // The device id is taken from the ethernet address in system information, read
             // directly rather than through a mapped accessor.
             dto.UniqueDeviceId = ((Connection)_con).ExecuteScalar("select ethernet_address from system_info").ToString();
        }

        private void MapDtoToDao(IDtoGcAnalyzer dto, DaoGcSystemControl dao)
        { 
            // The control table is written as the single row with id 1; only name and OPC flag are
            // changed.
            dao.Id = 1;

            dao.Name = dto.Name;
            dao.Opcflag = dto.OpcEnabled;
        }

        public void StartTransaction()
        {

        }

        public void CommitTransaction()
        {

        }

        public void RollbackTransaction()
        {

        }
    }
}
