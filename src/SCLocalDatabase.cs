using CECommon.Interfaces;

namespace RenroRex {
	/// <summary>
	/// Custom local database to use in extractions as static code.
	/// Do not allow the connection string to be set and use the defined local database.
	/// </summary>
	public sealed class SCLocalDatabase {

		/// <summary>
		/// The database itself.
		/// </summary>
		internal IDatabaseLocal Database {
			// Internal, so scripts cannot swap the database. The host sets it.
			get; set;
		}

		public SCLocalDatabase() {

		}
	}
}
