
namespace Siemens.MelveTra.GC.Model {

	public partial class ActiveDataSource<T, IA, CRIT>
	{
		/// <summary>
		/// Closes the live feed: the handler is detached and the accessor, with its active query on
		/// the analyzer, is disposed. The criteria are dropped so no later deserialization reopens it.
		/// </summary>
		public void Dispose()
		{
			if (_accessor != null) {
				_accessor.UpdateEvent -= _accessor_UpdateEvent;
				_accessor.Dispose();
				_accessor = null;
			}
			_queryCriteria = default(CRIT);
			_readCriteria = default(CRIT);
		}
	}
}
