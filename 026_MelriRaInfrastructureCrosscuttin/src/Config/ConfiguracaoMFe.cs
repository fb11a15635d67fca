/*
 * Holds the MF-e unit's point-of-sale number, serial number, activation code and address as a data
 * contract, filled through Criar and the chaining Com methods. ComCodigoAtivacao stores its
 * argument exactly as given, so any encryption of the code has to happen before that call.
 */
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Config
{
    /// <summary>
    /// MF-e unit used by this terminal. The activation code is kept encrypted; the unit counts as
    /// configured once a code is stored.
    /// </summary>
    [DataContract]
    public class ConfiguracaoMFe
    {
        public static ConfiguracaoMFe Criar() => new ConfiguracaoMFe();

        [DataMember]
        public int NumeroPdv { get; protected set; }

        [DataMember]
        public string NumeroSerie { get; protected set; }

        [DataMember]
        public string CodigoAtivacao { get; protected set; }

        [DataMember]
        public string Ip { get; protected set; }

        public ConfiguracaoMFe ComNumeroPdv(int numeroPdv)
        {
            NumeroPdv = numeroPdv;
            return this;
        }

        public ConfiguracaoMFe ComNumeroSerie(string numeroSerie)
        {
            NumeroSerie = numeroSerie;
            return this;
        }

        public ConfiguracaoMFe ComCodigoAtivacao(string codigoAtivacao)
        {
            CodigoAtivacao = codigoAtivacao;
            return this;
        }

        public ConfiguracaoMFe ComIp(string ip)
        {
            Ip = ip;
            return this;
        }

        /// <summary>
        /// True for any non-empty code, even one of only whitespace. The other fields play no part,
        /// so a unit with a code but no address still counts as configured.
        /// </summary>
        public bool MfeConfigurado => !string.IsNullOrEmpty(CodigoAtivacao);
    }
}
