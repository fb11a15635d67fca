/*
 * Turns the parcels of an electronic fiscal coupon's payment into Fortes Fiscal Tcp title records,
 * each holding a Bcp settlement record. Callers take the shared instance, set the coupon and
 * received instalments through the Com methods, then call Build. Both values stay on that one
 * instance until a later caller replaces them.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.CuponsFiscaisEletronicos
{
    public class TitulosCupomFiscalEletronicoBuilder
    {
        /// <summary>
        /// Created on the first GetInstance call and reused afterwards.
        /// </summary>
        private static TitulosCupomFiscalEletronicoBuilder _instance;

        public virtual CupomFiscalEletronico CupomFiscalEletronico { get; protected set; }
        public virtual IEnumerable<ParcelaRecebimento> Recebimentos { get; protected set; }

        private TitulosCupomFiscalEletronicoBuilder() { }

        public static TitulosCupomFiscalEletronicoBuilder GetInstance()
        {
            return _instance ?? (_instance = new TitulosCupomFiscalEletronicoBuilder());
        }

        public virtual TitulosCupomFiscalEletronicoBuilder ComCupomFiscalEletronico(CupomFiscalEletronico cupomFiscalEletronico)
        {
            CupomFiscalEletronico = cupomFiscalEletronico;
            return this;
        }

        public virtual TitulosCupomFiscalEletronicoBuilder ComRecebimentos(IEnumerable<ParcelaRecebimento> recebimentos)
        {
            Recebimentos = recebimentos;
            return this;
        }

        public virtual IEnumerable<Tcp> Build()
        {
            // Only a coupon with exactly one parcel marked AVista uses the first payment's Valor,
            // and every other case gives 0. For example, one cash parcel with a first payment of
            // 150 gives 150, while two parcels give 0.
            var valor = CupomFiscalEletronico.PagamentoRecebimento.Parcelas.Count() == 1 &&
                        CupomFiscalEletronico.PagamentoRecebimento.Parcelas.FirstOrDefault().AVista ? CupomFiscalEletronico.Pagamentos.FirstOrDefault().Valor : 0;

            return CupomFiscalEletronico.PagamentoRecebimento.Parcelas.Select(parcela => (Tcp)Tcp.Criar()
                .ComTitulo(parcela.ObterTituloFortes())
                .ComDataVencimento(parcela.Vencimento)
                .ComValorTitulo(valor > decimal.Zero ? valor : parcela.Valor)
                .ComValorPisRetido(decimal.Zero)
                .ComValorCofinsRetido(decimal.Zero)
                .ComValorCslRetido(decimal.Zero)
                .ComBcp(
                    (BaixaTitulosCupomFiscalEletronicoBuilder.GetInstance()
                    .ComRecebimentos(Recebimentos.Where(x => x.Id.Equals(parcela.Id))))
                    .ComValor(valor).Build()))
                .ToListEmptyWhenNull();
        }
    }
}
