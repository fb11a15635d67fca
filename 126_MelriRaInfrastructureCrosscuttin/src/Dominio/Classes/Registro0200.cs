/*
 * Holds one account of the chart of accounts and renders it as a 0200 line. Its fields are a short
 * code, an accounting classification, an analytic or synthetic type, a description, a registration
 * date, a status, a deactivation date kept as text, and three relationship codes. Criar returns an
 * empty object, and each Com method stores one field and returns a copy from Build. Nothing checks
 * that a field was set. ObterLinha writes the eleven columns and the delimiter, with the
 * registration date as the only value of a non-text type.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro0200 : IRegistro
    {
        #region Constructors
        private Registro0200() { }
        /// <summary>
        /// Nine of the ten parameters are strings, so the order here must match Build exactly; a
        /// swapped pair compiles and would silently move values into the wrong columns.
        /// </summary>
        private Registro0200(string codigoreduzido, string classificacaocontabil, string tipoanaliticosintetico, string descricao, DateTime datacadastro, string situacao, string datainativacao, string codigorelacionamentodlpa, string codigorelacionamentodoar, string codigorelacionamentodre)
        {
            CodigoReduzido = codigoreduzido;
            ClassificacaoContabil = classificacaocontabil;
            TipoAnaliticoSintetico = tipoanaliticosintetico;
            Descricao = descricao;
            // Defaults to DateTime.MinValue when ComDataCadastro is not called, and the line still
            // formats that value.
            DataCadastro = datacadastro;
            Situacao = situacao;
            // Stored as a string, unlike DataCadastro, so it goes into the line as whatever text
            // the caller passes.
            DataInativacao = datainativacao;
            CodigoRelacionamentoDlpa = codigorelacionamentodlpa;
            CodigoRelacionamentoDoar = codigorelacionamentodoar;
            CodigoRelacionamentoDre = codigorelacionamentodre;
        }
        #endregion

        #region Properties
        public string Tipo
        {
            get { return "0200"; }
        }
        public string CodigoReduzido { get; protected set; }
        public string ClassificacaoContabil { get; protected set; }
        public string TipoAnaliticoSintetico { get; protected set; }
        public string Descricao { get; protected set; }
        public DateTime DataCadastro { get; protected set; }
        public string Situacao { get; protected set; }
        public string DataInativacao { get; protected set; }
        public string CodigoRelacionamentoDlpa { get; protected set; }
        public string CodigoRelacionamentoDoar { get; protected set; }
        public string CodigoRelacionamentoDre { get; protected set; }
        #endregion

        #region Methods
        public static Registro0200 Criar()
        {
            return new Registro0200();
        }

        /// <summary>
        /// Gives a new object with all ten values; adding a field means changing this call, the
        /// constructor and ObterLinha together.
        /// </summary>
        protected Registro0200 Build()
        {
            return new Registro0200(
                CodigoReduzido,
                ClassificacaoContabil,
                TipoAnaliticoSintetico,
                Descricao,
                DataCadastro,
                Situacao,
                DataInativacao,
                CodigoRelacionamentoDlpa,
                CodigoRelacionamentoDoar,
                CodigoRelacionamentoDre);
        }

        public Registro0200 ComCodigoReduzido(string codigoreduzido)
        {
            CodigoReduzido = codigoreduzido;
            return Build();
        }

        public Registro0200 ComClassificacaoContabil(string classificacaocontabil)
        {
            ClassificacaoContabil = classificacaocontabil;
            return Build();
        }

        public Registro0200 ComTipoAnaliticoSintetico(string tipoanaliticosintetico)
        {
            TipoAnaliticoSintetico = tipoanaliticosintetico;
            return Build();
        }

        public Registro0200 ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Build();
        }

        public Registro0200 ComDataCadastro(DateTime datacadastro)
        {
            DataCadastro = datacadastro;
            return Build();
        }

        public Registro0200 ComSituacao(string situacao)
        {
            Situacao = situacao;
            return Build();
        }

        public Registro0200 ComDataInativacao(string datainativacao)
        {
            DataInativacao = datainativacao;
            return Build();
        }

        public Registro0200 ComCodigoRelacionamentoDlpa(string codigorelacionamentodlpa)
        {
            CodigoRelacionamentoDlpa = codigorelacionamentodlpa;
            return Build();
        }

        public Registro0200 ComCodigoRelacionamentoDoar(string codigorelacionamentodoar)
        {
            CodigoRelacionamentoDoar = codigorelacionamentodoar;
            return Build();
        }

        public Registro0200 ComCodigoRelacionamentoDre(string codigorelacionamentodre)
        {
            CodigoRelacionamentoDre = codigorelacionamentodre;
            return Build();
        }

        public string ObterLinha()
        {
            // The column order is type, code, classification, analytic or synthetic type,
            // description, registration date as dd/MM/yyyy, status, deactivation date, then the
            // three relationship codes in the order Dlpa, Doar, Dre.
            return Formatos.FormatarAlfanumerico(Tipo, 0) +
                Formatos.FormatarAlfanumerico(CodigoReduzido, 0) +
                Formatos.FormatarAlfanumerico(ClassificacaoContabil, 0) +
                Formatos.FormatarAlfanumerico(TipoAnaliticoSintetico, 0) +
                Formatos.FormatarAlfanumerico(Descricao, 0) +
                Formatos.FormatarData(DataCadastro, "dd/MM/yyyy") +
                Formatos.FormatarAlfanumerico(Situacao, 0) +
                Formatos.FormatarAlfanumerico(DataInativacao, 0) +
                Formatos.FormatarAlfanumerico(CodigoRelacionamentoDlpa, 0) +
                Formatos.FormatarAlfanumerico(CodigoRelacionamentoDoar, 0) +
                Formatos.FormatarAlfanumerico(CodigoRelacionamentoDre, 0) +
                Formatos.Delimitador;
        }
        #endregion
    }
}
