using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// IMPORTANTE : REGISTRO NÃO IMPLEMENTADO POIS AINDA NÃO EXISTEM NFC QUE OCASIONEM ELE
    /// Registro Complementar Opcional para informações fiscais do item, em tabela separada
    /// </summary>
    public class Registro65 : IRegistro
    {
        /// <summary>
        /// Reached only through Criar. An unset tank number is 0 and an unset volume is 0.
        /// </summary>
        private Registro65()
        {

        }
        /// <summary>
        /// Used only by Build. Any new field must be copied here too.
        /// </summary>
        private Registro65(int numerotanque, decimal volumearmazenado)
        {
            NumeroTanque = numerotanque;
            VolumeArmazenado = volumearmazenado;
        }
        /// <summary>
        /// Caracter 01 : Tipo
        ///     Caractere “65”.
        /// </summary>
        public string Tipo
        {
            get
            {
                return "65";
            }
        }
        /// <summary>
        /// Caracter 02-021 : Número do tanque
        /// </summary>
        public int NumeroTanque { get; protected set; }

        /// <summary>
        /// Caracter 22-031 : Volume armazenado no tanque em m³
        ///     Campo com 8 inteiros e 3 decimais
        /// </summary>
        public decimal VolumeArmazenado { get; protected set; }

        public static Registro65 Criar()
        {
            return new Registro65();
        }

        /// <summary>
        /// The Com* methods change this instance and also return this copy.
        /// </summary>
        protected Registro65 Build()
        {
            return new Registro65(NumeroTanque, VolumeArmazenado);
        }

        public Registro65 ComNumeroTanque(int numerotanque)
        {
            NumeroTanque = numerotanque;
            return Build();
        }
        public Registro65 ComVolumeArmazenado(decimal volumearmazenado)
        {
            VolumeArmazenado = volumearmazenado;
            return Build();
        }

        /// <summary>
        /// Tank number in 20 positions padded with spaces, volume with 3 decimals in 10 positions,
        /// then 78 blanks.
        /// </summary>
        public string ObterLinha()
        {
            // The type and fields take 32 positions. Changing any width moves the trailing filler.
            return (string.Empty
                 + Tipo
                 + Formatos.FormatarNumerico(NumeroTanque, 20, true, ' ')
                 + Formatos.FormatarNumerico(VolumeArmazenado, 3, 10)
                 + Formatos.FormatarAlfanumerico("", 78)
                 );
        }
    }
}
