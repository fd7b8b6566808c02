using CECommon.Interfaces;

namespace RenroRex {
	/// <summary>
	/// Read-only wrapper over a mail address.
	/// </summary>
	public class SCMailAddress {

		internal IMailAddress IAddress {
			get;
			set;
		}

		public SCMailAddress(object o) {
			// A soft cast: an unsupported object leaves IAddress null, and the properties then
			// throw.
			IAddress = o as IMailAddress;
		}

		/// <summary>
		/// The display name of the address.
		/// </summary>
		public string DisplayName {
			get {
				return IAddress.DisplayName;
			}
		}

		/// <summary>
		/// The full address.
		/// </summary>
		public string Address {
			get {
				return IAddress.Address;
			}
		}

		/// <summary>
		/// The username of the address only.
		/// </summary>
		public string User {
			get {
				return IAddress.User;
			}
		}

	}
}
