/*
 * Holds the receipt printer settings as a data contract. They are built either through Criar and
 * the chaining Com methods, each of which sets one property and returns the same instance, or
 * through the constructor that sets all eight at once. Margins are stored in centimetres as
 * entered and converted only on request. RetornarMargemEsquerda and RetornarMargemSuperior both
 * pass through CentimetrosParaCentesimosDePolegada, which rounds to whole hundredths of an inch.
 */
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Config
{
    /// <summary>
    /// Non-fiscal (receipt) printer: the Windows printer name, margins in centimetres and the
    /// commands sent with each print. "Nenhuma" as the name means no printer.
    /// </summary>
    [DataContract]
    public class ConfiguracaoImpressoraNaoFiscal
    {
        public static ConfiguracaoImpressoraNaoFiscal Criar() => new ConfiguracaoImpressoraNaoFiscal();

        [DataMember]
        public decimal MargemEsquerda { get; protected set; }

        [DataMember]
        public decimal MargemSuperior { get; protected set; }

        [DataMember]
        public string Descricao { get; protected set; }

        [DataMember]
        public bool EnviarComandoCortarPapel { get; protected set; }

        [DataMember]
        public int NumeroCopias { get; protected set; }

        [DataMember]
        public bool RollPaper { get; protected set; }

        /// <summary>
        /// Nullable, so the value can be true, false or unset; ComPossuiGavetaConectada accepts
        /// null to return it to unset.
        /// </summary>
        [DataMember]
        public bool? PossuiGavetaConectada { get; protected set; }

        [DataMember]
        public bool EnviarComandoSom { get; protected set; }

        public ConfiguracaoImpressoraNaoFiscal ComMargemEsquerda(decimal margemEsquerda)
        {
            MargemEsquerda = margemEsquerda;
            return this;
        }

        public ConfiguracaoImpressoraNaoFiscal ComMargemSuperior(decimal margemSuperior)
        {
            MargemSuperior = margemSuperior;
            return this;
        }

        public ConfiguracaoImpressoraNaoFiscal ComDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        public ConfiguracaoImpressoraNaoFiscal ComEnviarComandoCortarPapel(bool enviarComandoCortarPapel)
        {
            EnviarComandoCortarPapel = enviarComandoCortarPapel;
            return this;
        }

        public ConfiguracaoImpressoraNaoFiscal ComNumeroCopias(int numeroCopias)
        {
            NumeroCopias = numeroCopias;
            return this;
        }

        public ConfiguracaoImpressoraNaoFiscal ComRollPaper(bool rollPaper)
        {
            RollPaper = rollPaper;
            return this;
        }

        public ConfiguracaoImpressoraNaoFiscal ComPossuiGavetaConectada(bool? possuiGavetaConectada)
        {
            PossuiGavetaConectada = possuiGavetaConectada;
            return this;
        }

        public ConfiguracaoImpressoraNaoFiscal ComEnviarComandoSom(bool enviarComandoSom)
        {
            EnviarComandoSom = enviarComandoSom;
            return this;
        }

        /// <summary>
        /// Leaves every property at its default: zero margins and copies, false flags, and null
        /// Descricao and PossuiGavetaConectada. Criar goes through this constructor.
        /// </summary>
        public ConfiguracaoImpressoraNaoFiscal()
        {
        }

        /// <summary>
        /// Sets the same eight properties as the Com methods in one call; every argument is stored
        /// as given, without checks.
        /// </summary>
        public ConfiguracaoImpressoraNaoFiscal(decimal margemEsquerda, decimal margemSuperior, string descricao, bool enviarComandoCortarPapel,
            int numeroCopias, bool rollPaper, bool? possuiGavetaConectada, bool enviarComandoSom)
        {
            MargemEsquerda = margemEsquerda;
            MargemSuperior = margemSuperior;
            Descricao = descricao;
            EnviarComandoCortarPapel = enviarComandoCortarPapel;
            NumeroCopias = numeroCopias;
            RollPaper = rollPaper;
            PossuiGavetaConectada = possuiGavetaConectada;
            EnviarComandoSom = enviarComandoSom;
        }

        /// <summary>
        /// The left margin in hundredths of an inch, the unit of report margins.
        /// </summary>
        public int RetornarMargemEsquerda() => CentimetrosParaCentesimosDePolegada(MargemEsquerda);

        /// <summary>
        /// The top margin in hundredths of an inch, converted the same way as the left one.
        /// </summary>
        public int RetornarMargemSuperior() => CentimetrosParaCentesimosDePolegada(MargemSuperior);

        /// <summary>
        /// Divides by 2.54 to get inches and multiplies by 100. Decimal Math.Round then rounds
        /// halves to the even neighbour by default. For example, 1.5 cm gives 59.055..., which
        /// becomes 59, and 0 gives 0. Negative margins give negative results, and the cast to int
        /// throws OverflowException beyond the int range.
        /// </summary>
        private static int CentimetrosParaCentesimosDePolegada(decimal centimetros) => (int)System.Math.Round(centimetros / 2.54m * 100m);
    }
}
