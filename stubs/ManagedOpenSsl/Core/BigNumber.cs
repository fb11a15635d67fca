// Stand-in for OpenSSL.Core.BigNumber (OpenSSL.NET, not served): a big integer, over BouncyCastle's.
using Org.BouncyCastle.Math;

namespace OpenSSL.Core
{
    public class BigNumber
    {
        public BigNumber(uint value)
            : this(BigInteger.ValueOf(value))
        {
        }

        internal BigNumber(BigInteger value)
        {
            Value = value;
        }

        internal BigInteger Value { get; }

        public override string ToString() => Value.ToString();
    }
}
