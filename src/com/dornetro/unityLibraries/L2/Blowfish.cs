using System;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace com.dornetro.unityLibraries.L2 {
	// The protocol's encoding: Blowfish, ECB, PKCS7 padding, the key's UTF-8 bytes; text UTF-8, cipher text Base64.
	public class Blowfish {
		public static string GetDornetroBlowfishEncodedText(string text, string key) {
			byte[] input = Encoding.UTF8.GetBytes(text);
			return Convert.ToBase64String(Process(true, input, key));
		}

		// Text that is not this encoding's output (or not for this key) decodes to "".
		public static string GetDornetroBlowfishDecodedText(string text, string key) {
			try {
				return new UTF8Encoding(false, true).GetString(Process(false, Convert.FromBase64String(text), key));
			} catch(Exception) {
				return string.Empty;
			}
		}

		private static byte[] Process(bool encrypt, byte[] input, string key) {
			PaddedBufferedBlockCipher cipher = new PaddedBufferedBlockCipher(new BlowfishEngine(), new Pkcs7Padding());
			cipher.Init(encrypt, new KeyParameter(Encoding.UTF8.GetBytes(key)));
			return cipher.DoFinal(input);
		}
	}
}
