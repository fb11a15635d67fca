/*
 * Holds a user session's credentials for serialization. The password is stored only in encrypted
 * form, Senha returns it decrypted, and the creation time drives a twenty-minute expiry check.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Cryptography;
using MelriRa.Infrastructure.Crosscutting.Cryptography;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.Session
{
    [DataContract]
    public class Token
    {
        public Token()
        {
        }

        public Token(string id, string nomeUsuario, string senha, string idEmpresa)
        {
            Id = id;
            NomeUsuario = nomeUsuario;
            SenhaCifrada = Criptografia.Encrypt(senha);
            IdEmpresa = idEmpresa;
            // Local time read by TimeOut; the parameterless constructor leaves it at
            // DateTime.MinValue, so such a token counts as timed out until DataHora is set.
            DataHora = DateTime.Now;
        }

        [DataMember]
        public string Id { get; protected set; }

        [DataMember]
        public string NomeUsuario { get; protected set; }

        /// <summary>
        /// This property is not a DataMember, so only the cipher text is serialized, and it is
        /// decrypted again on every read.
        /// </summary>
        public string Senha => Criptografia.Decrypt(SenhaCifrada);

        [DataMember]
        public string IdEmpresa { get; protected set; }

        [DataMember]
        public string SenhaCifrada { get; protected set; }

        [DataMember]
        public DateTime DataHora { get; protected set; }

        [XmlIgnore]
        public bool TimeOut => (DateTime.Now - DataHora).TotalMinutes > 20;

        /// <summary>
        /// Each access sets AES as the current factory and creates a new ICrypto, so Encrypt and
        /// Decrypt use the same algorithm.
        /// </summary>
        private ICrypto Criptografia
        {
            get
            {
                CryptoFactory.SetCurrent(new AESCryptoFactory());
                return CryptoFactory.Create();
            }
        }
    }
}
