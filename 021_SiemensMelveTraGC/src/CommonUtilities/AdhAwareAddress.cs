/*
 * Wraps an IP address with an optional loop and unit number, written as "ip:loop:unit" and parsed
 * from either "ip:loop.unit" or "ip:loop:unit". Parse and TryParse split the text on colons and
 * read the IP part first. They then set Loop and Unit through setters that reject a loop above 8
 * and a unit above 32. Equals compares all three parts while GetHashCode uses only the IP, so
 * equal objects share a hash. Loopback and None are shared instances, and TryParse hands out None
 * on failure, so setting Loop or Unit on them changes what every holder of them sees.
 */
using System;
using System.Net;

namespace Siemens.MelveTra.GC.CommonUtilities
{
   [Serializable]
   public class AdhAwareAddress
   {
      private static AdhAwareAddress _loopback = new AdhAwareAddress(IPAddress.Loopback);
      private static AdhAwareAddress _none = null;

      private IPAddress _address;

      /// <summary>
      /// Null means the part is absent; HasAdhPart needs both Loop and Unit to be set.
      /// </summary>
      private byte? _loop;
      private byte? _unit;

      protected AdhAwareAddress(byte[] value)
      {
         _address = new IPAddress(value);
      }

      public AdhAwareAddress(IPAddress address)
      {
         _address = address;
      }

      public static AdhAwareAddress Loopback { get { return _loopback; } }
      public IPAddress IPPart { get { return _address; } }
      public byte? Loop { get { return _loop; } set { setLoopValue(value); } }
      public byte? Unit { get { return _unit; } set { setUnitValue(value); } }

      public bool HasAdhPart { get { return Loop != null && Unit != null; } }

      public string GetNetworkAddressPart()
      {
         byte[] ipBytes = IPPart.GetAddressBytes();
         if (ipBytes.Length == 4)
         {
            return string.Format("{0}.{1}.{2}.0", ipBytes[0], ipBytes[1], ipBytes[2]);
         }
         else
         {
            return string.Empty;
         }
      }
      public override bool Equals(object comparand)
      {
         // The class has no == overload, so this is a plain identity check before the field
         // comparison.
         if (this == comparand)
         {
            return true;
         }

         if (comparand is AdhAwareAddress)
         {
            AdhAwareAddress other = (AdhAwareAddress)comparand;

            // Nullable comparison treats null as equal to null, so two plain IPs without loop or
            // unit are equal.
            if (this.IPPart.Equals(other.IPPart)
               && this.Loop == other.Loop
               && this.Unit == other.Unit)
               return true;
         }
         return false;
      }

      public override int GetHashCode()
      {
         return _address.GetHashCode();
      }

      public override string ToString()
      {
         string result = _address.ToString();

         if (HasAdhPart)
         {
            result = string.Format("{0}:{1}:{2}", result, Loop, Unit);
         }

         return result;
      }

      public static AdhAwareAddress None
      {
         get
         {
            // Built on first use from the bytes of IPAddress.None, then reused for every later
            // call.
            if (_none == null)
            {
               _none = new AdhAwareAddress(IPAddress.None.GetAddressBytes());
            }
            return _none;
         }
      }

      public static AdhAwareAddress Parse(string ipText)
      {
         AdhAwareAddress addr;
         if (TryParse(ipText, out addr))
            return addr;
         else
            throw new FormatException();
      }

      public static bool TryParse(string ipAddressStr, out AdhAwareAddress ipAddress)
      {
         ipAddress = None;

         if (ipAddressStr == null) return false;

         IPAddress addr;

         string[] ipParts = ipAddressStr.Split(new char[] { ':' });
         if (ipParts.Length > 0 && IPAddress.TryParse(ipParts[0], out addr))
         {
            // A new instance is built from the bytes so Loop and Unit can be set without touching
            // the shared None.
            ipAddress = new AdhAwareAddress(addr.GetAddressBytes());

            // After one colon the text must be "loop.unit"; any other number of dot parts is not
            // an address.
            try
            {
               if (ipParts.Length == 2)
               {
                  string[] adhParts = ipParts[1].Split(new char[] { '.' });
                  if (adhParts.Length == 2)
                  {
                     ipAddress.Loop = Convert.ToByte(adhParts[0]);
                     ipAddress.Unit = Convert.ToByte(adhParts[1]);
                  }
                  else
                  {
                     ipAddress = None;
                     return false;
                  }
               }

               if (ipParts.Length == 3)
               {
                  ipAddress.Loop = Convert.ToByte(ipParts[1]);
                  ipAddress.Unit = Convert.ToByte(ipParts[2]);
               }
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is NotSupportedException)
            {
               // Loop or unit text that is no number, above 255 or above the loop/unit range is
               // no address.
               ipAddress = None;
               return false;
            }

            return true;
         }
         else
         {
            return false;
         }
      }

      /// <summary>
      /// Returns a new instance without loop or unit, built from the given address's bytes.
      /// </summary>
      public static AdhAwareAddress BuildEnhancedIpAddress(IPAddress iPAddress)
      {
         return new AdhAwareAddress(iPAddress.GetAddressBytes());
      }

      public bool IsLoopback
      {
         get
         {
            return IPAddress.IsLoopback(_address);
         }
      }

      /// <summary>
      /// Accepts null or 0 to 8; anything higher throws NotSupportedException, which TryParse turns
      /// into false.
      /// </summary>
      private void setLoopValue(byte? loopObj)
      {
         if (loopObj != null && (byte)loopObj > 8)
         {
            throw new NotSupportedException();
         }
         _loop = loopObj;
      }

      /// <summary>
      /// Accepts null or 0 to 32; anything higher throws NotSupportedException.
      /// </summary>
      private void setUnitValue(byte? unitObj)
      {
         if (unitObj != null && (byte)unitObj > 32)
         {
            throw new NotSupportedException();
         }
         _unit = unitObj;
      }
   }
}
