using CECommon.Interfaces;

namespace RenroRex {
	/// <summary>
	/// Read-only wrapper over a mail address.
	/// </summary>
	public class SCMailAddress {

		internal IMailAddress MailAddress {
			get;
			set;
		}

		public SCMailAddress(object o) {
			// A soft cast: an unsupported object leaves MailAddress null, and the properties then
			// throw.
			MailAddress = o as IMailAddress;
		}

		/// <summary>
		/// The display name of the address.
		/// </summary>
		public string DisplayName {
			get {
				return MailAddress.DisplayName;
			}
		}

		/// <summary>
		/// The full address.
		/// </summary>
		public string Address {
			get {
				return MailAddress.Address;
			}
		}

		/// <summary>
		/// The username of the address only.
		/// </summary>
		public string User {
			get {
				return MailAddress.User;
			}
		}

	}
}
