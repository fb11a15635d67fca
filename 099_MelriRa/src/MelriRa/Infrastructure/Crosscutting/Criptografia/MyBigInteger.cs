using System.Linq;
using System.Numerics;

namespace MelriRa.Infrastructure.Crosscutting.Criptografia
{
    /// <summary>
    /// Non-negative big integer read from and written to big-endian bytes, as Criptografias uses it
    /// for the RSA modulus, exponents and text blocks.
    /// </summary>
    internal class MyBigInteger
    {
        private readonly BigInteger valor;

        public MyBigInteger(byte[] bytes)
            : this(new BigInteger(bytes.Reverse().Concat(new byte[] { 0 }).ToArray()))
        {
        }

        private MyBigInteger(BigInteger valor)
        {
            this.valor = valor;
        }

        public MyBigInteger modPow(MyBigInteger expoente, MyBigInteger modulo)
        {
            return new MyBigInteger(BigInteger.ModPow(valor, expoente.valor, modulo.valor));
        }

        /// <summary>
        /// Big-endian bytes without leading zeros; zero gives no bytes.
        /// </summary>
        public byte[] getBytes()
        {
            return valor.ToByteArray().Reverse().SkipWhile(b => b == 0).ToArray();
        }
    }
}
