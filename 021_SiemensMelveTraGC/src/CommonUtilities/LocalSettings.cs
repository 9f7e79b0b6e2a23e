/*
 * Holds one process-wide service address that starts as a local net.tcp endpoint and that any
 * caller may replace.
 */
using System;

namespace Siemens.MelveTra.GC.CommonUtilities
{
  public class LocalSettings
  {
      static LocalSettings()
      {
          GcNetworkServiceAddress = new Uri("net.tcp://localhost:8005/GcNetworkService/service");
      }
      public static Uri GcNetworkServiceAddress { get; set; }
  }
}
