using System.IO.Ports;
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Config
{
    /// <summary>
    /// Serial port settings of a device; stop bits and parity are kept by their names.
    /// </summary>
    [DataContract]
    public class ConfiguracaoSerial
    {
        public static ConfiguracaoSerial Criar() => new ConfiguracaoSerial();

        [DataMember]
        public string Porta { get; protected set; }

        [DataMember]
        public int BitsPorSegundo { get; protected set; }

        [DataMember]
        public int BitsDeDado { get; protected set; }

        [DataMember]
        public string BitsDeParada { get; protected set; }

        [DataMember]
        public string Paridade { get; protected set; }

        [DataMember]
        public int TempoLimiteDeEspera { get; protected set; }

        public ConfiguracaoSerial ComPorta(string porta)
        {
            Porta = porta;
            return this;
        }

        public ConfiguracaoSerial ComBitsPorSegundo(int bitsPorSegundo)
        {
            BitsPorSegundo = bitsPorSegundo;
            return this;
        }

        public ConfiguracaoSerial ComBitsDeDado(int bitsDeDado)
        {
            BitsDeDado = bitsDeDado;
            return this;
        }

        public ConfiguracaoSerial ComBitsDeParada(string bitsDeParada)
        {
            BitsDeParada = bitsDeParada;
            return this;
        }

        public ConfiguracaoSerial ComParidade(string paridade)
        {
            Paridade = paridade;
            return this;
        }

        public ConfiguracaoSerial ComTempoLimiteDeEspera(int tempoLimiteDeEspera)
        {
            TempoLimiteDeEspera = tempoLimiteDeEspera;
            return this;
        }

        /// <summary>
        /// The parity named in Paridade; None when it names none.
        /// </summary>
        public Parity RetornarParity() => System.Enum.TryParse(Paridade, true, out Parity parity) ? parity : Parity.None;

        /// <summary>
        /// The stop bits named in BitsDeParada; One when it names none.
        /// </summary>
        public StopBits RetornarStopBits() => System.Enum.TryParse(BitsDeParada, true, out StopBits stopBits) ? stopBits : StopBits.One;
    }
}
