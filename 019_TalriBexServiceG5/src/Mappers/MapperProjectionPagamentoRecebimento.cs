/*
 * Builds PagarReceber records from result rows whose first value is a PagarReceber, skipping those
 * without a positive Valor or still Aguardando. Nested mappers extract the EspeciePagamento,
 * HistoricoPagarReceber, HistoricoBoleto and Boleto records from the same rows and index them by
 * Id. Each HistoricoPagarReceber is first joined to its EspeciePagamento. Each kept record then
 * gets default PlanoContaId and CentroCustoId values and its related objects. When a Boleto is
 * found, it is stamped with the record's ContaId and Id.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Mappers.Base.PagamentosRecebimentos;
using System.Collections.Generic;
using System.Linq;
using TalriBex.ServiceG5.Objects.PagamentosERecebimentos;
using TalriBex.ServiceG5.Objects.Boletos;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionPagamentoRecebimento : MapperProjection<PagarReceber>
    {
        private readonly MapperProjectionEspeciePagamento _mapperProjectionEspeciePagamento;
        private readonly MapperProjectionHistoricoPagamentoRecebimento _mapperProjectionHistoricoPagamentoRecebimento;
        private readonly MapperProjectionHistoricoBoleto _mapperProjectionHistoricoBoleto;
        private readonly MapperProjectionBoleto _mapperProjectionBoleto;

        public MapperProjectionPagamentoRecebimento()
        {
            _mapperProjectionEspeciePagamento = new MapperProjectionEspeciePagamento();
            _mapperProjectionHistoricoPagamentoRecebimento = new MapperProjectionHistoricoPagamentoRecebimento();
            _mapperProjectionHistoricoBoleto = new MapperProjectionHistoricoBoleto();
            _mapperProjectionBoleto = new MapperProjectionBoleto();
        }

        /// <summary>
        /// Copies the owning ContaId and PagarReceber Id onto the attached Boleto. A null Boleto,
        /// which means nothing matched BoletoId, is left untouched.
        /// </summary>
        private void ValidarBoleto(Boleto boleto, int contaId, int pagarReceberId)
        {
            if (boleto == null)
                return;

            boleto.ContaId = contaId;
            boleto.PagarReceberId = pagarReceberId;
        }

        public override IEnumerable<PagarReceber> Map(IEnumerable<object[]> allObjs)
        {
            List<PagarReceber> lstPagarReceber = new List<PagarReceber>();

            var especiesPagamentos = _mapperProjectionEspeciePagamento.Get(allObjs)
                .ToLookup(m => m.Id);

            var historicosPagarReceber = _mapperProjectionHistoricoPagamentoRecebimento.Get(allObjs)
                .Select(historicoPagarReceber => _mapperProjectionHistoricoPagamentoRecebimento.Map(historicoPagarReceber,
                    especiesPagamentos[historicoPagarReceber.EspeciePagamentoId].FirstOrDefault()))
                .ToLookup(m => m.Id);

            // HistoricoBoleto records are kept as one whole list and passed to the Map call for
            // each Boleto.
            var historicosBoletos = _mapperProjectionHistoricoBoleto.Get(allObjs).ToList();

            var boletos = _mapperProjectionBoleto.Get(allObjs)
                .Select(boleto => _mapperProjectionBoleto.Map(boleto, historicosBoletos))
                .ToLookup(b => b.Id);

            // Drops a row when Valor is zero or negative, or when Situacao is Aguardando. Among
            // the remaining rows that share an Id, only the first is kept.
            var pagarReceberGroup = allObjs.Where(pagarReceber=>((PagarReceber)pagarReceber[0]).Valor > 0 && 
                                                                ((PagarReceber)pagarReceber[0]).Situacao != Types.SituacaoPagarReceber.Aguardando)
                .GroupBy(pagarReceber => ((PagarReceber)pagarReceber[0]).Id)
                .Select(x => x.FirstOrDefault());

            foreach (var objPagarReceber in pagarReceberGroup)
            {
                var pagarReceber = objPagarReceber.To<PagarReceber>();

                // Ids of zero or below fall back to 1, so a PlanoContaId of 0 becomes 1 while 7
                // stays 7.
                pagarReceber.PlanoContaId = pagarReceber.PlanoContaId > 0 ? pagarReceber.PlanoContaId : 1;
                pagarReceber.CentroCustoId = pagarReceber.CentroCustoId > 0 ? pagarReceber.CentroCustoId : 1;
                // Each FirstOrDefault yields null when the lookup has no entry for that id.
                pagarReceber.EspeciePagamento = especiesPagamentos[pagarReceber.EspeciePagamentoId].FirstOrDefault();
                pagarReceber.HistoricoPagarReceber = historicosPagarReceber[pagarReceber.HistoricoPagarReceberId].FirstOrDefault();
                pagarReceber.Boleto = boletos[pagarReceber.BoletoId].FirstOrDefault();

                // This has to run after the Boleto assignment above, because it works on the
                // Boleto that was just resolved.
                ValidarBoleto(pagarReceber.Boleto, pagarReceber.ContaId, pagarReceber.Id);

                lstPagarReceber.Add(pagarReceber);
            }

            return lstPagarReceber;
        }
    }
}
