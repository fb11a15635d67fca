/*
 * Holds a code, a description, a department code and a registration date, and renders them as a
 * 0240 line. Criar returns an empty object, and each Com method stores one value and returns a new
 * object made by Build, so calls can be chained in any order. ObterLinha writes the three texts
 * followed by the date as dd/MM/yyyy.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro0240 : IRegistro
    {
        #region Constructors
        private Registro0240() { }
        /// <summary>
        /// Three string parameters come before the date; Build has to pass them in this order,
        /// since a swap would still compile.
        /// </summary>
        private Registro0240(string codigo, string descricao, string codigodepartamento, DateTime datacadastro)
        {
            Codigo = codigo;
            Descricao = descricao;
            CodigoDepartamento = codigodepartamento;
            DataCadastro = datacadastro;
        }
        #endregion

        #region Properties
        public string Tipo
        {
            get { return "0240"; }
        }
        public string Codigo { get; protected set; }
        public string Descricao { get; protected set; }
        public string CodigoDepartamento { get; protected set; }
        /// <summary>
        /// Remains DateTime.MinValue when ComDataCadastro is not called, and is still written to
        /// the line.
        /// </summary>
        public DateTime DataCadastro { get; protected set; }
        #endregion
        
        #region Methods
        public static Registro0240 Criar()
        {
            return new Registro0240();
        }

        /// <summary>
        /// Copies the four current values into a new object, which every Com method returns.
        /// </summary>
        protected Registro0240 Build()
        {
            return new Registro0240(
                Codigo,
                Descricao,
                CodigoDepartamento,
                DataCadastro);
        }

        public Registro0240 ComCodigo(string codigo)
        {
            Codigo = codigo;
            return Build();
        }

        public Registro0240 ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Build();
        }

        public Registro0240 ComCodigoDepartamento(string codigodepartamento)
        {
            CodigoDepartamento = codigodepartamento;
            return Build();
        }

        public Registro0240 ComDataCadastro(DateTime datacadastro)
        {
            DataCadastro = datacadastro;
            return Build();
        }

        public string ObterLinha()
        {
            // Columns: type, code, description, department code, date, delimiter.
            return Formatos.FormatarAlfanumerico(Tipo, 0) +
                Formatos.FormatarAlfanumerico(Codigo, 0) +
                Formatos.FormatarAlfanumerico(Descricao, 0) +
                Formatos.FormatarAlfanumerico(CodigoDepartamento, 0) +
                Formatos.FormatarData(DataCadastro, "dd/MM/yyyy") +
                Formatos.Delimitador;
        }
        #endregion
    }
}
