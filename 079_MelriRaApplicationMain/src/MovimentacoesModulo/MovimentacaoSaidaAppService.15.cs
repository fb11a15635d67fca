/*
 * Builds the strategic sales-support view for one outgoing movement. It loads the movement and the
 * products its non-cancelled items reference, along with the active price-change entries. It then
 * turns each non-cancelled item into a row of prices, quantities, taxes, commission and cost
 * figures, defaulting missing values to 0. The rows and the movement DTO are then handed to
 * ConstruirResultadoApoioEstrategico, which produces the returned result.
 */
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive.Linq;
using System.Threading.Tasks;
using MongoDB.Bson;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoSaidaAppService : IMovimentacaoSaidaAppService
    {
        public async Task<ApoioEstrategicoVendaDto> ObterApoioEstrategicoVendas(
            string idMovimentacao,
            TipoPrecoCustoRelatorio tipoPreco,
            decimal percentualCustoFixo,
            FormulaLucroLiquidoDto formulaLucroLiquido,
            FormulaPontoEquilibrioDto formulaPontoEquilibrio,
            IUsuarioIdentity usuarioIdentity)
        {
            // ObjectId.Parse throws if idMovimentacao is not a valid ObjectId string, so the
            // method fails before any lookup is done.
            var movimentacao = _movimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(idMovimentacao));
            var movimentacaoDto = MovimentacaoProjection.ProjectedAsDto(movimentacao);

            // Only references from non-cancelled items are requested, matching the same filter
            // applied when the rows are built below.
            var produtos = _produtoServicoEmpresaRepositoryRead
                .GetIn(x => x.Id, movimentacao.Itens.Where(a => !a.Cancelado)
                .Select((IItem x) => x.ProdutoServicoEmpresaReferencia));
            // The DTO copies carry string ids, so the cost lookups further down compare against
            // ProdutoServicoEmpresaReferencia converted with ToStringEmptyWhenDefault rather than
            // against the raw ObjectId.
            var produtosServicoEmpresaDto = ProdutoServicoEmpresaProjection.ProjectedAsCollectionDto(produtos);

            // These active entries supply each product's markup, which is used only as the
            // fallback for the fixed-cost percentage when the caller passes zero.
            var indices = await _alteracaoPrecoAppService.PesquisarAtivos(string.Empty, 1, 1000);
            var indicesDto = indices.Lista.Select((x) => x as AlteracaoPrecoDto).ToList();

            // OfType keeps only items implementing IItemDocumentoAuxiliar, so other item kinds
            // produce no row. Each tax field reads through a cast chain and becomes 0 when the
            // item lacks that tax interface. PercentualCustoFixo follows the caller's value unless
            // it is zero; for example, passing 5 gives 5 on every row. Passing 0 instead takes the
            // Markup.PercentualCustoFixo of the entry whose id equals the product's
            // CalculoPrecoVendaReferencia, or 0 when none matches. Commission is the base times
            // the percentage over 100; for example, base 200 at 3 gives 6. ValorFcpSt prefers the
            // substitution value, then the previously charged one, then 0.
            var itens = movimentacao.Itens
                .OfType<IItemDocumentoAuxiliar>()
                .Where(y => !y.Cancelado)
                .Select((IItemDocumentoAuxiliar x) => new ItemApoioEstrategicoVendaDto
                {
                    ProdutoDescricao = produtos?.FirstOrDefault(y => y.Id.Equals(x.ProdutoServicoEmpresaReferencia)).ProdutoServico.Descricao.ToStringEmptyWhenNull().ToUpper(),
                    PrecoUnitario = x.PrecoUnitario,
                    Quantidade = x.Quantidade,
                    TotalBruto = x.TotalBruto,
                    TotalLiquido = x.TotalLiquido,
                    PercentualCustoFixo = percentualCustoFixo.Equals(decimal.Zero) ? indicesDto.FirstOrDefault(y => y.Id.Equals(produtos?.FirstOrDefault(t => t.Id.Equals(x.ProdutoServicoEmpresaReferencia)).CalculoPrecoVendaReferencia.ToStringOrEmpty()))?.Markup?.PercentualCustoFixo ?? 0 : percentualCustoFixo,
                    Comissao = (x.To<IItemComissao>()?.ObterComissaoItem()?.BaseCalculo ?? 0) *
                               x.ProjectedAsDto().PercentualComissao / 100,
                    OutrasDespesas = x.TotalOutrasDespesas,
                    Frete = x.Frete,
                    Seguro = x.Seguro,
                    ValorIcms = x.To<IItemDocumentoAuxiliarProduto>()?.Percentual?.To<IPercentualTributado>()?.Valor ?? 0,
                    ValorIcmsSt = x.To<IItemDocumentoAuxiliarProduto>()?.Percentual?.To<IPercentualSubstituicaoTributaria>()?.ValorSt ?? 0,
                    ValorIcmsStRetido = x.To<IItemDocumentoAuxiliarProduto>()?.Percentual?.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()?.ValorIcmsStRetido ?? 0,
                    ValorFcp = x.To<IItemDocumentoAuxiliarProduto>()?.Percentual?.To<IPercentualTributado>()?.ValorFundoCombatePobrezaInterno ?? 0,
                    ValorFcpSt = x.To<IItemDocumentoAuxiliarProduto>()?.Percentual?.To<IPercentualSubstituicaoTributaria>()?.ValorFundoCombatePobrezaStInterno ??
                                 x.To<IItemDocumentoAuxiliarProduto>()?.Percentual?.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()?.ValorFundoCombatePobrezaStInterno ?? 0,
                    ValorIpi = x.To<IItemDocumentoAuxiliarProduto>()?.IPI?.To<IIPITributado>()?.Valor ?? 0,
                    ValorPis = x.To<IItemDocumentoAuxiliar>()?.PIS?.To<IValor>()?.Valor ?? 0,
                    ValorCofins = x.To<IItemDocumentoAuxiliar>()?.COFINS?.To<IValor>()?.Valor ?? 0,
                    ValorIss = x.To<IItemDocumentoAuxiliarServico>()?.ISS?.To<IISSNormal>()?.ValorIss ?? 0,
                    ValorInss = x.To<IItemDocumentoAuxiliarServico>()?.ISS?.ValorInss ?? 0,
                    ValorIrrf = x.To<IItemDocumentoAuxiliarServico>()?.ISS?.ValorIrrf ?? 0,
                    ValorCsll = x.To<IItemDocumentoAuxiliarServico>()?.ISS?.ValorCsll ?? 0,
                    Desconto = x.TotalDesconto,
                    PrecoCustoSelecionado =
                    RetornarPrecoCustoSelecionado
                                              (tipoPreco,
                                              produtosServicoEmpresaDto
                                              ?.FirstOrDefault(y => y.Id.Equals(x.ProdutoServicoEmpresaReferencia.ToStringEmptyWhenDefault()))),
                    PrecoCusto = produtosServicoEmpresaDto?.FirstOrDefault(y => y.Id.Equals(x.ProdutoServicoEmpresaReferencia.ToStringEmptyWhenDefault())).ValorCusto ?? 0,
                    PrecoCustoMedio = produtosServicoEmpresaDto?.FirstOrDefault(y => y.Id.Equals(x.ProdutoServicoEmpresaReferencia.ToStringEmptyWhenDefault())).ProdutoEmpresa.ValorCustoMedio ?? 0,
                    PrecoCustoUltimaCompra = produtosServicoEmpresaDto?.FirstOrDefault(y => y.Id.Equals(x.ProdutoServicoEmpresaReferencia.ToStringEmptyWhenDefault())).ProdutoEmpresa.ValorPrecoUltimaCompra ?? 0,
                    FormulaLucroLiquido = formulaLucroLiquido,
                    FormulaPontoEquilibrio = formulaPontoEquilibrio


                }).ToListEmptyWhenNull();

            // The row list is materialised before this point, so the builder runs on a pool thread
            // over fixed data, and awaiting it frees the caller's thread meanwhile.
            var apoioEstrategicoVendaDto = await Task.Factory.StartNew(() => ConstruirResultadoApoioEstrategico(itens, movimentacaoDto));

            return apoioEstrategicoVendaDto;
        }
    }
}
