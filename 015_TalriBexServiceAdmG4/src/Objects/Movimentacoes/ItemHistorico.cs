/*
 * Copies a product or service's identifying fields into a history item and reduces its detailed
 * classification to a simple product-or-service type.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes
{
    public class ItemHistorico
    {
        public ItemHistorico(ProdutoEServico produtoEServico)
        {
            // Component, own-consumption, grid, lot and serial classifications all collapse to
            // Produto. Any other classification is converted into TipoProdutoOuServico with
            // AnotherToEnum.
            TipoProdutoOuServico = produtoEServico.Classificacao == ClassificacaoProdutoServico.Componente
                                   || produtoEServico.Classificacao == ClassificacaoProdutoServico.ConsumoProprio || produtoEServico.Classificacao == ClassificacaoProdutoServico.Grade
                                   || produtoEServico.Classificacao == ClassificacaoProdutoServico.Lote || produtoEServico.Classificacao == ClassificacaoProdutoServico.Serial ?
                                    TipoProdutoOuServico.Produto :
                                    produtoEServico.Classificacao.AnotherToEnum<TipoProdutoOuServico>();
            // Code, barcode and name are copied as-is, so CodigoBarra and Descricao can be null if
            // the source values are.
            CodigoProdutoServico = produtoEServico.Codigo;
            CodigoBarra = produtoEServico.CodigoBarra;
            Descricao = produtoEServico.Nome;
            // A null NCM becomes an empty string, so CodigoNcm is never null.
            CodigoNcm = produtoEServico.Ncm ?? string.Empty;
        }

        public TipoProdutoOuServico TipoProdutoOuServico { get; }
        public int CodigoProdutoServico { get; }
        public string CodigoBarra { get; }
        public string Descricao { get; }
        public string CodigoNcm { get; }
    }
}
