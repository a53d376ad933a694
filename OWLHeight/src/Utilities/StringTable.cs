/*
 * Provides localisation and name strings by decrypting one embedded byte array once and slicing it
 * into text on demand. The static constructor decrypts the array with TripleDES and keeps it
 * together with the UTF-16 encoding. Each accessor then decodes a fixed byte range of that
 * plaintext and returns it as an object that callers cast to string. The resource-manager name,
 * resource keys and species names used elsewhere all come from these accessors.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Reflection;

namespace Utilities
{
	internal sealed class StringTable
	{
		/// <summary>
		/// Decrypted plaintext held as object; every accessor casts it back to a byte array.
		/// </summary>
		private static readonly object data;
		/// <summary>
		/// UTF-16 little-endian encoding, so every range must start on an even offset and span an
		/// even byte count.
		/// </summary>
		private static readonly object encoding;

		/// <summary>
		/// Each accessor reads count bytes from offset; 18 bytes here give 9 UTF-16 characters, so
		/// offsets and counts must stay paired with the plaintext layout.
		/// </summary>
		internal static object GetTypeLabel() => (encoding as Encoding).GetString((byte[]) data, 346, 18);
		internal static object DecodeString01() => (encoding as Encoding).GetString((byte[]) data, 522, 22);
		internal static object DecodeString02() => (encoding as Encoding).GetString((byte[]) data, 196, 34);
		internal static object DecodeString03() => (encoding as Encoding).GetString((byte[]) data, 378, 30);
		internal static object DecodeString04() => (encoding as Encoding).GetString((byte[]) data, 452, 16);
		internal static object DecodeString05() => (encoding as Encoding).GetString((byte[]) data, 230, 38);
		internal static object DecodeString06() => (encoding as Encoding).GetString((byte[]) data, 2, 72);
		internal static object DecodeString07() => (encoding as Encoding).GetString((byte[]) data, 288, 4);
		internal static object DecodeString08() => (encoding as Encoding).GetString((byte[]) data, 176, 4);
		internal static object DecodeString09() => (encoding as Encoding).GetString((byte[]) data, 90, 2);
		internal static object DecodeString10() => (encoding as Encoding).GetString((byte[]) data, 282, 6);
		internal static object DecodeString11() => (encoding as Encoding).GetString((byte[]) data, 76, 6);
		internal static object DecodeString12() => (encoding as Encoding).GetString((byte[]) data, 0, 2);
		internal static object DecodeString13() => (encoding as Encoding).GetString((byte[]) data, 566, 8);
		internal static object DecodeString14() => (encoding as Encoding).GetString((byte[]) data, 444, 8);
		internal static object DecodeString15() => (encoding as Encoding).GetString((byte[]) data, 432, 6);
		internal static object DecodeString16() => (encoding as Encoding).GetString((byte[]) data, 372, 6);
		internal static object DecodeString17() => (encoding as Encoding).GetString((byte[]) data, 336, 4);
		internal static object DecodeString18() => (encoding as Encoding).GetString((byte[]) data, 268, 8);
		internal static object DecodeString19() => (encoding as Encoding).GetString((byte[]) data, 292, 8);
		internal static object DecodeString20() => (encoding as Encoding).GetString((byte[]) data, 276, 6);
		internal static object DecodeString21() => (encoding as Encoding).GetString((byte[]) data, 190, 6);
		internal static object DecodeString22() => (encoding as Encoding).GetString((byte[]) data, 170, 6);
		internal static object DecodeString23() => (encoding as Encoding).GetString((byte[]) data, 82, 8);
		internal static object DecodeString24() => (encoding as Encoding).GetString((byte[]) data, 574, 8);
		internal static object DecodeString25() => (encoding as Encoding).GetString((byte[]) data, 516, 6);
		internal static object DecodeString26() => (encoding as Encoding).GetString((byte[]) data, 438, 6);
		internal static object DecodeString27() => (encoding as Encoding).GetString((byte[]) data, 422, 4);
		internal static object DecodeString28() => (encoding as Encoding).GetString((byte[]) data, 364, 8);
		internal static object DecodeString29() => (encoding as Encoding).GetString((byte[]) data, 328, 8);
		internal static object DecodeString30() => (encoding as Encoding).GetString((byte[]) data, 426, 6);
		internal static object DecodeString31() => (encoding as Encoding).GetString((byte[]) data, 340, 6);
		internal static object DecodeString32() => (encoding as Encoding).GetString((byte[]) data, 182, 6);
		internal static object DecodeString33() => (encoding as Encoding).GetString((byte[]) data, 92, 60);
		internal static object DecodeString34() => (encoding as Encoding).GetString((byte[]) data, 152, 18);
		internal static object DecodeString35() => (encoding as Encoding).GetString((byte[]) data, 326, 2);
		internal static object DecodeString36() => (encoding as Encoding).GetString((byte[]) data, 188, 2);
		internal static object DecodeString37() => (encoding as Encoding).GetString((byte[]) data, 180, 2);
		internal static object DecodeString38() => (encoding as Encoding).GetString((byte[]) data, 546, 20);
		internal static object DecodeString39() => (encoding as Encoding).GetString((byte[]) data, 468, 48);
		internal static object DecodeString40() => (encoding as Encoding).GetString((byte[]) data, 544, 2);
		internal static object DecodeString41() => (encoding as Encoding).GetString((byte[]) data, 300, 26);
		internal static object DecodeString42() => (encoding as Encoding).GetString((byte[]) data, 74, 2);
		internal static object DecodeString43() => (encoding as Encoding).GetString((byte[]) data, 408, 14);

		/// <summary>
		/// The runtime runs this before any accessor's first use, so data and encoding are both set
		/// by the time a string is read.
		/// </summary>
		static StringTable()
		{
			data = Decrypt(new byte[] {215, 245, 84, 65, 100, 166, 151, 15, 108, 54, 155, 5, 219, 212, 5, 48,
				102, 28, 123, 72, 13, 99, 14, 225, 248, 44, 43, 255, 189, 152, 73, 90, 116, 121,
				135, 144, 147, 143, 104, 21, 127, 58, 59, 74, 190, 223, 21, 81, 253, 88, 150, 50,
				199, 175, 25, 201, 232, 10, 55, 51, 109, 20, 77, 197, 223, 204, 101, 233, 117, 82,
				88, 25, 151, 155, 202, 112, 167, 15, 91, 191, 107, 184, 22, 90, 44, 148, 40, 22, 94,
				217, 41, 122, 216, 254, 66, 121, 18, 46, 2, 197, 110, 90, 60, 71, 77, 27, 95,
				90, 235, 224, 156, 6, 2, 119, 169, 103, 151, 120, 143, 120, 246, 27, 182, 201, 17, 189, 120,
				201, 82, 68, 38, 163, 97, 253, 75, 180, 186, 37, 214, 90, 121, 114, 145, 94,
				253, 5, 53, 33, 97, 179, 38, 134, 48, 181, 2, 67, 122, 157, 166, 44, 142, 59,
				76, 198, 113, 99, 249, 29, 29, 81, 172, 62, 129, 41, 117, 209, 88, 147, 113, 19,
				24, 114, 82, 83, 105, 154, 168, 209, 34, 10, 77, 148, 35, 19, 158, 18, 124, 216,
				162, 209, 81, 221, 205, 134, 103, 200, 84, 244, 32, 131, 81, 62, 61, 178, 45, 133,
				5, 76, 209, 185, 232, 25, 213, 136, 209, 96, 53, 115, 196, 100, 190, 153, 63, 60, 45,
				250, 248, 210, 121, 203, 28, 161, 22, 73, 37, 184, 240, 131, 246, 0, 92, 123, 218, 191,
				194, 187, 224, 119, 68, 177, 104, 210, 243, 69, 250, 40, 7, 155, 114, 105, 214, 200,
				98, 154, 243, 19, 179, 6, 216, 252, 119, 211, 207, 57, 204, 28, 139, 109, 98, 159,
				156, 20, 112, 169, 93, 160, 164, 128, 217, 141, 123, 206, 87, 144, 105, 15, 115, 223, 230,
				20, 158, 216, 89, 61, 11, 122, 21, 33, 233, 183, 171, 133, 152, 254, 216, 246, 214,
				31, 12, 154, 37, 147, 233, 183, 21, 160, 226, 126, 80, 82, 184, 218, 206, 178, 123,
				47, 163, 175, 206, 247, 203, 18, 150, 114, 180, 114, 51, 187, 154, 105, 49, 23, 41,
				166, 187, 183, 111, 6, 137, 88, 191, 186, 101, 53, 4, 255, 125, 64, 209, 142,
				228, 153, 138, 105, 250, 130, 192, 199, 142, 205, 75, 138, 183, 43, 251, 79, 38, 201, 29,
				85, 119, 44, 23, 244, 74, 87, 227, 250, 220, 42, 93, 214, 195, 138, 58, 245, 70,
				238, 147, 144, 134, 238, 145, 104, 34, 213, 139, 210, 4, 194, 75, 124, 8, 207, 214, 220,
				200, 207, 39, 14, 80, 116, 0, 240, 187, 245, 229, 100, 45, 189, 44, 160, 49,
				138, 232, 159, 136, 193, 6, 76, 212, 20, 179, 185, 95, 213, 237, 124, 130, 202, 205,
				186, 60, 5, 239, 57, 82, 164, 75, 82, 108, 86, 26, 204, 150, 142, 94, 93, 77,
				82, 161, 249, 138, 235, 46, 231, 94, 157, 42, 145, 163, 179, 134, 252, 56, 47,
				71, 160, 6, 71, 138, 197, 120, 223, 72, 92, 140, 242, 46, 48, 144, 186, 134, 131,
				133, 52, 243, 107, 50, 160, 181, 41, 104, 92, 161, 124, 227, 55, 43, 74, 50,
				126, 214, 102, 165, 40, 37, 199, 73, 9, 109, 9, 105, 247, 190, 93, 203, 209, 140,
				185, 73, 133, 212, 93, 220, 66, 70, 163, 4, 234, 180, 115, 25, 204, 211, 239, 71,
				218, 189, 13, 220, 106, 35, 213, 249, 46, 199, 94, 215, 249, 128, 59, 85, 21, 107,
				181, 57, 210, 165, 101, 88, 177, 83, 246, 154, 69, 165, 88, 128, 73, 123, 220, 105,
				8, 149});
			encoding = Encoding.Unicode;
		}

		private static object Decrypt(object cipher)
		{
			// Reverses the literal array in place before decrypting, so the byte order in the
			// literal is the reverse of the stored ciphertext.
			Array.Reverse((Array) cipher);
			// Skips the first 6 bytes of the reversed array and takes all but 31 bytes, leaving 25
			// unused at the end; TransformFinalBlock also strips the provider's default padding.
			return (CreateDecryptor() as ICryptoTransform).TransformFinalBlock((byte[]) cipher, 6, (cipher as Array).Length - 31);
		}

		/// <summary>
		/// Builds the TripleDES decryptor from a fixed key and an IV derived from the running
		/// assembly.
		/// </summary>
		private static object CreateDecryptor()
		{
			TripleDESCryptoServiceProvider provider = new TripleDESCryptoServiceProvider();
			// The 16-character ASCII literal gives a 16-byte key, one of the key sizes TripleDES
			// accepts.
			byte[]
				key = Encoding.ASCII.GetBytes("KEY-PLACEHOLDER!");
			// The IV comes from the assembly's full display name in lower case, so renaming or
			// re-versioning the assembly changes the IV and therefore the decrypted bytes.
			byte[]
				iv = Encoding.UTF8.GetBytes(Assembly.GetExecutingAssembly().ToString().ToLower());
			// The name bytes are reversed before use, matching the reversal applied to the
			// ciphertext.
			Array.Reverse(iv);
			return provider.CreateDecryptor(key, iv);
		}
	}
}
