/*
 * Creates objects by interface. It loads an assembly from a file path, scans its types for the
 * first class assignable to the requested interface, optionally matching a class name, and
 * instantiates it. A static Hashtable maps interface full names to assembly paths.
 * SetImplementation fills the table and CreateObject(Type) reads it, while WriteToXml and
 * RestoreFromXml save and load it as a list of pairs in config.xml.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.CommonUtilities
{

	public class Lookup
	{
		/// <summary>
		/// Serializable form of one table entry, because XmlSerializer cannot write a Hashtable
		/// directly.
		/// </summary>
		private class InterfaceImplementationPair
		{
            [System.Xml.Serialization.XmlAttribute]
			public string Interface;
            [System.Xml.Serialization.XmlAttribute]
            public string Implementation;
		}
        
        private const string FILENAME = "config.xml";

        /// <summary>
        /// Keys are interface full names from Type.ToString() and values are assembly paths. The
        /// table is created on the first SetImplementation or RestoreFromXml and shared by all
        /// callers.
        /// </summary>
        private static Hashtable assemblyTable;
			
		public static object CreateObject( Type interfaceType, string assemblyName )
		{
			// An empty className selects the first assignable type found.
			return Lookup.CreateObject(interfaceType, assemblyName, "");
		}

		public static object CreateObject( Type interfaceType, string assemblyName, string className )
		{
            CS3Trace _trace = new CS3Trace();

			Type type = null;

			// A path not found as given is retried relative to the install path. If that also
			// fails, the error is only logged, and Assembly.LoadFrom below then throws for the
			// missing file.
			FileInfo file = new FileInfo( assemblyName );
			if( ! file.Exists )
			{
				assemblyName = FileHelper.GetInstallPath() + "\\" + assemblyName;
				FileInfo file2 = new FileInfo( assemblyName );
				if( ! file2.Exists )
				{
					Logging.GetInstance().LogEvent(LoggingSeverity.Error, "Couldn\'t find assembly: {0}", new Object[1] {file2.FullName});
				}
			}
			Assembly caller = null;
			caller = Assembly.LoadFrom( assemblyName );

			Module[] modules = caller.GetModules() ;
			// Modules and their types are searched in the order reflection returns them. The inner
			// break leaves only the type loop, and the check on type ends the module loop.
			foreach( Module m in modules )
			{
				Type[] types = m.GetTypes() ;
				foreach( Type t in types )
				{
					if( interfaceType.IsAssignableFrom(t) )
					{
						if( className != null && className.Length > 0)
						{
							// Only the simple name is compared, so among classes with the same
							// name in different namespaces the first one found wins.
							if( t.Name == className )
							{
								type = t;
								break;
							}
						}
						else
						{
							type = t;
							break;
						}
					}
				}
				if( type != null )
				{
					break;
				} 
			}

            if (type == null)
            {
                string message = string.Format("Missing interface='{0}' in assembly='{1}' for classname='{2}'", interfaceType, assemblyName, className);
                _trace.Error(InternalError => message);
                throw new Exception(message);
               
            }
            // The namespace prefix is removed only to shorten the trace text.
            _trace.Debug(Interface => interfaceType.ToString().Replace("Siemens.MelveTra.GC.BusinessLogic.Interfaces", ""),
                AssemblyName => assemblyName,
                ClassName => className);

            // Passing true lets a non-public parameterless constructor be used.
            return Activator.CreateInstance( type, true );
		}

		public static void SetImplementation( Type interfaceType, string assemblyName )
		{
			if( assemblyTable == null )
			{
				assemblyTable = new Hashtable() ;
			}
			// Hashtable.Add throws ArgumentException when the interface is already registered.
			assemblyTable.Add( interfaceType.ToString(), assemblyName ) ;
		}

		public static object CreateObject( Type interfaceType )
		{
			string interfaceName = interfaceType.ToString() ;

			// Requires the table to exist, so SetImplementation or RestoreFromXml must have run
			// first. An unregistered interface yields null rather than an exception.
			if( assemblyTable.ContainsKey( interfaceName ) )
			{
				return Lookup.CreateObject( interfaceType, ( string )assemblyTable[ interfaceName ] );
			}
			else
			{
				return null;
			}
		}

		private static List<Lookup.InterfaceImplementationPair> getListFromTable()
		{
			List<Lookup.InterfaceImplementationPair> list = new List<Lookup.InterfaceImplementationPair>();
			Lookup.InterfaceImplementationPair pair;

			foreach( string key in assemblyTable.Keys )
			{
				pair = new Lookup.InterfaceImplementationPair();

				pair.Interface = key;
				pair.Implementation = ( string )assemblyTable[ key ];

				list.Add( pair );
			}

			return list;
		}

		private static void getTableFromList( List<Lookup.InterfaceImplementationPair> list )
		{
			if( assemblyTable == null )
			{
				assemblyTable = new Hashtable() ;
			}

			// Clearing first makes the file replace the whole table, and a duplicate Interface in
			// the file makes Add throw.
			assemblyTable.Clear();

			foreach( Lookup.InterfaceImplementationPair pair in list )
			{
				assemblyTable.Add( pair.Interface, pair.Implementation );
			}
		}

		public static void WriteToXml()
		{
			List<Lookup.InterfaceImplementationPair> list = Lookup.getListFromTable() ;
			System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer( typeof( List<Lookup.InterfaceImplementationPair> ) ); 
			// FILENAME is relative, so the file goes to the current working directory, and
			// FileMode.Create overwrites an existing file.
			Stream fileStream = new FileStream( FILENAME, System.IO.FileMode.Create, System.IO.FileAccess.Write, FileShare.None );
			xmlSerializer.Serialize( fileStream, list );
			fileStream.Close();
		}

		public static void RestoreFromXml()
		{
			System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer( typeof( List<Lookup.InterfaceImplementationPair> ) ); 
			// FileMode.Open throws if config.xml does not exist in the current directory.
			FileStream fileStream = new FileStream( FILENAME, System.IO.FileMode.Open) ;
			List<Lookup.InterfaceImplementationPair> list = ( List<Lookup.InterfaceImplementationPair> )xmlSerializer.Deserialize(fileStream) ;
			fileStream.Close();
			Lookup.getTableFromList( list );
		}
	}
}
