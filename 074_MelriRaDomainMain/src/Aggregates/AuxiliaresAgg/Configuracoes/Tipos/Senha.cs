/*
 * Keeps a password-type configuration value in encrypted form. The value is encrypted on
 * construction and decrypted on each read of ValorDescifrado, both through an AES ICrypto taken
 * from CryptoFactory.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos
{
    using MelriRa.Infrastructure.Crosscutting.Cryptography;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.NetFramework.Cryptography;

    public class Senha : Tipo
    {
        #region FIELDS

        private string valor;

        #endregion FIELDS

        #region CONSTRUCTORS

        public Senha(string valor, string titulo)
            : base(titulo)
        {
            // A null or empty input is stored as an empty string and is never passed to Encrypt.
            this.Valor = HelperObject.IsNull(valor) || string.IsNullOrEmpty(valor) ? string.Empty : Crypto.Encrypt(valor);
        }

        public Senha()
        {
        }

        #endregion CONSTRUCTORS
        #region PROPERTIES

        public virtual string Valor
        {
            get { return this.valor; }
            protected set { this.valor = value; }
        }

        public virtual string ValorDescifrado
        {
            get
            {
                return !string.IsNullOrEmpty(this.Valor) ? Crypto.Decrypt(this.Valor) : string.Empty;
            }
        }

        /// <summary>
        /// Each access installs a new AESCryptoFactory as the current factory before creating the
        /// ICrypto, so this happens on every encrypt and every decrypt.
        /// </summary>
        private static ICrypto Crypto
        {
            get
            {
                CryptoFactory.SetCurrent(new AESCryptoFactory());
                return CryptoFactory.Create();
            }
        }

        #endregion PROPERTIES
    }
}
