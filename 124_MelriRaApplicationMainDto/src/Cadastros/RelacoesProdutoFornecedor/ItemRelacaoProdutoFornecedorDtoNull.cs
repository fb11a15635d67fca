/*
 * Null-object variant of ItemRelacaoProdutoFornecedorDto whose getters return empty strings or
 * fresh placeholder objects instead of the stored fields.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.RelacoesProdutoFornecedor
{
    using MelriRa.Application.Main.Dto.Cadastros.FatoresConversao;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
    using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;

    public class ItemRelacaoProdutoFornecedorDtoNull : ItemRelacaoProdutoFornecedorDto
    {
        /// <summary>
        /// Only the getter is overridden, so the inherited setter still rejects null and writes the
        /// base field, yet this getter never returns what was written.
        /// </summary>
        public override string CodigoFornecedor
        {
            get { return string.Empty; }
        }

        public override ProdutoServicoEmpresaDto ProdutoServicoEmpresa
        {
            // Each read builds a new ProdutoServicoEmpresaDtoNull, so two reads never give the
            // same reference.
            get {return new ProdutoServicoEmpresaDtoNull(); }
        }

        public override FatorConversaoDto FatorConversao
        {
            get {return new FatorConversaoDtoNull(); }
        }

        public override OperacaoFiscalDto OperacaoFiscal
        {
            get {return new OperacaoFiscalDtoNull(); }
        }

        public override SituacaoTributariaDto SituacaoTributaria
        {
            get {return new SituacaoTributariaDto(); }
        }

        public override string UnidadeMedidaFornecedor
        {
            get { return string.Empty; }
        }
    }
}
