/*
 * Wraps a data accessor created for a GcAnalyzer, serving active list queries and single-object
 * reads and re-raising the accessor's UpdateEvent as its own. Each public call stores its
 * criteria, so after deserialization, where the accessor is not carried over, a fresh accessor is
 * built and the last query and then the last read are issued again with the handler reattached.
 * When both criteria are set, the accessor built by the read replay is the one kept.
 */
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using System;
using System.Collections.Generic;

namespace Siemens.MelveTra.GC.Model {

	[Serializable]
	public partial class ActiveDataSource<T, IA, CRIT> : IDtoActiveAccessor<T, CRIT>, IDisposable where IA : class, IDtoActiveAccessor<T, CRIT>, IDtoAccessor<T, CRIT>
	{

		/// <summary>
		/// Left out of serialization; the deserialization callback rebuilds it from _analyzer.
		/// </summary>
		[NonSerialized] private IA _accessor;
		private GcAnalyzer _analyzer;
		/// <summary>
		/// Set only by the public calls; each reconnect method skips its replay while its criteria
		/// are still null.
		/// </summary>
		private CRIT _queryCriteria, _readCriteria;

		public ActiveDataSource(GcAnalyzer analyzer)
		{
			_analyzer = analyzer;
			_accessor = BuildAccessor(_analyzer);
		}

		private IA BuildAccessor(GcAnalyzer analyzer) {
			// The concrete type comes from the analyzer's Implementation, and the cast throws if
			// the created object is not an IA.
			IA acc = (IA)Lookup.CreateObject(typeof(IA), analyzer.Implementation);
			acc.SetConnection(analyzer.GetConnection());
			return acc;
		}
		private void ReconnectReadUpdateEvent() {
			if (_analyzer != null && _readCriteria != null) {
				OBJECT.CS3Trace(this)
				.Info(type => GetType().ToString());
				try {
					_accessor = BuildAccessor(_analyzer);
					_accessor.UpdateEvent += _accessor_UpdateEvent;
					_accessor.ReadActiveObject(_readCriteria);
				} catch (Exception ex) {
					OBJECT.CS3Trace(this).LogException(ex);
				}
			}
		}
		private void ReconnectQueryUpdateEvent() {
			if (_analyzer != null && _queryCriteria != null) {
				OBJECT.CS3Trace(this)
				.Info(type => GetType().ToString());
				try {
					_accessor = BuildAccessor(_analyzer);
					_accessor.UpdateEvent += _accessor_UpdateEvent;
					_accessor.QueryActiveList(_queryCriteria);
				} catch( Exception ex) {
					OBJECT.CS3Trace(this).LogException(ex);
				}
			}
		}
		private void _accessor_UpdateEvent(object sender, GenericEventArgs<T> e) {
			UpdateEvent?.Invoke(sender, e);
		}

		private IA Accessor { get { return _accessor; } }

		[System.Runtime.Serialization.OnDeserialized]
		private void OnDeserializedMethod(System.Runtime.Serialization.StreamingContext context) {
			ReconnectQueryUpdateEvent();
			ReconnectReadUpdateEvent();
		}

		public IList<T> QueryActiveList(CRIT criteria)
		{
			this._queryCriteria = criteria;
			_accessor.UpdateEvent += _accessor_UpdateEvent;
			return _accessor.QueryActiveList(criteria);
		}

		public T ReadActiveObject(CRIT criteria)
		{
			this._readCriteria = criteria;
			_accessor.UpdateEvent += _accessor_UpdateEvent;
			return _accessor.ReadActiveObject(criteria);
		}

		public event EventHandler<GenericEventArgs<T>> UpdateEvent;

		public GcAnalyzer Analyzer { get { return _analyzer; } }
	}
}
