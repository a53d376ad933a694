/*
 * Converts objects to and from XML files with XmlSerializer, and can replace one element with an
 * XML Encryption EncryptedData element that is keyed by a pass phrase. The save paths serialize
 * the object. The encrypted save variant then loads the result into an XmlDocument, encrypts the
 * first element with the given name and writes the document out. The load paths read a file or
 * stream into an XmlDocument and decrypt the first EncryptedData element when there is one. They
 * then turn the document's InnerXml back into UTF-8 bytes and deserialize them if the root element
 * matches the requested type. Every AES key and IV comes from CreateRijndaelManaged, which derives
 * them with PBKDF2 from the key code and a salt built from this class's full type name; the
 * status-returning overloads try the second key code before the first and report which one worked.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace OWLSerialization {
	/// <summary> XMLファイルへのシリアライズ機能、XMLファイルからのデシリアライズ機能を提供します。 </summary>
	public class OWLSerializer {
		/// <summary> XMLファイルの評価エラーを表すフラグを表します。 </summary>
		public enum DECRYPT_STATUS {
			/// <summary>
			/// Ver.1系統のキーに変換を行いました、XMLドキュメントを取得できました
			/// </summary>
			LOAD_KEYCODE_VER1 = 0,
			/// <summary>
			/// Ver.2系統のキーに変換を行いました、XMLドキュメントを取得できました
			/// </summary>
			LOAD_KEYCODE_VER2 = 1,
			/// <summary>
			/// 指定したファイルが見つかりませんでした
			/// </summary>
			FILE_NOT_FOUND = 2,
			/// <summary>
			/// ストリームが無効、または空です(nullであるか、ストリームの位置が最後尾)
			/// </summary>
			NULL_OR_EMPTY = 3,
			/// <summary>
			/// エラーなく処理ができました
			/// </summary>
			NONE = 4
		};

		/// <summary> 暗号化したXMLファイルを復号するときに使用する、共通のキーコードを指定します。 </summary>
		public static readonly string KEY_CODE_VER1;
		/// <summary> 暗号化したXMLファイルを復号するときに使用する、共通のキーコードを指定します。 </summary>
		public static readonly string KEY_CODE_VER2;

		/// <summary> 暗号化したXMLファイルを復号しない場合、KEY_CODEにNO_KEY_CODEを指定してください。 </summary>
		public static readonly string NO_KEY_CODE;

		/// <summary>
		/// The key codes are pass phrases fed into PBKDF2 by CreateKeyAndBlock, so changing either
		/// value makes files encrypted with it undecryptable.
		/// </summary>
		static OWLSerializer() {
			KEY_CODE_VER1 = "Ver. 0.1.";
			KEY_CODE_VER2 = "2155205115394774274-67183";
			// Because NO_KEY_CODE is null, passing it makes
			// DecryptXmlDocumentIfEncrypted(xmlDocument, keycode) skip decryption, and the
			// document comes back with its EncryptedData element still in place.
			NO_KEY_CODE = null;

			return;
		}

		#region 暗号化しないケース
		// 暗号化しないケースは、このパートに基本的にまとまっています。

		/// <summary>
		/// シリアライズできるオブジェクトをXMLファイルに保存します。
		/// </summary>
		/// <param name="fileName">保存先のXMLファイルパス。</param>
		/// <param name="type">Typeにクラスのタイプを指定します。</param>
		/// <param name="obj">type属性に指定したクラスのパラメータが含まれているオブジェクトを指定します。</param>
		public static void XmlSave(string fileName, Type type, object obj) {
			// The serializer is built for type, so obj must be an instance of that type for
			// Serialize to write it.
			XmlSerializer serializer = new XmlSerializer(type);

			// ファイルを保存する dotnet framework標準技術
			using (StreamWriter saveFile = new StreamWriter(fileName, false, new UTF8Encoding(false))) {
				// The writer was opened with append set to false and UTF-8 without a BOM, so any
				// existing file is overwritten and the output starts directly with the XML
				// declaration.
				serializer.Serialize(saveFile, obj);
			}

			return;
		}

		/// <summary>
		/// XMLファイルからデシリアライズを行います。
		/// </summary>
		/// <param name="fileName">デシリアライズを行うXMLファイル</param>
		/// <param name="type">オブジェクトの解放先クラスのタイプ情報</param>
		public static object XmlLoad(string fileName, Type type) {

			// ファイルが見つからない場合は
			// nullを返却されます
			if (!File.Exists(fileName)) {
				// A missing file is not treated as an error; callers must read null as nothing
				// loaded.
				return null;
			}

			XmlSerializer deSerializer = new XmlSerializer(type);
			// Stays null when the file is empty, when its first line contains xsd:schema, or when
			// the root element does not match type.
			object deSerializedObject = null;

			using (StreamReader loadFile = new StreamReader(fileName, new UTF8Encoding(false))) {

				// ドキュメントが空(要素0)の場合に例外
				if (!loadFile.EndOfStream && loadFile.ReadLine().IndexOf(@"xsd:schema") < 0) {
					// 判定に読んだ先頭行から(BOMの後ろから)読み直す
					loadFile.BaseStream.Position = loadFile.CurrentEncoding.GetPreamble().Length;
					// The StreamReader has already buffered more than the first line. Without
					// discarding that buffer, reads after the Position change would continue from
					// the stale buffer instead of the rewound base stream.
					loadFile.DiscardBufferedData();
					// Passing null settings gives the default XmlReaderSettings.
					using (XmlReader reader = XmlReader.Create(loadFile, null)) {
						// CanDeserialize only checks that the root element matches the name and
						// namespace the serializer expects. A file with a different root yields
						// null instead of an exception, but malformed content inside a matching
						// root still throws from Deserialize.
						if (deSerializer.CanDeserialize(reader)) {
							// デシリアライズ
							deSerializedObject = deSerializer.Deserialize(reader);
						}
						else {
							deSerializedObject = null;
						}
					}
				}
			}

			return deSerializedObject;
		}

		/// <summary>
		/// XMLファイルからデシリアライスを行います。
		/// </summary>
		/// <typeparam name="T">オブジェクトの解放先クラスのタイプ情報</typeparam>
		/// <param name="fileName">デシリアライズを行うXMLファイル</param>
		/// <returns></returns>
		public static T XmlLoad<T>(string fileName) where T : class {

			// ファイルが見つからない場合は
			// nullを返却されます
			if (!File.Exists(fileName)) {
				// T is constrained to a class, so default(T) is null.
				return default(T);
			}

			XmlSerializer deSerializer = new XmlSerializer(typeof(T));
			// Starts as a plain object rather than null. When the file is empty or its first line
			// contains xsd:schema, the final as T cast turns it into null for any T other than
			// object.
			object deSerializedObject = new object();

			using (StreamReader loadFile = new StreamReader(fileName, new UTF8Encoding(false))) {

				// ドキュメントが空(要素0)の場合に例外
				if (!loadFile.EndOfStream && loadFile.ReadLine().IndexOf(@"xsd:schema") < 0) {
					// 判定に読んだ先頭行から(BOMの後ろから)読み直す
					loadFile.BaseStream.Position = loadFile.CurrentEncoding.GetPreamble().Length;
					loadFile.DiscardBufferedData();
					using (XmlReader reader = XmlReader.Create(loadFile, null)) {
						if (deSerializer.CanDeserialize(reader)) {
							// デシリアライズ
							deSerializedObject = deSerializer.Deserialize(reader);
						}
						else {
							deSerializedObject = null;
						}
					}
				}
			}
			// as T yields null instead of throwing when the result is not a T.
			return deSerializedObject as T;
		}

		/// <summary>
		/// 暗号化していないXMLファイルからXmlDocumentオブジェクトを作ります。
		/// </summary>
		/// <param name="fileName">解析するファイル。</param>
		/// <returns>作成したXmlDocumentインスタンス。</returns>
        [Obsolete("このメソッドの使用は非推奨です")]
        public static XmlDocument GetDomFromXmlFile(string fileName) {
			// Delegates with KEY_CODE_VER1, so an EncryptedData element in the file is decrypted
			// with that key code.
			return GetDomFromXmlFile(fileName, KEY_CODE_VER1);
		}
		#endregion

		#region 暗号化するケース

		#region Getメソッドシリーズ
		/// <summary>
		/// 暗号化したXMLファイルからXmlDocumentオブジェクトを作ります。
		/// </summary>
		/// <param name="fileName">解析するファイル。</param>
		/// <param name="keycode">復号に使用する、共通キーを指定します。</param>
		/// <returns>作成したXmlDocumentインスタンス。</returns>
		/// <remarks>
		/// 非公開コンストラクタ＋静的公開メソッドというよく見るコードを
		/// あえて使っていないのは、型キャストの便利さゆえ。
		/// </remarks>
		public static XmlDocument GetDomFromXmlFile(string fileName, string keycode) {

			// ファイルの存在の有無をチェック
			if (!File.Exists(fileName)) {
				return null;
			}

			// Zero-length files are filtered out before Load, because loading an empty document
			// throws.
			FileInfo fileInfo = new FileInfo(fileName);

			// ファイルサイズが1バイトでもあればXMLファイルだと想定
			if (fileInfo.Length > 0) {
				// 復号し、ドキュメントを返す。
				XmlDocument xmlDocument = new XmlDocument();
				// Any nonempty file goes to XmlDocument.Load, so malformed XML throws XmlException
				// rather than returning null.
				xmlDocument.Load(fileName);

				// Decrypts only when keycode is neither null nor empty and the document contains
				// an EncryptedData element; otherwise the loaded document is returned unchanged.
				return DecryptXmlDocumentIfEncrypted(xmlDocument, keycode);
			}
			else {
				// ファイル長が0なので、対象外
				return null;
			}
		}

		/// <summary>
		/// 暗号化したXMLファイルからXmlDocumentオブジェクトを作ります。
		/// </summary>
		/// <param name="fileName">解析するファイル。</param>
		/// <param name="errorCode">設定したキーコードで解読に成功したか、それ以外かを返します。</param>
		/// <returns>作成したXmlDocumentインスタンス。</returns>
		/// <remarks>
		/// 非公開コンストラクタ＋静的公開メソッドというよく見るコードを
		/// あえて使っていないのは、型キャストの便利さゆえ。
		/// </remarks>
		public static XmlDocument GetDomFromXmlFile(string fileName, out DECRYPT_STATUS errorCode) {

			// ファイルの存在の有無をチェック
			if (!File.Exists(fileName)) {
				errorCode = DECRYPT_STATUS.FILE_NOT_FOUND;
				return null;
			}

			FileInfo fileInfo = new FileInfo(fileName);

			// ファイルサイズが1バイトでもあればXMLファイルだと想定
			if (fileInfo.Length > 0) {
				// 復号し、ドキュメントを返す。
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.Load(fileName);

				// errorCode becomes NONE when there is nothing to decrypt; otherwise it is the
				// status from the key code trial in DecryptXmlDocument(xmlDocument, out
				// errorCode).
				XmlDocument returnValue = DecryptXmlDocumentIfEncrypted(xmlDocument, out errorCode);
				return returnValue;
			}
			else {
				// ファイル長が0なので、対象外
				errorCode = DECRYPT_STATUS.NULL_OR_EMPTY;
				return null;
			}
		}

		/// <summary>
		/// 暗号化していないストリームからXmlDocumentオブジェクトを作ります。
		/// </summary>
		/// <param name="stream">解析するストリーム。</param>
		/// <returns>作成したXmlDocumentインスタンス。</returns>
        [Obsolete("このメソッドの使用は非推奨です")]
        public static XmlDocument GetDomFromStream(Stream stream) {
			// Delegates with KEY_CODE_VER1, the same as the file-based obsolete overload.
			return GetDomFromStream(stream, KEY_CODE_VER1);
		}

		/// <summary>
		/// 暗号化したストリームからXmlDocumentオブジェクトを作ります。
		/// </summary>
		/// <param name="stream">解析するストリーム。</param>
		/// <param name="keycode">復号に使用する、共通キーを指定します。</param>
		/// <returns>作成したXmlDocumentインスタンス。</returns>
		/// <remarks>
		/// 非公開コンストラクタ＋静的公開メソッドというよく見るコードを
		/// あえて使っていないのは、型キャストの便利さゆえ。
		/// </remarks>
		public static XmlDocument GetDomFromStream(Stream stream, string keycode) {
			// 無効なストリームである場合、returnする
			if (stream == null) {
				return null;
			}
			// XMLファイルを読み込み、復号します。
			XmlDocument xmlDocument = new XmlDocument();
			// Load reads from the stream's current position, so a stream already at its end throws
			// XmlException instead of returning null.
			xmlDocument.Load(stream);

			return DecryptXmlDocumentIfEncrypted(xmlDocument, keycode);
		}

		/// <summary>
		/// 暗号化したストリームからXmlDocumentオブジェクトを作ります。
		/// </summary>
		/// <param name="stream">解析するストリーム。</param>
		/// <param name="errorCode">設定したキーコードで解読に成功したか、それ以外かを返します。</param>
		/// <returns>作成したXmlDocumentインスタンス。</returns>
		/// <remarks>
		/// 非公開コンストラクタ＋静的公開メソッドというよく見るコードを
		/// あえて使っていないのは、型キャストの便利さゆえ。
		/// </remarks>
		public static XmlDocument GetDomFromStream(Stream stream, out DECRYPT_STATUS errorCode) {
			// 無効なストリームである場合、returnする
			if (stream == null) {
				errorCode = DECRYPT_STATUS.NULL_OR_EMPTY;
				return null;
			}
			// XMLファイルを読み込み、復号します。
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.Load(stream);

			// Any nonnull stream reaches this call, so the status here is either NONE or whatever
			// the key code trial reports.
			XmlDocument returnValue = DecryptXmlDocumentIfEncrypted(xmlDocument, out errorCode);
			return returnValue;
		}
		#endregion

		#region Decryptメソッドシリーズ
		/// <summary>
		/// XmlDocumentに対し、復号処理を行います。
		/// </summary>
		/// <param name="xmlDocument">復号するXmlDocument.</param>
		/// <returns>復号成否が反映されたXmlDocument</returns>
        [Obsolete("このメソッドの使用は非推奨です")]
        private static XmlDocument DecryptXmlDocumentIfEncrypted(XmlDocument xmlDocument) {
			// The XmlNodeList indexer returns null for an index out of range, so a document
			// without EncryptedData gives null here instead of throwing.
			XmlElement xmlEncryptedData = xmlDocument.GetElementsByTagName("EncryptedData")[0] as XmlElement;

			// EncryptedDataタグがある場合には復号し、無い場合は何もしない。
			if (xmlEncryptedData != null) {
				// Goes through the obsolete one-argument DecryptXmlDocument, which uses
				// KEY_CODE_VER1.
				DecryptXmlDocument(xmlDocument);
			}

			return xmlDocument;
		}
		
		/// <summary>
		/// XmlDocumentに対し、復号処理を行います。
		/// </summary>
		/// <param name="xmlDocument">復号するXmlDocument.</param>
		/// <param name="keycode">復号に使用する、共通キーを指定します。</param>
		/// <returns>復号成否が反映されたXmlDocument</returns>
		private static XmlDocument DecryptXmlDocumentIfEncrypted(XmlDocument xmlDocument, string keycode) {
			// Only the first EncryptedData element in document order is considered.
			XmlElement xmlEncryptedData = xmlDocument.GetElementsByTagName("EncryptedData")[0] as XmlElement;

			// EncryptedDataタグがある場合には復号し、無い場合は何もしない。
			if (!String.IsNullOrEmpty(keycode) && xmlEncryptedData != null) {
				// Nothing here catches exceptions, so any exception thrown while decrypting
				// propagates to the caller.
				DecryptXmlDocument(xmlDocument, keycode);
			}

			// The same XmlDocument instance is returned, because decryption changes it in place.
			return xmlDocument;
		}

		/// <summary>
		/// XmlDocumentに対し、復号処理を行います。
		/// </summary>
		/// <param name="xmlDocument">復号するXmlDocument.</param>
		/// <param name="errorCode">設定したキーコードで解読に成功したか、それ以外かを返します。</param>
		/// <returns>復号成否が反映されたXmlDocument</returns>
		private static XmlDocument DecryptXmlDocumentIfEncrypted(XmlDocument xmlDocument, out DECRYPT_STATUS errorCode) {
			// NONE is the result when the document has no EncryptedData element.
			errorCode = DECRYPT_STATUS.NONE;

			XmlElement xmlEncryptedData = xmlDocument.GetElementsByTagName("EncryptedData")[0] as XmlElement;

			// EncryptedDataタグがある場合には復号し、無い場合は何もしない。
			if (xmlEncryptedData != null) {
				// Unlike the keycode overload, no key code is passed in. DecryptXmlDocument tries
				// KEY_CODE_VER2, then KEY_CODE_VER1, and sets errorCode.
				DecryptXmlDocument(xmlDocument, out errorCode);
			}

			return xmlDocument;
		}
		#endregion

		#region XmlLoadメソッドシリーズ
		/// <summary>
		/// XMLファイルからデシリアライスを行います。
		/// </summary>
		/// <param name="fileName">デシリアライズを行うXMLファイル</param>
		/// <param name="type">オブジェクトの解放先クラスのタイプ情報</param>
        [Obsolete("このメソッドの使用は非推奨です")]
        public static object XmlLoadEx(string fileName, Type type) {
			return XmlLoadEx(fileName, type, KEY_CODE_VER1);
		}

		/// <summary>
		/// XMLファイルからデシリアライスを行います。
		/// </summary>
		/// <param name="fileName">デシリアライズを行うXMLファイル</param>
		/// <param name="type">オブジェクトの解放先クラスのタイプ情報</param>
		/// <param name="keycode">復号に使用する、共通キーを指定します。</param>
		public static object XmlLoadEx(string fileName, Type type, string keycode) {
			// ファイルが見つからない場合は
			// nullを返却されます
			if (!File.Exists(fileName)) {
				return null;
			}

			// Returns null for an empty file. With a null or empty keycode, the document comes
			// back still encrypted.
			XmlDocument xmlDocument = GetDomFromXmlFile(fileName, keycode);

			// ファイルが作成できない場合は
			// nullを返却されます
			if (xmlDocument == null) {
				return null;
			}

			object returnObject = null;

			// The document is turned back into a UTF-8 string and parsed again, so XmlSerializer
			// reads the decrypted tree rather than the original file bytes.
			using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(xmlDocument.InnerXml))) {
				using (XmlReader reader = XmlReader.Create(stream)) {
					XmlSerializer serializer = new XmlSerializer(type);
					// If the root element does not match type, null is returned rather than an
					// exception. This also happens when the encrypted element was the root itself
					// and was left encrypted, since the root is then EncryptedData.
					if (serializer.CanDeserialize(reader)) {
						returnObject = serializer.Deserialize(reader);
					}
				}
			}

			return returnObject;
		}

		/// <summary>
		/// XMLファイルからデシリアライスを行います。
		/// </summary>
		/// <param name="fileName">デシリアライズを行うXMLファイル</param>
		/// <param name="type">オブジェクトの解放先クラスのタイプ情報</param>
		/// <param name="errorCode">設定したキーコードで解読に成功したか、それ以外かを返します。</param>
		public static object XmlLoadEx(string fileName, Type type, out DECRYPT_STATUS errorCode) {
			// ファイルが見つからない場合は
			// nullを返却
			if (!File.Exists(fileName)) {
				errorCode = DECRYPT_STATUS.FILE_NOT_FOUND;
				return null;
			}

			// errorCode comes straight from GetDomFromXmlFile, so it can be NONE even when the
			// root does not match and null is returned.
			XmlDocument xmlDocument = GetDomFromXmlFile(fileName, out errorCode);

			// エラーの場合
			if (xmlDocument == null) {
				return null;
			}
			object returnObject = null;

			using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(xmlDocument.InnerXml))) {
				using (XmlReader reader = XmlReader.Create(stream)) {
					XmlSerializer serializer = new XmlSerializer(type);
					if (serializer.CanDeserialize(reader)) {
						returnObject = serializer.Deserialize(reader);
					}
				}
			}

			return returnObject;
		}


		/// <summary>
		/// 暗号化したストリームからのデシリアライスを行います。
		/// </summary>
		/// <param name="stream">デシリアライズを行うストリーム</param>
		/// <param name="type">オブジェクトの解放先クラスのタイプ情報</param>
        [Obsolete("このメソッドの使用は非推奨です")]
        public static object XmlLoadEx(Stream stream, Type type) {
			return XmlLoadEx(stream, type, KEY_CODE_VER1);
		}

		/// <summary>
		/// 暗号化したストリームからのデシリアライスを行います。
		/// </summary>
		/// <param name="stream">デシリアライズを行うストリーム</param>
		/// <param name="type">オブジェクトの解放先クラスのタイプ情報</param>
		/// <param name="keycode">復号に使用する、共通キーを指定します。</param>
		public static object XmlLoadEx(Stream stream, Type type, string keycode) {
			// ストリームが無効である場合は
			// nullを返却
			if (stream == null) {
				return null;
			}

			XmlDocument xmlDocument = GetDomFromStream(stream, keycode);

			// 解析に失敗した
			if (xmlDocument == null) {
				return null;
			}

			// DeserializeXmlDocument performs the same InnerXml round trip as the file overloads.
			object returnObject = DeserializeXmlDocument(xmlDocument, type);

			return returnObject;
		}

		/// <summary>
		/// 暗号化したストリームからのデシリアライスを行います。
		/// </summary>
		/// <param name="stream">デシリアライズを行うストリーム</param>
		/// <param name="type">オブジェクトの解放先クラスのタイプ情報</param>
		/// <param name="errorCode">設定したキーコードで解読に成功したか、それ以外かを返します。</param>
		public static object XmlLoadEx(Stream stream, Type type, out DECRYPT_STATUS errorCode) {
			// 無効なストリームである場合、returnする
			if (stream == null) {
				errorCode = DECRYPT_STATUS.NULL_OR_EMPTY;
				return null;
			}

			XmlDocument xmlDocument = null;
			// The status is captured in a local first, so errorCode can be set on the null path
			// below before the decryption status is copied.
			DECRYPT_STATUS errorCodeDummy = DECRYPT_STATUS.NONE;
			xmlDocument = GetDomFromStream(stream, out errorCodeDummy);

			// 解析に失敗した
			if (xmlDocument == null) {
				errorCode = DECRYPT_STATUS.NULL_OR_EMPTY;
				return null;
			}

			errorCode = errorCodeDummy;

			object returnObject = DeserializeXmlDocument(xmlDocument, type);
			// キーコードが違う
			if (returnObject == null) {
				// A null result, whether from a root mismatch or from a document left encrypted,
				// is reported as NULL_OR_EMPTY and overrides the decryption status copied above.
				errorCode = DECRYPT_STATUS.NULL_OR_EMPTY;
			}

			return returnObject;
		}
		#endregion

		/// <summary>
		/// XmlDocumentからデシリアライズします。
		/// </summary>
		/// <param name="xmlDocument">復号に使用するXmlDoucment</param>
		/// <param name="type">オブジェクトの解放先クラスのタイプ情報</param>
		/// <returns>作成したオブジェクト</returns>
		private static object DeserializeXmlDocument(XmlDocument xmlDocument, Type type) {
			object returnObject = null;

			// Encoding.UTF8.GetBytes adds no byte-order mark, so the reader sees the InnerXml text
			// directly, including any XML declaration the document kept.
			using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(xmlDocument.InnerXml))) {
				using (XmlReader reader = XmlReader.Create(stream)) {
					XmlSerializer serializer = new XmlSerializer(type);
					if (serializer.CanDeserialize(reader)) {
						returnObject = serializer.Deserialize(reader);
					}
				}
			}

			return returnObject;
		}


		/// <summary>
		/// 生成したオブジェクトを指定したファイル名のファイルに暗号化して保存する。
		/// </summary>
		/// <param name="fileName">保存するファイル名</param>
		/// <param name="type">オブジェクトのタイプ情報</param>
		/// <param name="obj">解析元になったオブジェクト</param>
		/// <param name="encryptElementName">暗号化する要素名</param>
        [Obsolete("このメソッドの使用は非推奨です")]
        public static void EncryptXmlSave(string fileName, Type type, object obj, string encryptElementName) {
			EncryptXmlSave(fileName, type, obj, encryptElementName, KEY_CODE_VER1);
		}

		/// <summary>
		/// 生成したオブジェクトを指定したファイル名のファイルに暗号化して保存する。
		/// </summary>
		/// <param name="fileName">保存するファイル名</param>
		/// <param name="type">オブジェクトのタイプ情報</param>
		/// <param name="obj">解析元になったオブジェクト</param>
		/// <param name="encryptElementName">暗号化する要素名</param>
		/// <param name="keycode">復号に使用する、共通キーを指定します。</param>
		public static void EncryptXmlSave(string fileName, Type type, object obj, string encryptElementName, string keycode) {

			// The object is serialized into memory first, so encryption can work on an XmlDocument
			// before anything is written to fileName.
			using (MemoryStream stream = new MemoryStream()) {
				// Encoding.UTF8 makes the writer emit a byte-order mark, and XmlDocument.Load
				// recognizes it when reading the stream back from position 0.
				using (StreamWriter writeFile = new StreamWriter(stream, Encoding.UTF8)) {
					XmlSerializer serializer = new XmlSerializer(type);
					serializer.Serialize(writeFile, obj);

					// 一度元に戻す
					stream.Position = 0;

					XmlDocument xmlDocument = new XmlDocument();
					// PreserveWhitespace keeps the serializer's indentation, so the saved file
					// keeps the same layout around the encrypted element.
					xmlDocument.PreserveWhitespace = true;
					xmlDocument.Load(stream);

					// Throws XmlException if no element named encryptElementName exists, in which
					// case nothing is saved.
					EncryptXmlDocument(xmlDocument, encryptElementName, keycode);

					// Save overwrites any existing file at fileName.
					xmlDocument.Save(fileName);
				}
			}
		}

		/// <summary>
		/// 暗号化要素を含んだXMLファイルからデシリアライスを行います。
		/// </summary>
		/// <param name="fileName">デシリアライズを行うXMLファイル</param>
		/// <param name="type">オブジェクトの解放先クラスのタイプ情報</param>
        [Obsolete("このメソッドの使用は非推奨です")]
        public static object DecryptXmlLoad(string fileName, Type type) {
			return DecryptXmlLoad(fileName, type, KEY_CODE_VER1);
		}

		/// <summary>
		/// 暗号化要素を含んだXMLファイルからデシリアライスを行います。
		/// </summary>
		/// <param name="fileName">デシリアライズを行うXMLファイル</param>
		/// <param name="type">オブジェクトの解放先クラスのタイプ情報</param>
		/// <param name="keycode">復号に使用する、共通キーを指定します。</param>
		public static object DecryptXmlLoad(string fileName, Type type, string keycode) {
			if (!File.Exists(fileName)) {
				return null;
			}

			XmlDocument xmlDocument = new XmlDocument();
			// Load throws for an empty or malformed file.
			xmlDocument.Load(fileName);

			// DecryptXmlDocument throws XmlException when the file has no EncryptedData element,
			// so this path only reads files that carry one.
			DecryptXmlDocument(xmlDocument, keycode);

			object returnObject = null;

			using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(xmlDocument.InnerXml))) {
				using (XmlReader reader = XmlReader.Create(stream)) {
					XmlSerializer serializer = new XmlSerializer(type);
					if (serializer.CanDeserialize(reader)) {
						returnObject = serializer.Deserialize(reader);
					}
				}
			}

			return returnObject;
		}

		/// <summary>
		/// 暗号化要素を含んだXMLファイルからデシリアライスを行います。
		/// </summary>
		/// <param name="fileName">デシリアライズを行うXMLファイル</param>
		/// <param name="type">オブジェクトの解放先クラスのタイプ情報</param>
		/// <param name="errorCode">設定したキーコードで解読に成功したか、それ以外かを返します。</param>
		public static object DecryptXmlLoad(string fileName, Type type, out DECRYPT_STATUS errorCode) {
			// ファイルが見つからない場合は
			// nullを返却
			if (!File.Exists(fileName)) {
				errorCode = DECRYPT_STATUS.FILE_NOT_FOUND;
				return null;
			}

			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.Load(fileName);

			// errorCode reports which key code decrypted the element. When both fail it is
			// NULL_OR_EMPTY, and the document still goes to the serializer with its EncryptedData
			// element in place.
			DecryptXmlDocument(xmlDocument, out errorCode);

			object returnObject = null;
			using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(xmlDocument.InnerXml))) {
				using (XmlReader reader = XmlReader.Create(stream)) {
					XmlSerializer serializer = new XmlSerializer(type);
					if (serializer.CanDeserialize(reader)) {
						returnObject = serializer.Deserialize(reader);
					}
				}
			}

			return returnObject;
		}

		/// <summary>
		/// 指定したXmlDocumentの指定した要素を暗号化する。
		/// </summary>
		/// <param name="xmlDocument">暗号化を行うXmlDocument。</param>
		/// <param name="elementName">暗号化する要素の名前。</param>
        [Obsolete("このメソッドの使用は非推奨です")]
        public static void EncryptXmlDocument(XmlDocument xmlDocument, string elementName) {
			EncryptXmlDocument(xmlDocument, elementName, KEY_CODE_VER1);
		}

		/// <summary>
		/// 指定したXmlDocumentの指定した要素を暗号化する。
		/// </summary>
		/// <param name="xmlDocument">暗号化を行うXmlDocument。</param>
		/// <param name="elementName">暗号化する要素の名前。</param>
		/// <param name="keycode">復号に使用する、共通キーを指定します。</param>
		public static void EncryptXmlDocument(XmlDocument xmlDocument, string elementName, string keycode) {

			if (xmlDocument == null) {
				throw new ArgumentNullException("xmlDocument");
			}
			if (elementName == null) {
				throw new ArgumentNullException("elementName");
			}

			// テキストを暗号化し、EncryptedDataに格納し、
			// xmlDocument.Documentに挿入する。

			//暗号化する要素を取得する
			XmlElement elementToEncrypt = xmlDocument.GetElementsByTagName(elementName)[0] as XmlElement;
			// Only the first element with elementName in document order is encrypted; later
			// elements with the same name stay in plain text.
			if (elementToEncrypt == null) {
				throw new XmlException("EncryptXmlDocumentメソッドでエラー： 要素が存在しません。");
			}

			//暗号化オブジェクトの作成
			RijndaelManaged rijndaelManaged = CreateRijndaelManaged(keycode);
			// EncryptData is called with content set to false, so the whole element, including its
			// start and end tags, is encrypted rather than only its contents.
			EncryptedXml encryptedXml = new EncryptedXml();

			//要素を暗号化し、バイト配列を返す
			byte[] encryptedElement = encryptedXml.EncryptData(elementToEncrypt, rijndaelManaged, false);

			// EncrydetData（暗号化データオブジェクト）を作成する
			EncryptedData encryptedData = new EncryptedData();
			// The Element type records that the cipher data replaces a whole element, which tells
			// ReplaceData on the decrypting side to put back a full element.
			encryptedData.Type = EncryptedXml.XmlEncElementUrl;

			string encryptionMethod = null;

			// CreateRijndaelManaged does not change the RijndaelManaged default key size of 256
			// bits, so the AES-256 URI is the one chosen here.
			switch (rijndaelManaged.KeySize) {
				case 128:
					encryptionMethod = EncryptedXml.XmlEncAES128Url;
					break;
				case 192:
					encryptionMethod = EncryptedXml.XmlEncAES192Url;
					break;
				case 256:
					encryptionMethod = EncryptedXml.XmlEncAES256Url;
					break;
			}

			// The method URI is stored in the EncryptedData, but no KeyInfo is attached.
			// Decryption therefore has to rederive the same key from the same key code.
			encryptedData.EncryptionMethod = new EncryptionMethod(encryptionMethod);

			// 暗号化された要素文字列をEncryptedDataオブジェクトに格納する
			encryptedData.CipherData.CipherValue = encryptedElement;

			// 暗号化する要素をEncryptedDataに置き換える
			EncryptedXml.ReplaceElement(elementToEncrypt, encryptedData, false);
		}

		/// <summary>
		/// 指定したXmlDocumentの暗号化された要素を復号する。
		/// </summary>
		/// <param name="xmlDocument">復号を行うXmlDocument。</param>
        [Obsolete("このメソッドの使用は非推奨です")]
        public static void DecryptXmlDocument(XmlDocument xmlDocument) {
			DecryptXmlDocument(xmlDocument, KEY_CODE_VER1);
		}

		/// <summary>
		/// 指定したXmlDocumentの暗号化された要素を復号する。
		/// </summary>
		/// <param name="xmlDocument">復号を行うXmlDocument。</param>
		/// <param name="keycode">復号に使用する、共通キーを指定します。</param>
		public static void DecryptXmlDocument(XmlDocument xmlDocument, string keycode) {

			if (xmlDocument == null) {
				throw new ArgumentNullException("xmlDocument");
			}

			//暗号化されたデータの要素を取得
			XmlElement encryptedDataElement = xmlDocument.GetElementsByTagName("EncryptedData")[0] as XmlElement;
			// Only the first EncryptedData element is decrypted per call, so a document with
			// several needs repeated calls.
			if (encryptedDataElement == null) {
				throw new XmlException("EncryptedDataメソッドでエラー： EncryptedData要素が存在しません。");
			}

			//XmlElementをEncrydetDataにロード
			EncryptedData encryptedData = new EncryptedData();
			// LoadXml parses the algorithm and cipher value. Then the key is derived from keycode,
			// and ReplaceData parses the decrypted bytes as XML and puts them where the
			// EncryptedData element was.
			encryptedData.LoadXml(encryptedDataElement);

			//暗号化オブジェクトを作成
			EncryptedXml encryptedXml = new EncryptedXml();

			//復号する項目
			byte[] decryptedData = encryptedXml.DecryptData(encryptedData, CreateRijndaelManaged(keycode));

			//XmlDocumentオブジェクトで元ファイルを戻す
			encryptedXml.ReplaceData(encryptedDataElement, decryptedData);
		}

		/// <summary>
		/// 指定したXmlDocumentの暗号化された要素を復号する。
		/// </summary>
		/// <param name="xmlDocument">復号を行うXmlDocument。</param>
		/// <param name="errorCode">設定したキーコードで解読に成功したか、それ以外かを返します。</param>
		public static void DecryptXmlDocument(XmlDocument xmlDocument, out DECRYPT_STATUS errorCode) {
			if (xmlDocument == null) {
				// errorCode is assigned before throwing, matching the NULL_OR_EMPTY status used
				// for other unusable input.
				errorCode = DECRYPT_STATUS.NULL_OR_EMPTY;
				throw new ArgumentNullException("xmlDocument");
			}

			//暗号化されたデータの要素を取得
			XmlElement encryptedDataElement = xmlDocument.GetElementsByTagName("EncryptedData")[0] as XmlElement;
			if (encryptedDataElement == null) {
				errorCode = DECRYPT_STATUS.NULL_OR_EMPTY;
				throw new XmlException("EncryptedDataメソッドでエラー： EncryptedData要素が存在しません。");
			}

			//XmlElementをEncrydetDataにロード
			EncryptedData encryptedData = new EncryptedData();
			encryptedData.LoadXml(encryptedDataElement);

			//暗号化オブジェクトを作成
			EncryptedXml encryptedXml = new EncryptedXml();

			//復号する項目
			byte[] decryptedData = null;

			// KEY_CODE_VER2 is tried first. The two arrays are index-aligned, so the status names
			// the key code that was in use.
			string[] arrayKeyCodeVer = { KEY_CODE_VER2, KEY_CODE_VER1 };
			DECRYPT_STATUS[] arrayDecryptStatusEnum = { DECRYPT_STATUS.LOAD_KEYCODE_VER2, DECRYPT_STATUS.LOAD_KEYCODE_VER1 };
			for (int i = 0; i < arrayKeyCodeVer.Length; i++) {
				// Both DecryptData and ReplaceData sit inside the try, so a key that decrypts to
				// bytes that do not parse as XML also moves on to the next key code.
				try {
					decryptedData = encryptedXml.DecryptData(encryptedData, CreateRijndaelManaged(arrayKeyCodeVer[i]));
					errorCode = arrayDecryptStatusEnum[i];
					//XmlDocumentオブジェクトで元ファイルを戻す
					encryptedXml.ReplaceData(encryptedDataElement, decryptedData);
				}
				catch {
					// The status set here is overwritten by the next pass or by NULL_OR_EMPTY
					// after the loop, so it never survives a failure.
					errorCode = arrayDecryptStatusEnum[i];
					continue;
				}

				// Returns on the first success, so the later key code is not tried.
				return;
			}
			// Reached only when both key codes failed; no exception is rethrown to the caller.
			errorCode = DECRYPT_STATUS.NULL_OR_EMPTY;
		}

		/// <summary>
		/// キーコードから共有キーと初期化ベクタを作成する。
		/// </summary>
		/// <param name="keyCode">キーとなる暗号コード</param>
		/// <param name="bitKeySize">キーの強度のビット数</param>
		/// <param name="key">キー</param>
		/// <param name="bitBlockSize">ブロックサイズのビット数</param>
		/// <param name="block">ブロック</param>
		private static void CreateKeyAndBlock(string keyCode, int bitKeySize, out byte[] key, int bitBlockSize, out byte[] block) {
			// パスワードから共有キーと初期化ベクタを作成
			byte[] salt = Encoding.UTF8.GetBytes(typeof(OWLSerializer).ToString());
			// The salt is the UTF-8 bytes of this class's full type name. Renaming the class or
			// its namespace therefore changes every derived key and IV and leaves existing
			// encrypted files unreadable.
			Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(keyCode, salt);
			// 反復処理回数を指定
			deriveBytes.IterationCount = 1009;
			// IterationCount is set to 1009 before the first GetBytes, and changing it changes
			// every derived key. This constructor uses HMAC-SHA1 for the derivation.
			key = deriveBytes.GetBytes(bitKeySize / 8);
			// The IV bytes continue the same derived sequence after the key bytes, so the two
			// GetBytes calls must stay in this order. With the defaults from
			// CreateRijndaelManaged, 256 / 8 = 32 key bytes come first and 128 / 8 = 16 IV bytes
			// follow.
			block = deriveBytes.GetBytes(bitBlockSize / 8);
		}

		/// <summary>
		/// 暗号化を行うキーコードを容易にセットすることができるマネージドコードです。
		/// </summary>
		[Obsolete("このメソッドの使用は非推奨です")]
		private static RijndaelManaged CreateRijndaelManaged() {
			// Uses KEY_CODE_VER1, the same key code as the other obsolete overloads.
			return CreateRijndaelManaged(KEY_CODE_VER1);
		}

        /// <summary>
        /// 暗号化を行うキーコードを容易にセットすることができるマネージドコードです。
        /// </summary>
        private static RijndaelManaged CreateRijndaelManaged(string keyCode) {
			// Each call builds a fresh instance from keyCode alone, so the same key code always
			// yields the same key and IV.
			RijndaelManaged rijndaelManaged = new RijndaelManaged();

			// KeySize and BlockSize are read from the instance defaults of 256 and 128 bits, so
			// the derived lengths match what the Key and IV setters accept.
			byte[] key; int keySize = rijndaelManaged.KeySize;
			byte[] block; int blockSize = rijndaelManaged.BlockSize;

			// 鍵と初期化ベクトルを作成
			CreateKeyAndBlock(keyCode, keySize, out key, blockSize, out block);

			// 暗号化オブジェクトにセット
			rijndaelManaged.Key = key;
			// Setting IV after Key keeps both derived values; the instance is returned ready for
			// EncryptedXml to use.
			rijndaelManaged.IV = block;
			
			return rijndaelManaged;
		}
		#endregion
	}
}
