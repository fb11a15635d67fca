/*
 * Builds the OMI record line, which pairs an origin product code with a destination product code
 * for one establishment and date, along with a unit of measure and a quantity. Criar returns an
 * empty record. Each ComXxx assigns its value on the current instance and returns a copy from
 * Build, so a chain keeps all earlier values.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes
{
    using System;
    using Interfaces;

    public class Omi : IRegistro
    {
        #region Builder

        private Omi() { }
        private Omi(
            string estabelecimento,
            DateTime data,
            int produtoorigem,
            int produtodestino,
            string unidademedida,
            decimal quantidade)
        {
            Estabelecimento = estabelecimento;
            Data = data;
            ProdutoOrigem = produtoorigem;
            ProdutoDestino = produtodestino;
            UnidadeMedida = unidademedida;
            Quantidade = quantidade;
        }

        #endregion

        #region Propriedades

        public string Tipo { get { return "OMI"; } }
        public string Estabelecimento { get; protected set; }
        public DateTime Data { get; protected set; }
        /// <summary>
        /// Both product codes are plain integers written through FormatarInteiro. Nothing checks
        /// that they differ or are non-zero, and a code that was never set stays 0.
        /// </summary>
        public int ProdutoOrigem { get; protected set; }
        public int ProdutoDestino { get; protected set; }
        public string UnidadeMedida { get; protected set; }
        public decimal Quantidade { get; protected set; }

        #endregion

        /// <summary>
        /// Unit of measure comes before quantity here, which is the reverse of the ECP line, so the
        /// two layouts cannot share one field order.
        /// </summary>
        public string ObterLinha()
        {
            return (Tipo
                   + Formatos.FormatarAlfanumerico(Estabelecimento, 4)
                   + Formatos.FormatarData(Data)
                   + Formatos.FormatarInteiro(ProdutoOrigem)
                   + Formatos.FormatarInteiro(ProdutoDestino)
                   + Formatos.FormatarAlfanumerico(UnidadeMedida, 6)
                   + Formatos.FormatarNumerico(Quantidade, 2));
        }

        public static Omi Criar()
        {
            return new Omi();
        }

        /// <summary>
        /// Passes the fields in the constructor's parameter order. ProdutoOrigem and ProdutoDestino
        /// have the same type, so swapping them here would still compile and would silently
        /// exchange them in the line.
        /// </summary>
        protected Omi Build()
        {
            return new Omi(Estabelecimento, Data, ProdutoOrigem, ProdutoDestino, UnidadeMedida, Quantidade);
        }

        public Omi ComEstabelecimento(string estabelecimento)
        {
            Estabelecimento = estabelecimento;
            return Build();
        }

        public Omi ComData(DateTime data)
        {
            Data = data;
            return Build();
        }

        public Omi ComProdutoOrigem(int produtoorigem)
        {
            ProdutoOrigem = produtoorigem;
            return Build();
        }

        public Omi ComProdutoDestino(int produtodestino)
        {
            ProdutoDestino = produtodestino;
            return Build();
        }

        public Omi ComUnidadeMedida(string unidademedida)
        {
            UnidadeMedida = unidademedida;
            return Build();
        }

        public Omi ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return Build();
        }
    }
}
