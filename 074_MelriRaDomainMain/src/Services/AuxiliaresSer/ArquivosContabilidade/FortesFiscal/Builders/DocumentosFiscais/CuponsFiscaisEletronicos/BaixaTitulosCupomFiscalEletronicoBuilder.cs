/*
 * Turns receipts into Bcp settlement records, one per receipt, copying the settlement date, fine,
 * interest and discount from each receipt. The receipts and an optional Valor are stored on one
 * shared instance through chained setters before Build is called. A positive Valor replaces each
 * record's settlement value and total.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscaisEletronicos;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.CuponsFiscaisEletronicos
{
    public class BaixaTitulosCupomFiscalEletronicoBuilder
    {
        private static BaixaTitulosCupomFiscalEletronicoBuilder _instance;

        public virtual IEnumerable<ParcelaRecebimento> Recebimentos { get; protected set; }
        /// <summary>
        /// Valor stays on the shared instance between callers. At zero or below, Build uses each
        /// receipt's own amounts instead.
        /// </summary>
        public virtual decimal Valor { get; protected set; }

        public static BaixaTitulosCupomFiscalEletronicoBuilder GetInstance()
        {
            return _instance ?? (_instance = new BaixaTitulosCupomFiscalEletronicoBuilder());
        }

        public virtual BaixaTitulosCupomFiscalEletronicoBuilder ComRecebimentos(IEnumerable<ParcelaRecebimento> recebimentos)
        {
            this.Recebimentos = recebimentos;
            return this;
        }

        public virtual BaixaTitulosCupomFiscalEletronicoBuilder ComValor(decimal valor)
        {
            this.Valor = valor;
            return this;
        }

        public virtual IEnumerable<Bcp> Build()
        {
            // Select is lazy, so Valor is read when the result is enumerated, not when Build is
            // called. Example: with Valor 50, a receipt whose ValorTotal is 80 gets a total of 50.
            // With Valor 0, the same receipt keeps 80.
            return this.Recebimentos
                .Select(recebimento => Bcp.Criar()
                    .ComDataBaixa(recebimento.DataQuitacao)
                    .ComValorBaixa(this.Valor > decimal.Zero ? this.Valor : recebimento.ValorQuitacao)
                    .ComValorMulta(recebimento.ValorMultaQuitado)
                    .ComValorJuros(recebimento.ValorJuroQuitado)
                    .ComValorDesconto(recebimento.Desconto)
                    .ComValorTotal(this.Valor > decimal.Zero ? this.Valor : recebimento.ValorTotal));
        }
    }
}
