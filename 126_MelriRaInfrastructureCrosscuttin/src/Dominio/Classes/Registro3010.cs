/*
 * Represents the record whose line begins with 3010: a description paired with a numeric code
 * derived from a boolean flag. It uses the same Criar, Com and Build chain as the other records,
 * and ObterLinha writes it as one line.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro3010 : IRegistro
    {
        #region [ CAMPOS ]

        /// <summary>
        /// Read only through CodigoInformacaoComplementar. It defaults to false, which produces
        /// code 2.
        /// </summary>
        private bool _interesseFisco;

        #endregion [ CAMPOS ]

        #region [ CONSTRUTORES ]

        private Registro3010()
        {
        }

        private Registro3010(
            bool interesseFisco,
            string descricao)
        {
            this._interesseFisco = interesseFisco;
            this.Descricao = descricao;
        }

        #endregion [ CONSTRUTORES ]

        #region [ PROPRIEDADES ]

        public string Tipo
        {
            get { return "3010"; }
        }

        /// <summary>
        /// Maps the flag to the written code: true gives 1 and false gives 2. A record never given
        /// ComInteresseFisco therefore writes 2.
        /// </summary>
        public int CodigoInformacaoComplementar
        {
            get { return _interesseFisco ? 1 : 2; }
        }

        public string Descricao { get; protected set; }

        #endregion [ PROPRIEDADES ]

        #region [ MÉTODOS ]

        public static Registro3010 Criar()
        {
            return new Registro3010();
        }

        protected Registro3010 Build()
        {
            return new Registro3010(
                this._interesseFisco,
                this.Descricao
            );
        }

        public Registro3010 ComInteresseFisco(bool interesseFisco)
        {
            this._interesseFisco = interesseFisco;
            return Build();
        }

        public Registro3010 ComDescricao(string descricao)
        {
            this.Descricao = descricao;
            return Build();
        }

        /// <summary>
        /// Descricao is formatted with the extra argument 300, while the type and the code use the
        /// formatters with no argument.
        /// </summary>
        public string ObterLinha()
        {
            return (
                this.Tipo.FormatarAlfanumerico() +
                this.CodigoInformacaoComplementar.FormatarNumerico() +
                this.Descricao.FormatarAlfanumerico(300) +
                Formatos.Delimitador
            );
        }

        #endregion [ MÉTODOS ]
    }
}
