/*
 * Holds a serial number and a description and renders them as a 0300 line with a fixed type number
 * appended. The two texts are set through chained Com calls from Criar, each returning a Build
 * copy. TipoEcf has no setter and is not copied by Build, because its getter always returns 2.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro0300 : IRegistro
    {
        #region Constructors
        private Registro0300() { }
        private Registro0300(string numeroserie, string descricao)
        {
            NumeroSerie = numeroserie;
            Descricao = descricao;
        }
        #endregion

        #region Properties
        public string Tipo
        {
            get { return "0300"; }
        }
        public string NumeroSerie { get; protected set; }
        public string Descricao { get; protected set; }
        /// <summary>
        /// Read-only and constant, so every 0300 line ends with the same type number before the
        /// delimiter.
        /// </summary>
        public int TipoEcf { get { return 2; } } // ECF 2 
        #endregion

        #region Methods
        public static Registro0300 Criar()
        {
            return new Registro0300();
        }

        protected Registro0300 Build()
        {
            return new Registro0300(
                NumeroSerie,
                Descricao);
        }

        public Registro0300 ComNumeroSerie(string numeroserie)
        {
            NumeroSerie = numeroserie;
            return Build();
        }

        public Registro0300 ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Build();
        }

        public string ObterLinha()
        {
            // TipoEcf is an int passed to FormatarNumerico with 1, after the two text fields.
            return Formatos.FormatarAlfanumerico(Tipo, 0) +
                Formatos.FormatarAlfanumerico(NumeroSerie, 0) +
                Formatos.FormatarAlfanumerico(Descricao, 0) +
                Formatos.FormatarNumerico(TipoEcf, 1) +
                Formatos.Delimitador;
        }
        #endregion
    }
}
