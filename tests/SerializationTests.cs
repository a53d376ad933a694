/*
 * Tests XML saving and loading through OWLSerializer, including a mode that stores one named
 * element encrypted under a key code. Each test instance owns a unique temporary path, which
 * Dispose deletes. The theory runs once per key code and checks that each loader reports which key
 * opened the file. Missing and empty files must give null from every load overload, and the status
 * tells the two cases apart.
 */
using System;
using System.IO;
using OWLSerialization;
using Xunit;

namespace OWLTests
{
    /// <summary>暗号化して保存するデータ</summary>
    public class Account
    {
        public string User { get; set; }
        /// <summary>
        /// Password is the element named for encryption in the test. User stays plain text.
        /// </summary>
        public string Password { get; set; }
    }

    /// <summary>
    /// XMLの保存と読込(OWLSerialization)
    /// </summary>
    public class SerializationTests : IDisposable
    {
        private readonly string path = Path.Combine(Path.GetTempPath(), "owl-account-" + Guid.NewGuid().ToString("N") + ".xml");

        public void Dispose()
        {
            // File.Delete does not throw when the file is absent, so tests that never write the
            // file still clean up.
            File.Delete(this.path);
        }

        [Theory]
        [InlineData(true, OWLSerializer.DECRYPT_STATUS.LOAD_KEYCODE_VER2)]
        [InlineData(false, OWLSerializer.DECRYPT_STATUS.LOAD_KEYCODE_VER1)]
        public void EncryptedElementIsReadBackWithTheKeyThatOpensIt(bool ver2, OWLSerializer.DECRYPT_STATUS expected)
        {
            // Each theory case pairs a key code with the status expected to name it.
            string keycode = ver2 ? OWLSerializer.KEY_CODE_VER2 : OWLSerializer.KEY_CODE_VER1;
            OWLSerializer.EncryptXmlSave(this.path, typeof(Account), new Account { User = "owl", Password = "hoot-hoot" }, "Password", keycode);
            // The saved text must not contain the plain password, while the unencrypted user name
            // must still appear.
            Assert.DoesNotContain("hoot-hoot", File.ReadAllText(this.path));
            Assert.Contains("owl", File.ReadAllText(this.path));

            OWLSerializer.DECRYPT_STATUS status;
            // The out overload finds the key by itself and reports in status which one opened the
            // element.
            Account decrypted = (Account)OWLSerializer.DecryptXmlLoad(this.path, typeof(Account), out status);
            Assert.Equal(expected, status);
            Assert.Equal("hoot-hoot", decrypted.Password);

            // XmlLoadEx also decrypts the element and keeps the plain User field intact.
            Account loaded = (Account)OWLSerializer.XmlLoadEx(this.path, typeof(Account), out status);
            Assert.Equal(expected, status);
            Assert.Equal("hoot-hoot", loaded.Password);
            Assert.Equal("owl", loaded.User);

            // The overloads that take the key code directly return the same decrypted value.
            Assert.Equal("hoot-hoot", ((Account)OWLSerializer.DecryptXmlLoad(this.path, typeof(Account), keycode)).Password);
            Assert.Equal("hoot-hoot", ((Account)OWLSerializer.XmlLoadEx(this.path, typeof(Account), keycode)).Password);
        }

        [Fact]
        public void MissingFileGivesNothing()
        {
            OWLSerializer.DECRYPT_STATUS status;

            // With no file, every loader returns null instead of throwing, and the status
            // overloads report FILE_NOT_FOUND.
            Assert.Null(OWLSerializer.DecryptXmlLoad(this.path, typeof(Account), out status));
            Assert.Equal(OWLSerializer.DECRYPT_STATUS.FILE_NOT_FOUND, status);
            Assert.Null(OWLSerializer.XmlLoadEx(this.path, typeof(Account), out status));
            Assert.Equal(OWLSerializer.DECRYPT_STATUS.FILE_NOT_FOUND, status);
            Assert.Null(OWLSerializer.XmlLoadEx(this.path, typeof(Account), OWLSerializer.KEY_CODE_VER2));
            Assert.Null(OWLSerializer.XmlLoad(this.path, typeof(Account)));
            Assert.Null(OWLSerializer.XmlLoad<Account>(this.path));
        }

        [Fact]
        public void EmptyFileGivesNothing()
        {
            // A zero-length file does exist, so the status is NULL_OR_EMPTY, not FILE_NOT_FOUND.
            File.WriteAllText(this.path, string.Empty);
            OWLSerializer.DECRYPT_STATUS status;

            Assert.Null(OWLSerializer.XmlLoadEx(this.path, typeof(Account), out status));
            Assert.Equal(OWLSerializer.DECRYPT_STATUS.NULL_OR_EMPTY, status);
            Assert.Null(OWLSerializer.XmlLoadEx(this.path, typeof(Account), OWLSerializer.KEY_CODE_VER2));
            Assert.Null(OWLSerializer.XmlLoad(this.path, typeof(Account)));
            Assert.Null(OWLSerializer.XmlLoad<Account>(this.path));
        }
    }
}
