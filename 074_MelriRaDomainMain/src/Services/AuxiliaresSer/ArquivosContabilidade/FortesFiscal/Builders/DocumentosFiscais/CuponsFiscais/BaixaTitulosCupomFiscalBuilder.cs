/*
 * Turns each received installment into a Bcf settlement record, copying its settlement date,
 * settled amount, fine, interest, discount and total. A single shared instance is reached through
 * GetInstance. Callers set the installments with ComRecebimentos and then call Build, which reads
 * whatever was set last.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais;
using System.Diagnostics.CodeAnalysis;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.CuponsFiscais
{
    [SuppressMessage("ReSharper", "ClassNeverInstantiated.Global")]
    public class BaixaTitulosCupomFiscalBuilder
    {
        /// <summary>
        /// Created on the first GetInstance call and reused afterwards, so Recebimentos carries
        /// over from one caller to the next.
        /// </summary>
        private static BaixaTitulosCupomFiscalBuilder _instance;

        private BaixaTitulosCupomFiscalBuilder()
        {
        }

        public virtual IEnumerable<ParcelaRecebimento> Recebimentos { get; protected set; }

        public static BaixaTitulosCupomFiscalBuilder GetInstance()
        {
            return _instance ?? (_instance = new BaixaTitulosCupomFiscalBuilder());
        }

        public virtual BaixaTitulosCupomFiscalBuilder ComRecebimentos(IEnumerable<ParcelaRecebimento> recebimentos)
        {
            Recebimentos = recebimentos;
            return this;
        }

        /// <summary>
        /// Select is deferred: the collection held when Build is called is only read when the
        /// result is enumerated, and each enumeration makes new Bcf objects.
        /// </summary>
        public virtual IEnumerable<Bcf> Build()
        {
            return this.Recebimentos.Select(parcela => Bcf.Criar()
                                                       .ComDataBaixa(parcela.DataQuitacao)
                                                       .ComValorBaixa(parcela.ValorQuitacao)
                                                       .ComValorMulta(parcela.ValorMultaQuitado)
                                                       .ComValorJuros(parcela.ValorJuroQuitado)
                                                       .ComValorDesconto(parcela.Desconto)
                                                       .ComValorTotal(parcela.ValorTotal));
        }
    }
}
