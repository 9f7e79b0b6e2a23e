/*
 * Checks an IP address string: setting Address parses it and, if it parses, pings it with a 500 ms
 * timeout, filling IsValid, IsReachable and the replying IPAddress.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
	public class ServiceAddress
    {
		public string Address
		{ set
			{
				IPAddress adr;
				if (IPAddress.TryParse(value, out adr))
				{
					try
					{
						var pinger = new Ping();
						var reply = pinger.Send(adr, 500);
						IsValid = true;
						IsReachable = reply.Status == IPStatus.Success;
						IPAddress = reply.Address;
					}
					catch (PingException pe)
					{
						this.CS3Trace().Error(msg => pe.Message, stack => pe.StackTrace);
						// A ping exception, like a parse failure below, leaves the address
						// invalid, unreachable and null.
						IsValid = false;
						IsReachable = false;
						IPAddress = null;
					}
					
				}
				else
				{
					IsValid = false;
					IsReachable = false;
					IPAddress = null;
				}
			} 
		}

		public bool IsValid { get; set; }

		public bool IsReachable { get; set; }

		public System.Net.IPAddress IPAddress { get; set; }
		
    }
}
