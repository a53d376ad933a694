using System;
using System.Security.Cryptography;
using System.Text;
using System.Reflection;

namespace Utilities
{
	internal sealed class StringTable
	{
		private static readonly object data;
		private static readonly object encoding;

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

		static StringTable()
		{
			data = Decrypt(new byte[] {215, 245, 84, 65, 100, 166, 151, 15, 108, 54, 155, 5, 219, 212, 5, 48,
				102, 28, 123, 72, 13, 99, 14, 225, 248, 190, 176, 219, 72, 222, 97, 137, 252, 220,
				189, 201, 46, 133, 153, 251, 66, 189, 201, 170, 115, 229, 53, 168, 48, 12, 62, 199,
				236, 116, 53, 129, 69, 246, 233, 146, 114, 83, 251, 62, 36, 168, 54, 188, 179, 238,
				9, 140, 207, 212, 1, 200, 125, 111, 24, 109, 65, 70, 214, 190, 84, 41, 177, 121, 15,
				63, 241, 183, 22, 248, 32, 71, 195, 32, 82, 40, 150, 178, 110, 245, 194, 147, 142,
				19, 90, 6, 47, 125, 57, 76, 219, 192, 17, 48, 80, 11, 170, 234, 68, 1, 162, 131, 165,
				157, 62, 42, 133, 206, 145, 147, 33, 135, 193, 168, 222, 131, 146, 92, 106, 138,
				217, 194, 247, 74, 13, 58, 201, 69, 135, 167, 130, 21, 95, 255, 107, 16, 102, 19,
				106, 74, 154, 87, 170, 112, 60, 14, 141, 134, 162, 102, 207, 207, 229, 86, 95, 204,
				187, 82, 68, 254, 99, 193, 225, 215, 83, 195, 207, 158, 91, 149, 177, 186, 142, 241,
				168, 99, 208, 245, 88, 102, 100, 229, 8, 238, 208, 199, 62, 194, 100, 79, 80, 160,
				42, 0, 192, 159, 108, 38, 148, 95, 112, 210, 226, 95, 51, 97, 33, 189, 57, 68, 215,
				137, 105, 98, 151, 60, 182, 102, 221, 81, 87, 91, 38, 32, 100, 18, 80, 130, 179, 59,
				33, 18, 85, 70, 206, 211, 206, 95, 189, 30, 48, 192, 71, 141, 198, 135, 124, 88,
				204, 182, 222, 82, 252, 209, 10, 52, 67, 184, 236, 48, 221, 6, 215, 248, 143, 149,
				44, 225, 250, 232, 95, 133, 118, 49, 174, 2, 75, 64, 225, 115, 65, 126, 47, 154, 80,
				181, 45, 60, 245, 173, 224, 248, 59, 175, 203, 48, 28, 8, 122, 239, 72, 247, 210,
				134, 248, 247, 219, 120, 172, 14, 48, 229, 149, 108, 37, 193, 107, 94, 59, 70, 180,
				86, 78, 229, 70, 64, 237, 203, 198, 47, 243, 169, 224, 121, 206, 94, 139, 200, 242,
				249, 231, 159, 145, 84, 124, 104, 34, 239, 227, 199, 207, 140, 154, 200, 234, 18,
				196, 62, 175, 78, 28, 10, 176, 207, 183, 175, 222, 104, 55, 83, 70, 26, 182, 3, 95,
				228, 15, 11, 183, 202, 210, 102, 229, 20, 10, 200, 194, 163, 215, 107, 25, 52, 220,
				62, 76, 135, 12, 47, 133, 0, 117, 136, 126, 36, 20, 82, 240, 221, 215, 151, 226, 2,
				237, 164, 245, 75, 80, 140, 208, 233, 224, 242, 196, 78, 171, 165, 78, 153, 253,
				201, 120, 96, 9, 98, 194, 206, 28, 189, 165, 28, 178, 241, 105, 147, 48, 187, 89,
				146, 153, 29, 255, 79, 59, 89, 122, 157, 85, 141, 163, 179, 191, 240, 246, 145, 240,
				4, 188, 161, 42, 195, 169, 230, 160, 134, 202, 186, 26, 154, 193, 183, 241, 234,
				198, 45, 83, 101, 63, 83, 104, 215, 240, 155, 134, 124, 193, 81, 81, 99, 154, 178,
				131, 183, 186, 117, 56, 112, 196, 252, 207, 106, 146, 245, 60, 134, 100, 86, 152,
				248, 154, 78, 122, 117, 164, 10, 94, 231, 236, 154, 19, 175, 19, 35, 49, 135, 82,
				100, 214, 12, 58, 104, 244, 244, 155, 98, 4, 48, 68, 246, 101, 220, 135, 122, 201,
				107, 77, 139, 82, 158, 142, 84, 61, 124, 230, 159, 178, 190, 71, 225, 221, 114, 8,
				254, 154, 37, 197, 208, 51, 11, 167, 15, 228, 149, 167, 227, 215, 73, 123, 220, 105,
				8, 149});
			encoding = Encoding.Unicode;
		}

		private static object Decrypt(object cipher)
		{
			Array.Reverse((Array) cipher);
			return (CreateDecryptor() as ICryptoTransform).TransformFinalBlock((byte[]) cipher, 6, (cipher as Array).Length - 31);
		}

		private static object CreateDecryptor()
		{
			TripleDESCryptoServiceProvider provider = new TripleDESCryptoServiceProvider();
			byte[]
				key = Encoding.ASCII.GetBytes("KEY-PLACEHOLDER!");
			byte[]
				iv = Encoding.UTF8.GetBytes(Assembly.GetExecutingAssembly().ToString().ToLower());
			Array.Reverse(iv);
			return provider.CreateDecryptor(key, iv);
		}
	}
}
