/*
 * Encrypts and decrypts strings with RC4 under a stored key, converting through UTF-8 on the way
 * in and on the way out.
 */
using System.Text;

namespace Saga {
	// Plain RC4 (key schedule + keystream). Each call starts again from the key's initial state.
	public class RC4 {
		private byte[] key = new byte[0];

		public void SetKey(byte[] key)
		{
			// Stores a copy, so later changes to the caller's array do not affect the cipher.
			this.key = (byte[])key.Clone();
		}

		public byte[] Encrypt(string text)
		{
			return Apply(Encoding.UTF8.GetBytes(text));
		}

		public string Decrypt(byte[] data)
		{
			return Encoding.UTF8.GetString(Apply(data));
		}

		private byte[] Apply(byte[] data)
		{
			// The state is rebuilt on every call, so Decrypt(Encrypt(t)) gives t back under the
			// same key.
			byte[] s = new byte[256];
			for (int i = 0; i < 256; i++) {
				s[i] = (byte)i;
			}
			// The guard keeps i % key.Length from dividing by zero when no key is set.
			if (key.Length > 0) {
				for (int i = 0, j = 0; i < 256; i++) {
					j = (j + s[i] + key[i % key.Length]) & 255;
					byte t = s[i]; s[i] = s[j]; s[j] = t;
				}
			}
			byte[] output = new byte[data.Length];
			for (int n = 0, i = 0, j = 0; n < data.Length; n++) {
				i = (i + 1) & 255;
				j = (j + s[i]) & 255;
				byte t = s[i]; s[i] = s[j]; s[j] = t;
				output[n] = (byte)(data[n] ^ s[(s[i] + s[j]) & 255]);
			}
			return output;
		}
	}
}
