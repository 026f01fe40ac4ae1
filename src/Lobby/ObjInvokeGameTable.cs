#pragma warning disable 1591

namespace MimeZo.Views.Lobby {
	/// <summary>Hands a table to be shown to the multi-table host.</summary>
	public delegate void NotifyChildDelegate (object tableData);

	public class ObjInvokeGameTable {
		public event NotifyChildDelegate UpdateMultiTable;

		/// <summary>
		/// With no subscribers this does nothing; tableData binds at runtime.
		/// </summary>
		public void NotifyMultiGameTableControl (dynamic tableData) {
			if (UpdateMultiTable != null)
				UpdateMultiTable?.Invoke (tableData);
		}

		public ObjInvokeGameTable ()
		{
		}
	} // class ObjInvokeGameTable
}
