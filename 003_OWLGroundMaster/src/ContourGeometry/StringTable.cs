using System;
using System.Reflection;
using System.Text;
using System.Security.Cryptography;

namespace ContourGeometry
{
    sealed class StringTable
    {
        private static readonly object data;
        private static readonly object encoding;

        static StringTable()
        {
			data = Decrypt(new byte[]{82,183,229,20,199,32,230,103,155,77,202,196,7,181,194,157,98,97,150,27,142,224,157,38,246,255,180,187,245,58,33,229,19,58,98,126,56,254,59,115,13,132,231,5,70,32,177,31,255,188,26,240,116,219,52,209,154,17,43,192,46,117,113,10,34,46,0,103,185,206,252,42,227,61,110,45,115,241,137,4,29,36,182,2,252,174,101,251,186,93,210,182,99,11,146,37,198,143,150,100,171,243,119,145,85,106,133,94,26,200,34,205,171,9,53,116,93,184,50,204,11,119,75,133,180,8,80,56,106,239,112,174,201,6,160,149,209,123,164,68,205,205,121,69,223,128,87,14,217,127,108,207,100,182,29,91,70,47,14,221,184,251,245,140,79,19,90,103,199,15,164,205,217,179,130,75,143,82,33,22,229,21,33,211,21,59,41,240,61,143,22,78,232,190,43,130,71,80,81,243,220,159,169,7,66,27,6,55,251,114,118,167,20,111,139,103,111,100,111,71,221,77,31,0,64,160,213,164,19,50,178,103,48,26,171,91,126,105,35,48,124,39,65,189,151,92,233,209,148,159,89,6,118,134,74,116,196,243,212,242,202,171,76,217,122,96,77,217,142,8,21,37,113,248,187,181,63,204,66,62,131,30,151,155,219,89,98,75,59,200,222,136,201,106,229,193,218,47,17,53,153,196,139,59,122,130,218,176,3,255,212,223,18,244,26,10,233,134,218,41,19,230,6,211,245,182,36,66,129,232,222,93,101,226,48,172,33,90,212,70,190,98,7,2,33,238,111,123,225,182,241,130,129,225,89,240,129,166,72,228,141,115,203,59,82,169,249,201,143,20,40,93,112,199,97,50,161,59,131,9,166,82,130,9,26,205,106,245,190,207,92,156,72,99,96,140,152,226,142,142,99,255,205,16,90,231,15,21,223,191,68,124,226,188,195,210,118,99,139,3,27,119,107,201,15,252,28,214,148,114,104,238,74,205,64,20,206,228,228,222,186,1,140,50,234,245,100,184,35,95,55,111,164,12,106,162,118,100,255,114,191,88,39,130,49,159,176,89,242});
            encoding = System.Text.Encoding.Unicode;
        }

        internal static object DecodeSegment64()
        {
            return ((Encoding)encoding).GetString((byte[])data, 64, 12);
        }

        internal static object DecodeSegment330()
        {
            return ((Encoding)encoding).GetString((byte[])data, 330, 30);
        }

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
            return ((Encoding)encoding).GetString((byte[])data, 62, 2);
        }

        internal static object DecodeSegment360()
        {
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
			Array.Reverse((Array)input);
			return ((ICryptoTransform)CreateDecryptor()).TransformFinalBlock((byte[])input, 54, ((Array)input).Length - 85);
		}

		private static object CreateDecryptor()
		{
			TripleDESCryptoServiceProvider provider = new TripleDESCryptoServiceProvider();
			byte[] rgbKey = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_24_BYTES");
			byte[] rgbIV = Encoding.UTF8.GetBytes(Assembly.GetExecutingAssembly().ToString().ToLower());
			return provider.CreateDecryptor(rgbKey, rgbIV);
		}
	}
}
