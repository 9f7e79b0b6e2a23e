/*
 * Maps the single system-info row to network settings: LAN address and mask, gateway, time server
 * and the two DHCP switches. Address columns stored as strings become IPAddress on read and go
 * back to strings on write, with null kept as null both ways. DHCP flags are stored as integers
 * and read as bool. Every key and every written DAO points at the row with Id 1, so the object
 * passed as criteria has no effect.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Ver41.DataMapper
{
    class DtoGcNetworkSettingsAccessor :
        DtoGcGenericAccessorBase<
            IDtoGcNetworkSettings, 
            DtoGcNetworkSettings, 
            object, 
            DaoGcSystemInfo, 
            DaoGcSystemInfoAccessor, 
            DaoGcSystemInfoPrimaryKey >,
            IDtoGcNetworkSettingsAccessor
     
    {
        protected override void MapDaoToDto(DaoGcSystemInfo dao, DtoGcNetworkSettings dto)
        {
            // An address column that is null or can't be parsed becomes a null IPAddress.
            dto.Lan1IpAddress = IpAddressFromString(dao.Ip_address);
            dto.Lan1IpMask = IpAddressFromString(dao.Ip_address_mask);
            // Any nonzero value counts as true; null counts as 0, so it reads as false.
            dto.UseDHCP = dao.Ip_usedhcp.GetValueOrDefault(0) != 0;
            // The MAC address is copied as a string and MapDtoToDao never writes it back.
            dto.Lan1MacAddress = dao.Ethernet_address;
            dto.RouterIpAddress = IpAddressFromString(dao.Ip_address_gateway);
            dto.TimeServerIpAddress =  IpAddressFromString(dao.Timeserver);
            dto.UseDHCPforTimeServer = dao.Timeserver_usedhcp.GetValueOrDefault(0) != 0;
        }

        private IPAddress IpAddressFromString(string value)
        {
            IPAddress ipAddress = null;
            if (value != null)
            {
                IPAddress.TryParse(value, out ipAddress);
            }
            return ipAddress;
        }

        protected override void MapDtoToDao(IDtoGcNetworkSettings dto, DaoGcSystemInfo dao)
        {
            dao.Id = 1; // This is ncesararily the only row in this table set up by Maxum at installation time
            // A null address is stored as a null column, not as an empty string.
            dao.Ip_address = dto.Lan1IpAddress == null ? null : dto.Lan1IpAddress.ToString();
            dao.Ip_address_mask = dto.Lan1IpMask == null ? null : dto.Lan1IpMask.ToString();
            // true is stored as 1 and false as 0; this is the reverse of the != 0 test on read.
            dao.Ip_usedhcp = dto.UseDHCP ? 1 : 0;
            dao.Ip_address_gateway = dto.RouterIpAddress == null ? null : dto.RouterIpAddress.ToString();
            dao.Timeserver = dto.TimeServerIpAddress == null ? null : dto.TimeServerIpAddress.ToString();
            dao.Timeserver_usedhcp = dto.UseDHCPforTimeServer ? 1 : 0;
        }

        /// <summary>
        /// Whatever the criteria, the key is always Id 1, the same row MapDtoToDao writes to.
        /// </summary>
        protected override DaoGcSystemInfoPrimaryKey mapCriteriaToDaoKey(object criteria)
        {
            return new DaoGcSystemInfoPrimaryKey() { Id = 1 };
        }
    }
}
