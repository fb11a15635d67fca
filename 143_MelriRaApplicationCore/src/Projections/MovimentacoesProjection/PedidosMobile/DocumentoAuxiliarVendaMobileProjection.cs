/*
 * Turns a MovimentacaoMobileDto received from the mobile app into a PedidoMobile aggregate, with
 * its items, installments and optional object and animal blocks. The public order Morfar chains
 * the PedidoMobile builder and hands each nested part to the Morfar and MorfarCollection overloads
 * below. The order's seller and technician references are parsed once and passed to every item as
 * defaults. Absent object and animal blocks map to null, and empty item or installment lists map
 * to an empty sequence.
 */
using MongoDB.Bson;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosMobile
{
    public static class DocumentoAuxiliarVendaMobileProjection
    {
        public static PedidoMobile Morfar(this MovimentacaoMobileDto dto)
        {
            // The emission date is parsed once so it can be tested below: a result equal to
            // DateTime.MinValue makes ComDataHora use DateTime.Now instead, while the delivery and
            // validity dates are passed on as parsed.
            var dataEmissao = dto.DataEmissao.TryToDateTime();

            // Order totals are derived from the items: the discount is the sum of each item's
            // DescontoCalculado plus DescontoPedirMenu, and the surcharge is the sum of
            // AcrescimoCalculado alone. For items with discounts 2.00 and 3.50 and
            // DescontoPedirMenu 1.00, the order discount is 6.50. Sum is called on dto.Itens
            // directly, so Itens must not be null here.
            return PedidoMobile
                .Criar()
                .ComConsumidorFinal(dto.ConsumidorFinal)
                .ComIdPedido(dto.Id)
                .ComClienteNome(dto.PessoaNome)
                .ComClienteDocumento(dto.PessoaDocumento)
                .ComClienteReferencia(dto.PessoaReferencia)
                .ComObservacao(dto.Observacao)
                .ComDesconto(dto.Itens.Sum(i => i.DescontoCalculado) + dto.DescontoPedirMenu)
                .ComAcrescimo(dto.Itens.Sum(i => i.AcrescimoCalculado))
                .ComItens(dto.Itens.MorfarCollection(
                    dto.VendedorReferencia.TryParseReferencia(),
                    dto.TecnicoReferencia.TryParseReferencia()))
                .ComEspeciePagamentoCodigo(dto.EspeciePagamentoCodigo)
                .ComDataHora(dataEmissao ==DateTime.MinValue ? DateTime.Now: dataEmissao)
                .ComDataPrevisaoEntrega(dto.DataPrevisaoEntrega.TryToDateTime())
                .ComDataValidade(dto.DataValidade.TryToDateTime())
                .ComTabelaPrecoReferencia(dto.TabelaPrecoReferencia)
                .ComFormaPagamentoReferencia(dto.FormaPagamentoReferencia)
                .ComContaReferencia(dto.ContaReferencia)
                .ComVendedorReferencia(dto.VendedorReferencia)
                .ComTecnicoReferencia(dto.TecnicoReferencia)
                .ComFrete(dto.Frete)
                .ComModalidadeFreteCodigo(dto.ModalidadeFreteCodigo)
                .ComTransportadoraReferencia(dto.TransportadoraReferencia)
                .ComObjetoMovimentacao(dto.Objeto.Morfar())
                .ComAnimalMovimentacao(dto.Animal.Morfar())
                .ComOrigemPedirMenu(dto.OrigemPedirMenu)
                .ComIdServidor(dto.IdServidor)
                .ComParcelas(dto.Parcelas?.MorfarCollection())
                .ComCodigoIndicadorDanfe(dto.CodigoIndicadorDanfe);
        }

        /// <summary>
        /// Receives the order's parsed seller and technician ObjectIds so each item can fall back
        /// on them.
        /// </summary>
        private static IEnumerable<IPedidoItemMobile> MorfarCollection(this IEnumerable<MovimentacaoItemMobileDto> itens, ObjectId vendedorReferencia, ObjectId tecnicoReferencia)
        {
            // A null item list becomes an empty list, so a missing list and an empty one both end
            // in Enumerable.Empty.
            var dtos = itens.ToListEmptyWhenNull();

            if (!dtos.Any())
                return Enumerable.Empty<IPedidoItemMobile>();


            // ToList materializes the mapping, so each item is converted once rather than on every
            // enumeration.
            var vos = dtos.Select(x => x.Morfar(vendedorReferencia, tecnicoReferencia)).ToList();

            return vos;
        }

        private static IPedidoItemMobile Morfar(this MovimentacaoItemMobileDto item, ObjectId vendedorReferencia, ObjectId tecnicoReferencia)
        {
            // An item without Estoque gets a null stock through the null-conditional call.
            var estoqueMobile = item.Estoque?.Morfar();

            // The item's own seller or technician reference takes precedence; only when it is null
            // is the order-level value used, so an item with no VendedorReferencia on an order
            // whose seller parses to X gets X.
            var vendedor = item.VendedorReferencia.IsNull() ? vendedorReferencia : item.VendedorReferencia.TryParseReferencia();
            var tecnico = item.TecnicoReferencia.IsNull() ? tecnicoReferencia : item.TecnicoReferencia.TryParseReferencia();

            var itemMobil = PedidoItemComercioMobile.Criar()
                .ComEstoque(estoqueMobile)
                .ComQuantidade(item.Quantidade)
                .ComPrecoUnitario(item.PrecoVenda)
                .ComDescontoDigitado(item.DescontoDigitado)
                .ComDescontoCalculado(item.DescontoCalculado)
                .ComOutrasDespesasDigitado(item.AcrescimoDigitado)
                .ComOutrasDespesasCalculado(item.AcrescimoCalculado)
                .ComTotal(item.Total)
                .ComVendedorReferencia(vendedor)
                .ComTecnicoReferencia(tecnico)
                .ComPercentualComissao(item.PercentualComissao)
                .ComProdutoServicoEmpresaReferencia(item.ProdutoServicoEmpresaReferencia.TryParseReferencia())
                .ComTabelaPrecoReferencia(item.TabelaPrecoReferencia.TryParseReferencia())
                .ComDepartamentoReferencia(item.DepartamentoReferencia.TryParseReferencia())
                .ComObservacao(item.Observacao.ToStringEmptyWhenNull())
                .ComCancelado(item.Cancelado);

            return itemMobil;
        }


        /// <summary>
        /// A missing object block maps to null, which the order builder receives as is; otherwise
        /// each field is copied unchanged.
        /// </summary>
        public static ObjetoMovimentacaoMobile Morfar(this ObjetoMovimentacaoMobileDto dto)
        {
            if (dto != null)
                return ObjetoMovimentacaoMobile
                    .Criar()
                    .ComComGarantia(dto.ComGarantia)
                    .ComDefeito(dto.Defeito)
                    .ComDiagnostico(dto.Diagnostico)
                    .ComObjetoDescricao(dto.ObjetoDescricao)
                    .ComObjetoReferencia(dto.ObjetoReferencia)
                    .ComdataGarantia(dto.DataGarantia);

            return null;
        }


        /// <summary>
        /// Same null handling as the object block: a null DTO gives a null animal block.
        /// </summary>
        public static AnimalMovimentacaoMobile Morfar(this AnimalMovimentacaoMobileDto dto)
        {
            if (dto != null)
                return AnimalMovimentacaoMobile
                .Criar()
                .ComAnimalNome(dto.AnimalNome)
                .ComAnimalReferencia(dto.AnimalReferencia)
                .ComAtendimento(dto.Atendimento);
            return null;
        }

        /// <summary>
        /// Reached only when Parcelas is not null, because of the null-conditional call in the
        /// order mapping; a null list stays null there, while a present but empty list yields
        /// Enumerable.Empty.
        /// </summary>
        private static IEnumerable<ParcelaMobile> MorfarCollection(this IEnumerable<ParcelaMobileDto> parcelas)
        {
            var dtos = parcelas.ToListEmptyWhenNull();

            if (!dtos.Any())
                return Enumerable.Empty<ParcelaMobile>();


            var vos = dtos.Select(x => x.Morfar()).ToList();

            return vos;
        }

        /// <summary>
        /// Only Vencimento is converted, through TryToDateTime; value, account reference and
        /// payment species code are copied as they are.
        /// </summary>
        private static ParcelaMobile Morfar(this ParcelaMobileDto parcela)
        {
            return FluentFactory<ParcelaMobileFactory>
                .Init()
                .SetarValor(parcela.Valor)
                .SetarVencimento(parcela.Vencimento.TryToDateTime())
                .SetarContaReferencia(parcela.ContaReferencia)
                .SetarEspeciePagamentoCodigo(parcela.EspeciePagamentoCodigo)
                .Criar();
        }
    }

}
