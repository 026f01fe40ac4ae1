#pragma warning disable 1591

namespace MimeZo.Views.Lobby {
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
