/*
 * Holds an abbreviation and its description and renders them as a 0150 line. Criar returns an
 * empty object, and ComSigla and ComDescricao each store their value and return a copy built from
 * the current state. ObterLinha writes the type, both texts and the delimiter.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro0150 : IRegistro
    {
        #region Constructors
        private Registro0150() { }
        private Registro0150(string sigla, string descricao)
        {
            Sigla = sigla;
            Descricao = descricao;
        }
        #endregion

        #region Properties
        public string Tipo
        {
            get { return "0150"; }
        }
        public string Sigla { get; protected set; }
        public string Descricao { get; protected set; }
        #endregion

        #region Methods
        public static Registro0150 Criar()
        {
            return new Registro0150();
        }

        /// <summary>
        /// Makes a new object from both current values; this is what the Com methods return.
        /// </summary>
        protected Registro0150 Build()
        {
            return new Registro0150(
                Sigla,
                Descricao);
        }

        public Registro0150 ComSigla(string sigla)
        {
            Sigla = sigla;
            return Build();
        }

        public Registro0150 ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Build();
        }

        public string ObterLinha()
        {
            // Both fields pass through FormatarAlfanumerico with 0, the same argument used for
            // every text field in these records.
            return Formatos.FormatarAlfanumerico(Tipo, 0) +
                Formatos.FormatarAlfanumerico(Sigla, 0) +
                Formatos.FormatarAlfanumerico(Descricao, 0) +
                Formatos.Delimitador;
        }
        #endregion
    }
}
