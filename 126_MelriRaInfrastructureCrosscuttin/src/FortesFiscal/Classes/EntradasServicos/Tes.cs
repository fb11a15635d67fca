using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.EntradasServicos
{
    /// <summary>
    /// TES é o nó que ficará dentro da nota de entrada do Arquivo de Contabilidade.
    /// </summary>
    public class Tes : Interfaces.IRegistro
    {
        #region Construtores

        private Tes() { }
        /// <summary>
        /// Only Build calls this constructor. It takes seven scalar values plus the Bes collection,
        /// and the four withheld-tax decimals sit next to each other, so a mismatched order
        /// compiles without error. Bes is assigned by reference: the new instance and the source
        /// share the same collection object.
        /// </summary>
        private Tes(string titulo, DateTime datavencimento, decimal valortitulo, decimal valorcofinsretido, decimal valorpisretido, decimal valorcslretido, decimal valorirrfretido, IEnumerable<Bes> bes)
        {
            Titulo = titulo;
            DataVencimento = datavencimento;
            ValorTitulo = valortitulo;
            ValorCofinsRetido = valorcofinsretido;
            ValorPisRetido = valorpisretido;
            ValorCslRetido = valorcslretido;
            ValorIrrfRetido = valorirrfretido;
            Bes = bes;
        }

        #endregion

        #region Classe

        /// <summary>
        /// The record tag is constant and always opens the line, before every formatted field.
        /// </summary>
        public string Tipo { get { return "TES"; } }
        /// <summary>
        /// Número do título no caso de serviços (Não utilizado para Notas de Compras e Devoluções de Compras)
        /// </summary>
        public string Titulo { get; protected set; }
        /// <summary>
        /// Data de Vencimento do Título no caso de serviços (Não utilizado para Notas de Compras e Devoluções de Compras)
        /// </summary>
        public DateTime DataVencimento { get; protected set; }
        /// <summary>
        /// Valor do título no caso de serviços (Não utilizado para Notas de Compras e Devoluções de Compras)
        /// </summary>
        public decimal ValorTitulo { get; protected set; }
        /// <summary>
        /// Valor do COFINS Retido no caso de serviços (Não utilizado para Notas de Compras e Devoluções de Compras)
        /// </summary>
        public decimal ValorCofinsRetido { get; protected set; }
        /// <summary>
        /// Valor do PIS Retido no caso de serviços (Não utilizado para Notas de Compras e Devoluções de Compras)
        /// </summary>
        public decimal ValorPisRetido { get; protected set; }
        /// <summary>
        /// Valor do CSL Retido no caso de serviços (Não utilizado para Notas de Compras e Devoluções de Compras)
        /// </summary>
        public decimal ValorCslRetido { get; protected set; }
        /// <summary>
        /// Valor do IRRF Retido no caso de serviços (Não utilizado para Notas de Compras e Devoluções de Compras)
        /// </summary>
        public decimal ValorIrrfRetido { get; protected set; }
        /// <summary>
        /// Registros do nó BES vinculados ao título.
        /// </summary>
        public IEnumerable<Bes> Bes { get; protected set; }

        #endregion


        #region Interface IRegistro

        /// <summary>
        /// Renders only the TES fields themselves: the title in 20 alphanumeric positions, the due
        /// date, then the title value and the COFINS, PIS, CSL and IRRF withheld amounts, each with
        /// 2 decimal places. The Bes records linked to the title are not written here, so the
        /// caller has to emit them as separate lines. If ComDataVencimento is never called, the
        /// date is DateTime.MinValue, the default for the type, and it is formatted like any other
        /// date.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo +
            Formatos.FormatarAlfanumerico(Titulo, 20) +
            Formatos.FormatarData(DataVencimento) +
            Formatos.FormatarNumerico(ValorTitulo, 2) +
            Formatos.FormatarNumerico(ValorCofinsRetido, 2) +
            Formatos.FormatarNumerico(ValorPisRetido, 2) +
            Formatos.FormatarNumerico(ValorCslRetido, 2) +
            Formatos.FormatarNumerico(ValorIrrfRetido, 2);
        }

        #endregion

        #region Builder

        /// <summary>
        /// Copies every field, including the Bes reference, into a new Tes. A field missing from
        /// this call is reset to its default in the copy after any later Com call.
        /// </summary>
        protected Tes Build()
        {
            return new Tes(Titulo, DataVencimento, ValorTitulo, ValorCofinsRetido, ValorPisRetido, ValorCslRetido, ValorIrrfRetido, Bes);
        }

        public static Tes Criar()
        {
            return new Tes();
        }

        /// <summary>
        /// Like every Com method, this mutates the receiver and also returns a new copy, so reusing
        /// one builder object for two titles carries values from the first into the second.
        /// </summary>
        public Tes ComTitulo(string titulo)
        {
            Titulo = titulo;
            return Build();
        }
        public Tes ComDataVencimento(DateTime datavencimento)
        {
            DataVencimento = datavencimento;
            return Build();
        }
        public Tes ComValorTitulo(decimal valortitulo)
        {
            ValorTitulo = valortitulo;
            return Build();
        }
        public Tes ComValorCofinsRetido(decimal valorcofinsretido)
        {
            ValorCofinsRetido = valorcofinsretido;
            return Build();
        }
        public Tes ComValorPisRetido(decimal valorpisretido)
        {
            ValorPisRetido = valorpisretido;
            return Build();
        }
        public Tes ComValorCslRetido(decimal valorcslretido)
        {
            ValorCslRetido = valorcslretido;
            return Build();
        }
        public Tes ComValorIrrfRetido(decimal valorirrfretido)
        {
            ValorIrrfRetido = valorirrfretido;
            return Build();
        }
        /// <summary>
        /// Stores the collection reference as given. A null collection is kept as null, and no
        /// checks are made on it.
        /// </summary>
        public Tes ComBes(IEnumerable<Bes> bes)
        {
            Bes = bes;
            return Build();
        }

        #endregion
    }
}
