/*
 * Maps installment entities to the mobile app's DTOs in two shapes, a full installment view and a
 * payment-item view. It also maps installment DTOs coming back from the app into ParcelaMobile
 * objects through a fluent factory. Each collection method turns a null or empty input into an
 * empty sequence and otherwise applies the matching single-item method. Dates leave as text in the
 * dd/MM/yyyy HH:mm pattern, and the inbound path parses Vencimento back from text.
 */
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;
using System.Collections.Generic;
using System.Linq;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperDate;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperIEnumerable;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperObject;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperString;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Mobile
{
    /// <summary>
    /// Extension methods com os mapeamentos das propriedades das entidades para dto ao enviar dados que são utilizados pela aplicaçao mobile de Vendas Externas
    /// </summary>
    public static class ParcelaMobileProjection
    {
        /// <summary>
        /// Extensão que acessa os itens de uma entidade e setar no Dto
        /// </summary>
        /// <param name="parcela"></param>
        /// <returns>Dto ParcelaMobileDto</returns>
        public static ParcelaMobileDto ProjectedAsMobileDto(this Parcela parcela)
        {
            // There is no null guard here, so parcela and its EspeciePagamento must be non-null
            // before this is called.
            return new ParcelaMobileDto
            {
                Ordem = parcela.Ordem,
                SituacaoCodigo = parcela.ObterSituacao().Codigo,
                EspeciePagamentoCodigo = parcela.EspeciePagamento.Codigo,
                Documento = parcela.Documento.ToStringEmptyWhenNull(),
                Emissao = parcela.DataInclusao.ToString("dd/MM/yyyy HH:mm"),
                Vencimento = parcela.Vencimento.ToString("dd/MM/yyyy HH:mm"),
                DataQuitacao = parcela.DataQuitacao.ToString("dd/MM/yyyy HH:mm"),
                Valor = parcela.Valor,
                ValorCorrigido = parcela.ValorTotal,
                ValorQuitacao = parcela.ValorQuitacao,
                Conta = parcela.Conta.ProjectedAsDto(),
                ContaReferencia = parcela.ContaReferencia.ToStringEmptyWhenDefault()
            };
        }

        /// <summary>
        /// Extensão que acessa a coleção de itens de uma entidade e setar seus Dto
        /// </summary>
        /// <param name="parcelas"></param>
        /// <returns>Coleção de dtos ParcelaMobileDto</returns>
        public static IEnumerable<ParcelaMobileDto> ProjectedAsMobileCollectionDto(this IEnumerable<Parcela> parcelas)
        {
            var parcelasLista = parcelas.ToListEmptyWhenNull();
            if (!parcelasLista.Any())
                return Enumerable.Empty<ParcelaMobileDto>();

            // Select is returned without ToList, so each installment is projected again every time
            // the caller enumerates the result.
            return parcelasLista.Select(ProjectedAsMobileDto);
        }

        public static ItemPagamentoDto ProjectedAsItemPagamentoMobileDto(this Parcela parcela)
        {
            // The three species flags come from separate type checks on the receipt species, so a
            // species matching none of them leaves all three false; IsPrazo is simply the inverse
            // of AVista.
            var itemPagamento = new ItemPagamentoDto
            {
                IsPrazo = !parcela.AVista,
                IsDinheiro = parcela.EspeciePagamento.EspecieRecebimento.Is<Dinheiro>(),
                IsCartaoPos = parcela.EspeciePagamento.EspecieRecebimento.Is<CartaoPOS>(),
                IsCarteiraDigital = parcela.EspeciePagamento.EspecieRecebimento.Is<CarteiraDigital>(),
                Valor = parcela.Valor,
                Ordem = parcela.Ordem,
                Vencimento = parcela.Vencimento.ToString("dd/MM/yyyy HH:mm"),
                ContaReferencia = parcela.ContaReferencia.ToStringEmptyWhenDefault(),
                EspeciePagamentoCodigo = parcela.EspeciePagamento.Codigo
            };
            
            // Only installments handled as IParcelaRecebimentoTaxa fill Rede and Debito; for the
            // rest, those fields keep the DTO defaults. Debito is true when the fee is either
            // plain debit or installment debit.
            parcela.ToDo<IParcelaRecebimentoTaxa>(x =>
            {
                itemPagamento.Rede = x.DescricaoRede.ToStringEmptyWhenNull();
                itemPagamento.Debito = x.TaxaRede.Debito || x.TaxaRede.DebitoParcelado;
            });

            return itemPagamento;
        }

        public static IEnumerable<ItemPagamentoDto> ProjectedAsItemPagamentoMobileCollectionDto(this IEnumerable<Parcela> parcelas)
        {
            var parcelaLista = parcelas.ToListEmptyWhenNull();
            if (!parcelaLista.Any())
                return Enumerable.Empty<ItemPagamentoDto>();

            return parcelaLista.Select(ProjectedAsItemPagamentoMobileDto);
        }

        public static IEnumerable<ParcelaMobile> MorfarCollection(this IEnumerable<ParcelaMobileDto> parcelas)
        {
            var parcelasLista = parcelas.ToListEmptyWhenNull();
            if (!parcelasLista.Any())
                return Enumerable.Empty<ParcelaMobile>();

            // This is the inbound direction: each DTO sent by the app becomes a ParcelaMobile, and
            // ToList builds all of them immediately.
            var parcelaMobiles = parcelasLista.Select(x => x.Morfar()).ToList();
            
            return parcelaMobiles;
        }
        
        private static ParcelaMobile Morfar(this ParcelaMobileDto parcela)
        {
            // Only value, due date, account reference and payment species code cross over; Ordem,
            // situation, document and amounts paid are not carried. Vencimento arrives as text and
            // is parsed by TryToDateTime, while the outbound methods write that field in the
            // dd/MM/yyyy HH:mm pattern.
            return FluentFactory<ParcelaMobileFactory>.Init()
                .SetarValor(parcela.Valor)
                .SetarVencimento(parcela.Vencimento.TryToDateTime())
                .SetarContaReferencia(parcela.ContaReferencia)
                .SetarEspeciePagamentoCodigo(parcela.EspeciePagamentoCodigo)
                .Criar();
        }
    }
}
