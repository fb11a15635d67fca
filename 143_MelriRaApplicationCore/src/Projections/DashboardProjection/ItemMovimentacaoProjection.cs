using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.DashboardProjection
{
    public static class ItemMovimentacaoProjection
    {
        public static ItemMovimentacaoDigiWeb Morfar(this IItem item, Movimentacao movimentacao,
            IEnumerable<Emitente> empresas)
        {
            // This must find a match, because empresa.DigiWebExternalCode is read without a null
            // check when the builder is completed.
            var empresa = empresas.FirstOrDefault(x => x.Id.Equals(movimentacao.EmpresaReferencia));

            // Text fields go through CopiarTexto with per-field arguments: 255 for the
            // description, 50 for the internal code, 14 for the barcode and 3 for the unit.
            var result = ItemMovimentacaoDigiWeb.Criar()
                .Comnumero(item.Numero).Comproduto_servico_external_code(item.ProdutoServicoEmpresaReferencia.ToStringEmptyWhenDefault())
                .Comdescricao(item.ProdutoServico.Descricao.CopiarTexto(255))
                .Comcodigo_interno(item.ProdutoServico.CodigoInterno.CopiarTexto(50));
            
            // Only a ProdutoHistorico carries CodigoBarras. When To yields null, the
            // null-conditional chain passes null as the barcode.
            var produtoHistorico = item.ProdutoServico.To<ProdutoHistorico>();

            // Quantity and unit price use TruncarValor(4), while money totals use TruncarValor(2).
            // Cancelled items are sent with Ativo false. ExternalCode is the movement's Id, so
            // every item of one movement shares it.
            result = result.Comcodigo_barras(produtoHistorico?.CodigoBarras.CopiarTexto(14))
                .Comunidade_medida(item.ProdutoServico.UnidadeMedida.Sigla.CopiarTexto(3))
                .Comquantidade(item.Quantidade.TruncarValor(4))
                .Compreco_unitario(item.PrecoUnitario.TruncarValor(4)).Comtotal_bruto(item.TotalBruto.TruncarValor(2))
                .Comdesconto(item.TotalDesconto.TruncarValor(2))
                .Comoutras_despesas(item.TotalOutrasDespesas.TruncarValor(2)).Comtotal(item.TotalLiquido.TruncarValor(2))
                .Comobservacao(item.ObservacaoDigitada.CopiarTexto(0, 500, true)).ComAtivo(!item.Cancelado)
                .ComExternalCode(movimentacao.Id.ToStringEmptyWhenDefault())
                .ComEmpresaId(empresa.DigiWebExternalCode).Comvendedor_id(item.VendedorReferencia.ToStringEmptyWhenDefault());

            // Tax values come from To casts on PIS and COFINS. When a cast yields null, the field
            // becomes 0, so an item with a non-ST PIS gets pis_st 0. The stock and financial flags
            // fall back to true when OperacaoFiscal is null.
            item.ToDo<IItemDocumentoAuxiliar>(itemDocumentoAuxiliar => {
                result = result.Comcfop(itemDocumentoAuxiliar.OperacaoFiscal.Cfop.Codigo)
                    .Comseguro(itemDocumentoAuxiliar.Seguro.TruncarValor(2))
                    .Comfrete(itemDocumentoAuxiliar.Frete.TruncarValor(2)).Compis(itemDocumentoAuxiliar.PIS.To<IValor>()?.Valor.TruncarValor(2) ?? 0)
                    .Comcofins(itemDocumentoAuxiliar.COFINS.To<IValor>()?.Valor.TruncarValor(2) ?? 0)
                    .Compis_st(itemDocumentoAuxiliar.PIS.To<IPISCOFINSSubstituicaoTributaria>()?.Valor.TruncarValor(2) ?? 0)
                    .Comcofins_st(itemDocumentoAuxiliar.COFINS.To<IPISCOFINSSubstituicaoTributaria>()?.Valor.TruncarValor(2) ?? 0)
                    .Commovimenta_estoque(itemDocumentoAuxiliar.OperacaoFiscal?.MovimentaEstoque ?? true)
                    .Commovimenta_financeiro(itemDocumentoAuxiliar.OperacaoFiscal?.MovimentaFinanceiro ?? true);
            });

            // The explicit cast to IItemProduto throws if the product item does not implement that
            // interface.
            item.ToDo<IItemDocumentoAuxiliarProduto>(produto => {
                result = result.Comicms(produto.Percentual.To<IValor>()?.Valor.TruncarValor(2) ?? 0)
                    .Comicms_st(produto.Percentual.To<IPercentualSubstituicaoTributaria>()?.ValorSt.TruncarValor(2) ?? 0)
                    .Comipi(produto.IPI.To<IValor>()?.Valor.TruncarValor(2) ?? 0).Comobservacao_estoque(
                        produto.ObterInformacaoAdicionaisProduto(((IItemProduto)produto).EstoqueMovimentacao).CopiarTexto(1000));
            });

            item.ToDo<IItemDocumentoAuxiliarServico>(servico => {
                result = result.Comiss(servico.ISS.To<IValor>()?.Valor.TruncarValor(2) ?? 0);
            });

            item.ToDo<IItemSaidaServico>(servico => {
                result = result.Comtecnico_id(servico.Tecnico?.PessoaReferencia.ToStringEmptyWhenDefault());
            });

            // If an item fits both IItemSaidaProduto and IItemDocumentoAuxiliarOrdemServico, the
            // ordem-servico block runs later and its tabela_preco_id overwrites this one.
            item.ToDo<IItemSaidaProduto>(produto => {
                result = result.Comtabela_preco_id(produto.TabelaPreco?.Id.ToStringEmptyWhenDefault());
            });

            item.ToDo<IItemDocumentoAuxiliarOrdemServico>(servico => {
                result = result.Comtabela_preco_id(servico.TabelaPreco?.Id.ToStringEmptyWhenDefault());
            });
            return result;
        }
    }
}
