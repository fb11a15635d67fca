/*
 * Subtype of the relation item that adds no state or behaviour; its runtime type is what marks an
 * item for removal, and the factory creates it when its removal flag is set.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor
{
    public class ItemRelacaoProdutoServicoEmpresaFornecedorRemover : ItemRelacaoProdutoServicoEmpresaFornecedor
    {
        /// <summary>
        /// Forwards every argument unchanged to the base constructor; when no id is given, the
        /// default ObjectId is used.
        /// </summary>
        public ItemRelacaoProdutoServicoEmpresaFornecedorRemover(string codigoFornecedor, Pessoa fornecedor, ProdutoServicoEmpresa produtoServicoEmpresa, FatorConversao fatorConversao, OperacaoFiscal operacaoFiscal, ISituacaoTributaria situacaoTributaria, string unidadeMedidaFornecedor, ObjectId id = new ObjectId()) : base(codigoFornecedor, fornecedor, produtoServicoEmpresa, fatorConversao, operacaoFiscal, situacaoTributaria, unidadeMedidaFornecedor, id)
        {
        }

        public ItemRelacaoProdutoServicoEmpresaFornecedorRemover()
        {
        }
    }
}
