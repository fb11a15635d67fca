/*
 * Builds the strategic sales-support result for a single item of an outgoing movement. It loads
 * the item's company product and the active price changes, then converts the item DTO into its
 * domain form to read commission and tax values. Costs, taxes, expenses and the two
 * caller-supplied formulas go into one row, and that row is passed with the movement to
 * ConstruirResultadoApoioEstrategico. RetornarPrecoCustoSelecionado decides which of the product's
 * costs becomes the row's selected cost.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoSaidaAppService : IMovimentacaoSaidaAppService, IMovimentacaoAppService, IReferenciaEmpresaAppService<MovimentacaoBaseDto>, IReferenciaAtualizarEmpresaAppService<MovimentacaoBaseDto>
    {
        public async Task<ApoioEstrategicoVendaDto> ObterApoioEstrategicoVendasPorItem(
            MovimentacaoDto movimentacaoDto, ItemDto itemDto, TipoPrecoCustoRelatorio tipoPreco, decimal percentualCustoFixo,
            FormulaLucroLiquidoDto formulaLucroLiquido, FormulaPontoEquilibrioDto formulaPontoEquilibrio, 
            IUsuarioIdentity usuarioIdentity)
        {
            // The item's product reference string is parsed into an id and matched against the
            // product's Id in the read repository.
            var produto = _produtoServicoEmpresaRepositoryRead.GetOneBy(x => x.Id, HelperObjectId.TryParseReferencia(itemDto.ProdutoServicoEmpresaReferencia));
            var produtoDto = produto.ProjectedAsDto();

            // Fetches the first page of active price changes with an empty filter and a page size
            // of 1000; the list is only consulted when the caller passes a fixed-cost percentage
            // of zero.
            var objAlteracaoPreco = await _alteracaoPrecoAppService.PesquisarAtivos(string.Empty, 1, 1000);
            // The `as` cast turns any list entry that is not an AlteracaoPrecoDto into null rather
            // than throwing.
            var alteracoesPreco = objAlteracaoPreco.Lista.Select(x => x as AlteracaoPrecoDto).ToList();

            // The domain form of the item is queried below through To<> for the interfaces it
            // implements; when an interface or tax group is absent, the null-conditional chain
            // ends in zero for that value.
            var item = itemDto.Morfar();

            List<ItemApoioEstrategicoVendaDto> itens = new List<ItemApoioEstrategicoVendaDto>();
            // A caller percentage of zero falls back to the markup of the price change whose Id
            // equals the product's CalculoPrecoVendaReferencia, or zero if none matches.
            // Commission is base times percentage over 100, so a base of 200 at 5 gives 10. FCP ST
            // comes from the substitution group when present, otherwise from the previously
            // charged substitution group, otherwise zero. ICMS, ICMS ST, IPI, PIS and COFINS are
            // read from product-side groups, while ISS, INSS, IRRF and CSLL are read from the
            // service-side ISS group.
            itens.Add(new ItemApoioEstrategicoVendaDto {
                ProdutoDescricao = produto.ProdutoServico?.Descricao.ToStringEmptyWhenNull().ToUpper(),
                PrecoUnitario = itemDto.PrecoUnitario,
                Quantidade = itemDto.Quantidade,
                TotalBruto = itemDto.TotalBruto,
                TotalLiquido = itemDto.TotalLiquido,
                PercentualCustoFixo = percentualCustoFixo.Equals(decimal.Zero) ? alteracoesPreco.FirstOrDefault(y => y.Id.Equals(HelperObject.ToStringOrEmpty(produto.CalculoPrecoVendaReferencia)))?.Markup?.PercentualCustoFixo ?? decimal.Zero : percentualCustoFixo,
                Comissao = (item.To<IItemComissao>()?.ObterComissaoItem()?.BaseCalculo ?? decimal.Zero) * (itemDto.PercentualComissao)/ 100,
                OutrasDespesas = itemDto.TotalOutrasDespesas,
                Frete = itemDto.Frete,
                Seguro = itemDto.Seguro,
                ValorIcms = item.To<IItemDocumentoAuxiliarProduto>()?.Percentual?.To<IPercentualTributado>()?.Valor ?? decimal.Zero,
                ValorIcmsSt = item.To<IItemDocumentoAuxiliarProduto>()?.Percentual?.To<IPercentualSubstituicaoTributaria>()?.ValorSt ?? decimal.Zero,
                ValorIcmsStRetido = item.To<IItemDocumentoAuxiliarProduto>()?.Percentual?.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()?.ValorIcmsStRetido ?? decimal.Zero,
                ValorFcp = item.To<IItemDocumentoAuxiliarProduto>()?.Percentual?.To<IPercentualTributado>()?.ValorFundoCombatePobrezaInterno ?? decimal.Zero,
                ValorFcpSt = item.To<IItemDocumentoAuxiliarProduto>()?.Percentual?.To<IPercentualSubstituicaoTributaria>()?.ValorFundoCombatePobrezaStInterno ?? item.To<IItemDocumentoAuxiliarProduto>()?.Percentual?.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()?.ValorFundoCombatePobrezaStInterno ?? decimal.Zero,
                ValorIpi = item.To<IItemDocumentoAuxiliarProduto>()?.IPI?.To<IIPITributado>()?.Valor ?? decimal.Zero,
                ValorPis = item.To<IItemDocumentoAuxiliar>()?.PIS?.To<IValor>()?.Valor ?? decimal.Zero,
                ValorCofins = item.To<IItemDocumentoAuxiliar>()?.COFINS?.To<IValor>()?.Valor ?? decimal.Zero,
                ValorIss = item.To<IItemDocumentoAuxiliarServico>()?.ISS?.To<IISSNormal>()?.ValorIss ?? decimal.Zero,
                ValorInss = item.To<IItemDocumentoAuxiliarServico>()?.ISS?.ValorInss ?? decimal.Zero,
                ValorIrrf = item.To<IItemDocumentoAuxiliarServico>()?.ISS?.ValorIrrf ?? decimal.Zero,
                ValorCsll = item.To<IItemDocumentoAuxiliarServico>()?.ISS?.ValorCsll ?? decimal.Zero,
                Desconto = itemDto.TotalDesconto,
                PrecoCustoSelecionado = RetornarPrecoCustoSelecionado(tipoPreco, produtoDto),
                PrecoCusto = produto.ValorCusto,
                PrecoCustoMedio = produtoDto.ProdutoEmpresa?.ValorCustoMedio ?? decimal.Zero,
                PrecoCustoUltimaCompra = produtoDto.ProdutoEmpresa?.ValorPrecoUltimaCompra ?? decimal.Zero,
                FormulaLucroLiquido = formulaLucroLiquido,
                FormulaPontoEquilibrio = formulaPontoEquilibrio
            });

            // Task.Factory.StartNew runs the result construction as a separate task that is then
            // awaited, so the method returns whatever ConstruirResultadoApoioEstrategico produces
            // for this one-row list.
            var apoio = await Task.Factory.StartNew(() => ConstruirResultadoApoioEstrategico(itens, movimentacaoDto));

            return apoio;
        }

        /// <summary>
        /// CustoMedio returns the company average cost and CustoReposicao returns the product's
        /// ValorCusto. Any other report type falls through to the last purchase price, and a
        /// missing company record or value yields zero.
        /// </summary>
        public decimal RetornarPrecoCustoSelecionado(TipoPrecoCustoRelatorio tipoPreco, ProdutoServicoEmpresaDto produto)
        {
            switch (tipoPreco)
            {
                case TipoPrecoCustoRelatorio.CustoMedio: return produto.ProdutoEmpresa?.ValorCustoMedio ?? decimal.Zero;
                case TipoPrecoCustoRelatorio.CustoReposicao: return produto?.ValorCusto ?? decimal.Zero;
                default: return produto.ProdutoEmpresa?.ValorPrecoUltimaCompra ?? decimal.Zero;
            }
        }
    }
}
