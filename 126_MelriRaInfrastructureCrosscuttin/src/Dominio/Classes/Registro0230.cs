/*
 * Holds a code and a description and renders them as a 0230 line. Callers can chain ComCodigo and
 * ComDescricao from Criar, each storing a value and returning a Build copy. They can also
 * construct an instance directly, because the two-argument constructor is public.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro0230 : IRegistro
    {
        #region Constructors

        private Registro0230()
        {
        }

        /// <summary>
        /// Public, unlike the matching constructor in the other records, so a filled instance can
        /// be made in one step without the Com chain.
        /// </summary>
        public Registro0230(string codigo, string descricao)
        {
            Codigo = codigo;
            Descricao = descricao;
        }
        #endregion

        #region Properties
        public string Tipo
        {
            get { return "0230"; }
        }

        public string Codigo { get; protected set; }
        public string Descricao { get; protected set; }
        #endregion

        #region Methods
        public static Registro0230 Criar()
        {
            return new Registro0230();
        }

        /// <summary>
        /// Private here rather than protected, so a derived class cannot call it.
        /// </summary>
        private Registro0230 Build()
        {
            return new Registro0230(Codigo, Descricao);
        }

        public Registro0230 ComCodigo(string codigo)
        {
            Codigo = codigo;
            return Build();
        }

        public Registro0230 ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Build();
        }

        public string ObterLinha()
        {
            // Same layout as 0220: type, code, description, delimiter.
            return Formatos.FormatarAlfanumerico(Tipo, 0) +
                Formatos.FormatarAlfanumerico(Codigo, 0) +
                Formatos.FormatarAlfanumerico(Descricao, 0) +
                Formatos.Delimitador;
        }
        #endregion
    }
}
