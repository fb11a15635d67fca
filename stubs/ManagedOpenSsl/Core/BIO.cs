// Stand-in for OpenSSL.Core.BIO (OpenSSL.NET, not served): the text of a PEM key, read by CryptoKey.
namespace OpenSSL.Core
{
    public class BIO
    {
        public BIO(string text)
        {
            Text = text;
        }

        internal string Text { get; }
    }
}
