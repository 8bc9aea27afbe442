using System.Security.Cryptography;

namespace Saga {
	// The client's shared key for this session, sent to the server RSA-encrypted at login.
	public static class RSAUtils {
		public static readonly byte[] SharedKey = RandomNumberGenerator.GetBytes(16);
	}
}
