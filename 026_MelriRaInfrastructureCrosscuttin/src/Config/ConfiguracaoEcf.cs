using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Cryptography;

namespace MelriRa.Infrastructure.Crosscutting.Config
{
    /// <summary>
    /// Fiscal printer (ECF) of this terminal. The first-execution mark is kept encrypted, so that
    /// the auxiliary file is written once after the printer is configured.
    /// </summary>
    [DataContract]
    public class ConfiguracaoEcf
    {
        public static ConfiguracaoEcf Criar() => new ConfiguracaoEcf();

        [DataMember]
        public string Porta { get; protected set; }

        [DataMember]
        public string CodigoNacionalIdentificacao { get; protected set; }

        [DataMember]
        public string Marca { get; protected set; }

        [DataMember]
        public string Modelo { get; protected set; }

        [DataMember]
        public string Execucao { get; protected set; }

        public ConfiguracaoEcf ComPorta(string porta)
        {
            Porta = porta;
            return this;
        }

        public ConfiguracaoEcf ComCodigoNacionalIdentificacao(string codigoNacionalIdentificacao)
        {
            CodigoNacionalIdentificacao = codigoNacionalIdentificacao;
            return this;
        }

        public ConfiguracaoEcf ComMarca(string marca)
        {
            Marca = marca;
            return this;
        }

        public ConfiguracaoEcf ComModelo(string modelo)
        {
            Modelo = modelo;
            return this;
        }

        /// <summary>
        /// Marks the printer as not yet run: set when the printer is configured.
        /// </summary>
        public ConfiguracaoEcf ComExecucaoZero(ICrypto crypto)
        {
            Execucao = crypto.Encrypt("0");
            return this;
        }

        /// <summary>
        /// Marks the first execution as done.
        /// </summary>
        public ConfiguracaoEcf ComExecucaoUm(ICrypto crypto)
        {
            Execucao = crypto.Encrypt("1");
            return this;
        }

        /// <summary>
        /// True only while the mark set by ComExecucaoZero is still in place.
        /// </summary>
        public bool VerificarPrimeiraExecucao(ICrypto crypto)
        {
            return !string.IsNullOrEmpty(Execucao) && crypto.Decrypt(Execucao) == "0";
        }
    }
}
