/*
 * Holds a code and a description and renders them as a 0220 line. Criar returns an empty object;
 * ComCodigo and ComDescricao each store their value and return a copy built from the current
 * state. ObterLinha writes the type, the code, the description and the delimiter.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro0220 : IRegistro
    {
        #region Constructors

        private Registro0220()
        {
        }

        private Registro0220(string codigo, string descricao)
        {
            Codigo = codigo;
            Descricao = descricao;
        }
        #endregion

        #region Properties
        public string Tipo
        {
            get { return "0220"; }
        }

        public string Codigo { get; protected set; }
        public string Descricao { get; protected set; }
        #endregion

        #region Methods
        public static Registro0220 Criar()
        {
            return new Registro0220();
        }

        /// <summary>
        /// Returns a new object with both current values; the Com methods hand this copy back.
        /// </summary>
        protected Registro0220 Build()
        {
            return new Registro0220(
                Codigo,
                Descricao);
        }

        public Registro0220 ComCodigo(string codigo)
        {
            Codigo = codigo;
            return Build();
        }

        public Registro0220 ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Build();
        }

        public string ObterLinha()
        {
            // Both texts go through FormatarAlfanumerico with 0, and the line ends with the
            // delimiter.
            return Formatos.FormatarAlfanumerico(Tipo, 0) +
                Formatos.FormatarAlfanumerico(Codigo, 0) +
                Formatos.FormatarAlfanumerico(Descricao, 0) +
                Formatos.Delimitador;
        }
        #endregion
    }
}
