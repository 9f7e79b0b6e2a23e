/*
 * Reads and updates analyzer-wide settings held in the system control table, over a connection
 * that ReadObject opens itself when the base class holds none. ReadObject maps the first
 * system-control row, then adds the address of the live connection and a device id queried from
 * system_info, so the stored connection must be a Connection. UpdateObject writes back only the
 * name and OPC flag, to the row with Id 1.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using System;
    using System.Collections.Generic;
    using System.Net;

    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
    using Siemens.MelveTra.GC.DbAccess;
    using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;

    internal class DtoGcAnalyzerAccessor : DtoAccessorBase, IDtoGcAnalyzerAccessor
    {
        private readonly DaoGcSystemControlAccessor internalAccessor = new DaoGcSystemControlAccessor();

        public IList<IDtoGcAnalyzer> QueryList(DtoGcAnalyzerConnectCriteria identifier)
        {
            throw new NotImplementedException();
        }

        public IDtoGcAnalyzer CreateObject()
        {
            // Defaults to the local analyzer on port 8001 with fixed credentials.
            DtoGcAnalyzerConnectCriteria connectDefault = new DtoGcAnalyzerConnectCriteria(IPAddress.Loopback, 8001, "SYSTEM", "<password>");
            return this.ReadObject(connectDefault);
        }

        public IDtoGcAnalyzer ReadObject(DtoGcAnalyzerConnectCriteria identifier)
        {
            var dto = new DtoGcAnalyzer();

            // The connection is opened only once and then reused, so the identifier's address and
            // credentials matter only on the first call.
            if (_con == null)
            {
                var connection = new MaxumConnection();
                connection.Connect(identifier.Address, identifier.Username, identifier.Password, identifier.Port, true);
                _con = connection;
            }

            this.internalAccessor.SetDbConnection(_con);

            // An empty key reads the system-control rows; only the first is used, so at least one
            // must exist.
            var list = this.internalAccessor.QueryList(new DaoGcSystemControlPrimaryKey());
            MapDaoToDto(list[0], dto);

            return dto;
        }

        public bool InsertObject(IDtoGcAnalyzer obj)
        {
            throw new NotImplementedException();
        }

        public bool UpdateObject(IDtoGcAnalyzer dto)
        {
            this.internalAccessor.SetDbConnection(_con);

            var dao = this.internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            this.internalAccessor.UpdateObject(dao);

            return true;
        }

        public bool DeleteObject(IDtoGcAnalyzer obj)
        {
            throw new NotImplementedException();
        }

        private void MapDaoToDto(DaoGcSystemControl dao, DtoGcAnalyzer dto)
        {
            dto.Name = dao.Name == null ? string.Empty : dao.Name;
            dto.OpcEnabled = dao.Opcflag ?? false;
            // A null device type is converted as 0.
            dto.Type = AnalyzerTypeConverter.Convert(dao.Device_type ?? 0);

            var connection = (Connection)_con;
            // "localhost" is checked first because IPAddress.Parse accepts only address literals;
            // any other host name makes Parse throw.
            if (connection.IpAddress == "localhost" || IPAddress.IsLoopback(IPAddress.Parse(connection.IpAddress)))
            {
                dto.IsLoopback = true;
                dto.IpAddress = IPAddress.Loopback;
            }
            else
            {
                dto.IsLoopback = false;
                dto.IpAddress = IPAddress.Parse(connection.IpAddress);
            }

            // The scalar from system_info is turned into a string as is, with no parsing.
            dto.UniqueDeviceId = connection.ExecuteScalar("select ethernet_address from system_info").ToString();
        }

        private void MapDtoToDao(IDtoGcAnalyzer dto, DaoGcSystemControl dao)
        {
            // Targets the single system-control row; columns not set here stay as CreateObject
            // left them.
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
