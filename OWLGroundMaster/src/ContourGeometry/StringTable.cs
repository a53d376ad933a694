/*
 * Holds a block of text that is decrypted once, when the type is first used, from an embedded byte
 * array, and hands out fixed byte ranges of it as UTF-16 strings. The static constructor calls
 * Decrypt, which reverses the array and runs the Triple DES decryptor built by CreateDecryptor
 * over a slice of it. Each DecodeSegment method then reads its own offset and byte count from that
 * shared result. GroundVtk takes its section header names and one length term from these methods.
 */
using System;
using System.Reflection;
using System.Text;
using System.Security.Cryptography;

namespace ContourGeometry
{
    sealed class StringTable
    {
        /// <summary>
        /// The decrypted plaintext, kept as object and cast back to byte[] on every read; every
        /// segment offset indexes into it.
        /// </summary>
        private static readonly object data;
        /// <summary>
        /// Encoding.Unicode is UTF-16 little-endian, so each character takes two bytes and every
        /// segment count below is a byte count, twice its character count.
        /// </summary>
        private static readonly object encoding;

        static StringTable()
        {
			// If decryption throws here, the type initializer fails and every later use of
			// StringTable throws TypeInitializationException.
			data = Decrypt(new byte[]{82,183,229,20,199,32,230,103,155,77,202,196,7,181,194,157,98,97,150,27,142,224,157,38,246,255,180,187,245,58,33,205,187,202,174,99,185,44,150,151,169,18,65,211,245,65,124,147,251,139,204,147,121,192,118,222,40,252,27,253,114,69,109,56,86,69,129,114,40,0,125,111,142,85,78,111,73,113,68,106,250,153,200,218,21,39,54,220,134,205,179,4,224,52,38,154,26,46,232,124,21,55,49,206,108,13,197,142,89,183,182,4,138,21,199,211,93,51,66,244,91,150,120,223,203,110,104,63,114,31,186,5,87,209,100,208,106,126,65,173,1,133,217,1,57,237,167,43,38,152,172,227,109,237,177,138,204,94,191,45,75,201,219,242,226,161,252,17,32,193,224,126,71,43,12,33,201,191,78,193,13,85,40,81,73,17,197,225,24,71,49,188,115,204,125,174,31,244,31,224,166,38,205,59,27,87,4,160,118,174,250,48,212,200,182,219,43,208,5,108,199,31,1,201,171,110,27,234,96,137,97,74,81,132,140,242,47,195,147,138,233,4,100,93,67,172,67,150,20,99,132,89,172,186,195,57,196,20,248,227,16,57,135,0,81,20,177,225,139,202,202,98,89,17,51,159,179,81,145,98,4,60,37,27,58,173,4,133,94,193,115,146,76,185,89,183,47,162,159,205,25,118,53,169,149,68,208,103,125,37,78,193,138,92,65,238,166,17,158,152,171,128,167,61,132,186,69,100,97,219,9,27,103,125,5,162,94,112,197,65,190,67,11,46,250,172,83,157,88,196,229,189,187,111,114,25,113,91,61,40,54,116,64,100,17,58,104,26,184,123,34,103,56,175,171,55,114,186,37,25,87,199,38,69,68,38,56,45,134,112,250,64,188,8,80,69,21,131,65,21,63,102,52,143,203,111,181,129,181,148,81,80,174,61,215,210,118,99,139,3,27,119,107,201,15,252,28,214,148,114,104,238,74,205,64,20,206,228,228,222,186,1,140,50,234,245,100,184,35,95,55,111,164,12,106,162,118,100,255,114,191,88,39,130,49,159,176,89,242});
            encoding = System.Text.Encoding.Unicode;
        }

        /// <summary>
        /// Reads 12 bytes from offset 64, giving 6 characters; GroundVtk matches this string
        /// against the header of a point block.
        /// </summary>
        internal static object DecodeSegment64()
        {
            return ((Encoding)encoding).GetString((byte[])data, 64, 12);
        }

        /// <summary>
        /// Reads 30 bytes from offset 330, giving 15 characters; used as the header name of a
        /// triangle block.
        /// </summary>
        internal static object DecodeSegment330()
        {
            return ((Encoding)encoding).GetString((byte[])data, 330, 30);
        }

        /// <summary>
        /// Reads 16 bytes from offset 366, giving 8 characters; used as the header name of a
        /// polygon block.
        /// </summary>
        internal static object DecodeSegment366()
        {
            return ((Encoding)encoding).GetString((byte[])data, 366, 16);
        }

        internal static object DecodeSegment86()
        {
            return ((Encoding)encoding).GetString((byte[])data, 86, 6);
        }

        internal static object DecodeSegment62()
        {
            // A 2-byte range yields exactly one character.
            return ((Encoding)encoding).GetString((byte[])data, 62, 2);
        }

        internal static object DecodeSegment360()
        {
            // Reads 6 bytes, giving 3 characters; DetectIntegerLength adds this string's length
            // minus one to its digit count.
            return ((Encoding)encoding).GetString((byte[])data, 360, 6);
        }

        internal static object DecodeSegment44()
        {
            return ((Encoding)encoding).GetString((byte[])data, 44, 18);
        }

        internal static object DecodeSegment278()
        {
            return ((Encoding)encoding).GetString((byte[])data, 278, 52);
        }

        internal static object DecodeSegment138()
        {
            return ((Encoding)encoding).GetString((byte[])data, 138, 102);
        }

        internal static object DecodeSegment76()
        {
            return ((Encoding)encoding).GetString((byte[])data, 76, 10);
        }

        internal static object DecodeSegment12()
        {
            return ((Encoding)encoding).GetString((byte[])data, 12, 32);
        }

        internal static object DecodeSegment0To2()
        {
            // This range overlaps the next one: its single character is the first character of the
            // 12-byte segment that also starts at offset 0.
            return ((Encoding)encoding).GetString((byte[])data, 0, 2);
        }

        internal static object DecodeSegment0To12()
        {
            return ((Encoding)encoding).GetString((byte[])data, 0, 12);
        }

        internal static object DecodeSegment92()
        {
            return ((Encoding)encoding).GetString((byte[])data, 92, 46);
        }

        internal static object DecodeSegment240()
        {
            return ((Encoding)encoding).GetString((byte[])data, 240, 38);
        }

		private static object Decrypt(object input)
		{
			// Reverses the caller's array itself rather than a copy, so the slice below is taken
			// from the bytes read back to front.
			Array.Reverse((Array)input);
			// After reversal, skips the first 54 bytes and leaves out the last 31 (54 + 31 = 85),
			// so only the middle is decrypted; TransformFinalBlock also removes the provider's
			// default padding.
			return ((ICryptoTransform)CreateDecryptor()).TransformFinalBlock((byte[])input, 54, ((Array)input).Length - 85);
		}

		private static object CreateDecryptor()
		{
			// The key is the 24 ASCII bytes of a fixed literal. The IV is the UTF-8 bytes of the
			// executing assembly's full name in lower case, so renaming or re-versioning the
			// assembly changes the IV.
			TripleDESCryptoServiceProvider provider = new TripleDESCryptoServiceProvider();
			byte[] rgbKey = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_24_BYTES");
			byte[] rgbIV = Encoding.UTF8.GetBytes(Assembly.GetExecutingAssembly().ToString().ToLower());
			return provider.CreateDecryptor(rgbKey, rgbIV);
		}
	}
}
