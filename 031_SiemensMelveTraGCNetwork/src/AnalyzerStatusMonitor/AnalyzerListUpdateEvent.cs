/*
 * Carries an AdhAwareAddress as event arguments: the constructor stores it and the read-only
 * Address property returns it, and any exception raised while storing is logged and rethrown.
 */
using System;
using Siemens.MelveTra.GC.CommonUtilities;
namespace Siemens.MelveTra.GC.Network.AnalyzerStatusMonitor {
	public class AnalyzerListUpdateEvent : EventArgs {
		private AdhAwareAddress address;
		public AnalyzerListUpdateEvent(AdhAwareAddress address) {
			CS3Trace log = this.CS3Trace();
			try {
				this.address = address;
			} catch (Exception e) {
				log.LogException(e);
				throw;
			} // try-catch
		} // AnalyzerListUpdateEvent()
		public AdhAwareAddress Address {
			get { return address; }
		} // Address
	} // AnalyzerListUpdateEvent

} // Siemens.MelveTra.GC.Network.AnalyzerStatusMonitor
