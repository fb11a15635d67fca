/*
 * Converts a mobile order DTO into the PedidoMobile domain aggregate through its fluent Com
 * builders. Order-level discount and surcharge are summed from the items, then items, payments,
 * referenced movements, vehicle data and installments are mapped. Items with an IdAbastecimento
 * become PedidoItemPostoMobile. Items with an IdItemMesaConta become PedidoItemRestauranteMobile
 * bound to an existing ItemMesaConta, and the rest become PedidoItemComercioMobile.
 */
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Application.Core.Projections.CadastrosProjection.Mobile;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosMobile
{
    public static class PedidoMobileProjection
    {
        public static Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile.PedidoMobile Morfar(this MovimentacaoMobileDto dto, IEnumerable<ItemMesaConta> itensMesaConta, IEnumerable<Conta> contas, Configuracao configuracao)
        {
            // Desconto, Acrescimo and AcrescimoDigitado are sums over the items; for example,
            // items with DescontoCalculado 1.50 and 0.50 give a Desconto of 2.00. DateTime.Now
            // stamps local server time. The order's seller reference is parsed once here and
            // handed to every item as the fallback.
            Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile.PedidoMobile pedidoMobile = Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile.PedidoMobile.Criar().ComDataHora(DateTime.Now).ComIdPedido(dto.Id).ComClienteNome(dto.PessoaNome).ComClienteDocumento(dto.PessoaDocumento).ComClienteReferencia(dto.PessoaReferencia).ComObservacao(dto.Observacao).ComDesconto(dto.Itens.Sum(i => i.DescontoCalculado)).ComAcrescimo(dto.Itens.Sum(i => i.AcrescimoCalculado)).ComAcrescimoDigitado(dto.Itens.Sum(i => i.AcrescimoDigitado)).ComFrete(dto.Frete).ComItens(MorfarCollection(dto.Itens, HelperObjectId.TryParseReferencia(dto.VendedorReferencia), itensMesaConta)).ComPagamentos(PedidoPagamentoProjection.MorfarCollection(dto.Pagamentos, contas, configuracao));

            // Null referenced-movement and installment lists are passed on as null rather than as
            // empty sequences.
            Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile.PedidoMobile pedido = pedidoMobile.ComMovimentacoesReferenciadas(dto.MovimentacoesReferenciadas == null ? null : MorfarCollection(dto.MovimentacoesReferenciadas)).ComDadosVeiculo(dto.DadosVeiculo.Morfar()).ComComissaoSubsidiada(dto.ComissaoSubsidiada).ComOrigemPedirMenu(dto.OrigemPedirMenu).ComParcelas(dto.Parcelas == null ? null : ParcelaMobileProjection.MorfarCollection(dto.Parcelas)).ComCodigoIndicadorDanfe(dto.CodigoIndicadorDanfe);

            return pedido;
        }

        private static IEnumerable<IPedidoItemMobile> MorfarCollection(this IEnumerable<MovimentacaoItemMobileDto> itens, ObjectId vendedorReferencia, IEnumerable<ItemMesaConta> itensMesaConta)
        {
            List<MovimentacaoItemMobileDto> itemMobileDto = itens.ToListEmptyWhenNull();

            if (!itemMobileDto.Any())
                return Enumerable.Empty<IPedidoItemMobile>();

            List<IPedidoItemMobile> pedidoItemMobile = new List<IPedidoItemMobile>();
            foreach (MovimentacaoItemMobileDto item in itemMobileDto)
            {
                // The choice depends only on IdAbastecimento; the abastecimento path never
                // receives itensMesaConta.
                pedidoItemMobile.Add(item.IdAbastecimento.IsNullOrEmpty() ? item.Morfar(vendedorReferencia, itensMesaConta) : item.MorfarItemAbastecimento(vendedorReferencia));
            }

            return pedidoItemMobile.ToListEmptyWhenNull();
        }

        private static IPedidoItemMobile Morfar(this MovimentacaoItemMobileDto item, ObjectId vendedorReferencia, IEnumerable<ItemMesaConta> itensMesaConta)
        {
            Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Estoque estoqueDb = item.Estoque.Morfar();

            if (!string.IsNullOrEmpty(item.IdItemMesaConta))
            {
                // IdItemMesaConta must name an entry in itensMesaConta, because the found item is
                // used below without a null check.
                ItemMesaConta itemMesaConta = itensMesaConta.FirstOrDefault(x => x.Id.Equals(HelperObjectId.TryParseReferencia(item.IdItemMesaConta)));

                // The return value is discarded, so this acts on the instance found in
                // itensMesaConta, giving it the DTO's PrecoVenda.
                itemMesaConta.ComValorUnitario(item.PrecoVenda);

                // On this path no quantity, total or seller reference is passed from the DTO. Each
                // adicional of the found item becomes an additional tied to that same item.
                return PedidoItemRestauranteMobile.Criar().ComEstoque(estoqueDb).ComItem(itemMesaConta).ComTabelaPrecoReferencia(HelperObjectId.TryParseReferencia(item.TabelaPrecoReferencia)).ComItensMesaConta(itensMesaConta).ComDescontoDigitado(item.DescontoDigitado).ComDescontoCalculado(item.DescontoCalculado).ComAdicionais(itemMesaConta.Adicionais.Select(adicional => PedidoItemRestauranteAdicionalMobile.Criar().ComItem(itemMesaConta).ComAdicional(adicional)).ToListEmptyWhenNull());
            }

            // The seller is the item's own VendedorReferencia when it is non-empty, otherwise the
            // order's. For example, an item with an empty VendedorReferencia on an order whose
            // seller parsed to X gets X.
            return PedidoItemComercioMobile.Criar().ComEstoque(estoqueDb).ComQuantidade(item.Quantidade).ComPrecoUnitario(item.PrecoVenda).ComDescontoDigitado(item.DescontoDigitado).ComDescontoCalculado(item.DescontoCalculado).ComOutrasDespesasDigitado(item.AcrescimoDigitado).ComOutrasDespesasCalculado(item.AcrescimoCalculado).ComTotal(item.Total).ComVendedorReferencia((item.VendedorReferencia == null) || item.VendedorReferencia.IsNullOrEmpty() ? vendedorReferencia : HelperObjectId.TryParseReferencia(item.VendedorReferencia)).ComPercentualComissao(item.PercentualComissao).ComProdutoServicoEmpresaReferencia(HelperObjectId.TryParseReferencia(item.ProdutoServicoEmpresaReferencia)).ComTabelaPrecoReferencia(HelperObjectId.TryParseReferencia(item.TabelaPrecoReferencia)).ComDepartamentoReferencia(HelperObjectId.TryParseReferencia(item.DepartamentoReferencia)).ComObservacao(item.Observacao.ToStringEmptyWhenNull()).ComCancelado(item.Cancelado);
        }

        private static IPedidoItemMobile MorfarItemAbastecimento(this MovimentacaoItemMobileDto item, ObjectId vendedorReferencia)
        {
            // IdAbastecimento is stored as the reference without parsing, and quantity, price and
            // discounts are not mapped.
            return PedidoItemPostoMobile.Criar().ComAbastecimentoReferencia(item.IdAbastecimento).ComTabelaPrecoReferencia(HelperObjectId.TryParseReferencia(item.TabelaPrecoReferencia)).ComTotal(item.Total).ComVendedorReferencia((item.VendedorReferencia == null) || item.VendedorReferencia.IsNullOrEmpty() ? vendedorReferencia : HelperObjectId.TryParseReferencia(item.VendedorReferencia));
        }

        private static IEnumerable<MovimentacaoReferenciada> MorfarCollection(this IEnumerable<MovimentacaoReferenciadaMobileDto> movimentacoesReferenciadas)
        {
            List<MovimentacaoReferenciadaMobileDto> movimentacaoReferenciadaDto = movimentacoesReferenciadas.ToListEmptyWhenNull();

            if (!movimentacaoReferenciadaDto.Any())
                return Enumerable.Empty<MovimentacaoReferenciada>();

            IEnumerable<MovimentacaoReferenciada> movimentacoesReferenciadasDb = movimentacaoReferenciadaDto.Select(x => x.Morfar()).ToList();

            return movimentacoesReferenciadasDb;
        }

        private static MovimentacaoReferenciada Morfar(this MovimentacaoReferenciadaMobileDto movimentacaoReferenciada)
        {
            // Tipo arrives as a description string and is converted to TipoMovimentacao by
            // matching that description before the factory creates the object.
            return FluentFactory<MovimentacaoReferenciadaFactory>.Init().SetarMovimentacaoReferencia(movimentacaoReferenciada.MovimentacaoReferencia).SetarTipo(movimentacaoReferenciada.Tipo.RetornarValorPelaDescricao<Infrastructure.Crosscutting.Enum.TipoMovimentacao>()).SetarNumero(movimentacaoReferenciada.Numero).Criar();
        }
    }
}
