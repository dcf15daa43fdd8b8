using Xunit;

namespace Update.Tests
{
    public class StringCipherTests
    {
        [Fact]
        public void FourFieldsRoundTrip()
        {
            var fields = "http://127.0.0.1/Update.zip^http://127.0.0.1/manual^更新说明\r\n第二行^http://127.0.0.1/";

            var encrypted = StringCipher.Encrypt(fields);

            Assert.Matches("^[0-9A-F]+$", encrypted);
            Assert.Equal(fields.Split('^'), StringCipher.Decrypt(encrypted).Split('^'));
        }

        [Fact]
        public void EmptyAndUndecryptableInput()
        {
            Assert.Equal("", DESCrypt.string_Encrypt("", StringCipher.Password));
            Assert.Null(DESCrypt.string_Decrypt("", StringCipher.Password));
            Assert.Null(DESCrypt.string_Decrypt("0011223344556677", StringCipher.Password));
            Assert.Null(DESCrypt.string_Decrypt("not hex", StringCipher.Password));
        }
    }
}
