/*
 * Reads the analyzer's system-control record over a Maxum connection and exposes it as an analyzer
 * DTO, and writes the name and OPC flag back. ReadObject opens a connection from the given
 * criteria when none is attached and keeps it in the inherited _con field. It then hands _con to
 * an inner system-control accessor and maps that accessor's first row. CreateObject goes through
 * ReadObject with fixed loopback criteria. UpdateObject reuses _con without connecting, so a
 * connection must already be attached or a read done first.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcAnalyzerAccessor : DtoAccessorBase, IDtoGcAnalyzerAccessor
    {
        /// <summary>
        /// Inner accessor shared by ReadObject and UpdateObject; each of them passes it the current
        /// connection before using it.
        /// </summary>
        private DaoGcSystemControlAccessor internalAccessor = new DaoGcSystemControlAccessor();

        public IList<IDtoGcAnalyzer> QueryList(DtoGcAnalyzerConnectCriteria identifier)
        {
            throw new NotImplementedException();
        }

        public IDtoGcAnalyzer CreateObject()
        {
            // The default object is read through the attached connection; without one, the analyzer
            // on this machine is reached through loopback on port 4179 as SYSTEM with a placeholder
            // password.
            var dto = new DtoGcAnalyzerConnectCriteria(IPAddress.Loopback, 4179, "SYSTEM", "<password>");

            return ReadObject(dto);
        }

        public IDtoGcAnalyzer ReadObject(DtoGcAnalyzerConnectCriteria identifier)
        {
            var dto = new DtoGcAnalyzer();

            // A connection is opened only once; after that the stored _con is reused, and the
            // address and credentials in later criteria are not applied.
            if (_con == null)
            {
                var con = new MaxumConnection();
                con.Connect(identifier.Address, identifier.Username, identifier.Password,identifier. Port, false);
                _con = con;
            }

            internalAccessor.SetDbConnection(_con);

            // Only the first returned row is mapped, so the query must return at least one row or
            // the index below throws.
            IList<DaoGcSystemControl> daoSystemControl = internalAccessor.QueryList(new DaoGcSystemControlPrimaryKey());

            MapDaoToDto(daoSystemControl[0], dto);
            return dto;
        }

        public bool InsertObject(IDtoGcAnalyzer obj)
        {
            throw new NotImplementedException();
        }

        public bool UpdateObject(IDtoGcAnalyzer dto)
        {
            internalAccessor.SetDbConnection(_con);

            // The DAO starts from the inner accessor's defaults, and only Id, Name and Opcflag are
            // then overwritten by MapDtoToDao.
            DaoGcSystemControl daoSystemControl = internalAccessor.CreateObject();
            MapDtoToDao(dto, daoSystemControl);

            internalAccessor.UpdateObject(daoSystemControl);
            return true;
        }

        public bool DeleteObject(IDtoGcAnalyzer obj)
        {
            throw new NotImplementedException();
        }

        private void MapDaoToDto(DaoGcSystemControl dao, DtoGcAnalyzer dto)
        {
            // A missing name becomes an empty string, a missing OPC flag becomes false, and a
            // missing device type is converted as 0.
            dto.Name = (dao.Name == null) ? string.Empty : dao.Name;
            dto.OpcEnabled = dao.Opcflag.GetValueOrDefault(false);
            dto.Type = AnalyzerTypeConverter.Convert(dao.Device_type.GetValueOrDefault(0));

            // The || short-circuits, so "localhost" never reaches IPAddress.Parse. Any other
            // stored host must be a literal IP address, because Parse accepts nothing else.
            if (((DbAccess.Connection)_con).IpAddress == "localhost" || IPAddress.IsLoopback(IPAddress.Parse(((DbAccess.Connection)_con).IpAddress)))
            {
                dto.IsLoopback = true;
                dto.IpAddress = System.Net.IPAddress.Loopback;
            }
            else
            {
                dto.IsLoopback = false;
                dto.IpAddress = System.Net.IPAddress.Parse(((DbAccess.Connection)_con).IpAddress);
            }

            // The device id is taken from system_info on the same connection rather than from the
            // system-control row.
            dto.UniqueDeviceId = ((DbAccess.Connection)_con).ExecuteScalar("select ethernet_address from system_info").ToString();
        }
        private void MapDtoToDao(IDtoGcAnalyzer dto, DaoGcSystemControl dao)
        {
            dao.Id = 1; //For Maxum, ID is always 1;
            dao.Name = dto. Name;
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
