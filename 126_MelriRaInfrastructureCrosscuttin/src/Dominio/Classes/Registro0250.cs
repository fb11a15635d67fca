/*
 * Links an accounting classification to an identifier in a referential chart of accounts and
 * renders the pair as a 0250 line. Values are set by chaining ComClassificacao and
 * ComIdentificacaoPlanoContasReferencial from Criar. Each call updates the current object and
 * returns a copy from Build. ObterLinha writes the type, both texts and the delimiter.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro0250 : IRegistro
    {
        #region Constructors
        private Registro0250() { }
        private Registro0250(string classificacao, string identificacaoplanocontasreferencial)
        {
            Classificacao = classificacao;
            IdentificacaoPlanoContasReferencial = identificacaoplanocontasreferencial;
        }
        #endregion

        #region Properties
        public string Tipo
        {
            get { return "0250"; }
        }
        public string Classificacao { get; protected set; }
        public string IdentificacaoPlanoContasReferencial { get; protected set; }
        #endregion

        #region Methods
        public static Registro0250 Criar()
        {
            return new Registro0250();
        }

        /// <summary>
        /// Both values are strings, so the order here, classification first, must match the
        /// constructor.
        /// </summary>
        protected Registro0250 Build()
        {
            return new Registro0250(
                Classificacao,
                IdentificacaoPlanoContasReferencial);
        }

        public Registro0250 ComClassificacao(string classificacao)
        {
            Classificacao = classificacao;
            return Build();
        }

        public Registro0250 ComIdentificacaoPlanoContasReferencial(string identificacaoplanocontasreferencial)
        {
            IdentificacaoPlanoContasReferencial = identificacaoplanocontasreferencial;
            return Build();
        }

        public string ObterLinha()
        {
            // The classification comes before the referential identifier; swapping the terms would
            // swap the columns in the output.
            return Formatos.FormatarAlfanumerico(Tipo, 0) +
                Formatos.FormatarAlfanumerico(Classificacao, 0) +
                Formatos.FormatarAlfanumerico(IdentificacaoPlanoContasReferencial, 0) +
                Formatos.Delimitador;
        }
        #endregion
    }
}
