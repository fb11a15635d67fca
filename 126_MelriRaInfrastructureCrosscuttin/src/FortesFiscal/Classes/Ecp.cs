/*
 * Builds the ECP record line from an establishment, a date, a product code, a quantity and a unit
 * of measure. Criar returns an empty record. Each ComXxx assigns its value on the current instance
 * and returns a new copy made by Build, so chained calls carry all earlier values forward.
 * ObterLinha writes the fixed type code followed by each field, formatted by the Formatos helpers
 * in a fixed order.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes
{
    using System;
    using Interfaces;

    public class Ecp : IRegistro
    {
        #region Builder

        /// <summary>
        /// Private, so records start from Criar. Until set, Data is DateTime.MinValue, Produto and
        /// Quantidade are 0, and the strings are null.
        /// </summary>
        private Ecp() { }
        private Ecp(
            string estabelecimento,
            DateTime data,
            int produto,
            decimal quantidade,
            string unidademedida)
        {
            Estabelecimento = estabelecimento;
            Data = data;
            Produto = produto;
            Quantidade = quantidade;
            UnidadeMedida = unidademedida;
        }

        #endregion

        #region Propriedades

        public string Tipo { get { return "ECP"; } }
        public string Estabelecimento { get; protected set; }
        public DateTime Data { get; protected set; }
        public int Produto { get; protected set; }
        public decimal Quantidade { get; protected set; }
        public string UnidadeMedida { get; protected set; }

        #endregion

        /// <summary>
        /// The order of the terms here is the layout of the line, so reordering them changes the
        /// file format.
        /// </summary>
        public string ObterLinha()
        {
            return (Tipo
                   + Formatos.FormatarAlfanumerico(Estabelecimento, 4)
                   + Formatos.FormatarData(Data)
                   + Formatos.FormatarInteiro(Produto)
                   + Formatos.FormatarNumerico(Quantidade, 2)
                   + Formatos.FormatarAlfanumerico(UnidadeMedida, 6));
        }

        public static Ecp Criar()
        {
            return new Ecp();
        }

        protected Ecp Build()
        {
            // Copies every stored field, so the returned object keeps these values even if this
            // instance is changed later.
            return new Ecp(Estabelecimento, Data, Produto, Quantidade, UnidadeMedida);
        }

        public Ecp ComEstabelecimento(string estabelecimento)
        {
            Estabelecimento = estabelecimento;
            return Build();
        }

        public Ecp ComData(DateTime data)
        {
            Data = data;
            return Build();
        }

        public Ecp ComProduto(int produto)
        {
            Produto = produto;
            return Build();
        }

        public Ecp ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return Build();
        }

        public Ecp ComUnidadeMedida(string unidademedida)
        {
            UnidadeMedida = unidademedida;
            return Build();
        }
    }
}
