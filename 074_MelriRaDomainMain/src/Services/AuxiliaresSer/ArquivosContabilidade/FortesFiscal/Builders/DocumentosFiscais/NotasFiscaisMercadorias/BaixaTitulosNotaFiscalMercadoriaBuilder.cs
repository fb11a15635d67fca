/*
 * Converts the settled payment and receipt installments of a goods invoice into Btd settlement
 * records for the Fortes Fiscal file. Callers fetch the shared instance with GetInstance, set both
 * sources with ComPagamentos and ComRecebimentos, and then call Build. Both sequences stay on that
 * shared instance until they are replaced. Both must be non-null before Build, because LINQ Select
 * throws on a null source.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotasFiscaisMercadorias
{
    public class BaixaTitulosNotaFiscalMercadoriaBuilder
    {
        private static BaixaTitulosNotaFiscalMercadoriaBuilder _instance;

        private BaixaTitulosNotaFiscalMercadoriaBuilder()
        {

        }


        public static BaixaTitulosNotaFiscalMercadoriaBuilder GetInstance()
        {
            return _instance ?? (_instance = new BaixaTitulosNotaFiscalMercadoriaBuilder());
        }


        public virtual IEnumerable<ParcelaPagamento> Pagamentos { get; protected set; }


        public virtual IEnumerable<ParcelaRecebimento> Recebimentos { get; protected set; }

        public virtual BaixaTitulosNotaFiscalMercadoriaBuilder ComPagamentos(IEnumerable<ParcelaPagamento> pagamentos)
        {
            Pagamentos = pagamentos;

            return this;
        }

        public virtual BaixaTitulosNotaFiscalMercadoriaBuilder ComRecebimentos(IEnumerable<ParcelaRecebimento> recebimentos)
        {
            Recebimentos = recebimentos;

            return this;
        }


        public virtual IEnumerable<Btd> Build()
        {
            // Payment records get no fine value. Their interest comes from the installment's
            // surcharge (Acrescimo).
            var parcelas = Pagamentos.Select(a => Btd.Criar().ComDataBaixa(a.DataQuitacao).ComValorBaixa(a.ValorQuitacao)
                                            .ComValorJuros(a.Acrescimo)
                                            .ComValorDesconto(a.Desconto).ComValorTotal(a.ValorTotal))
                                     .ToListEmptyWhenNull();

            // Receipt records, which also carry the paid fine and interest, are appended after all
            // payment records. Two payments and one receipt give the payments at positions 0 and 1
            // and the receipt at 2.
            parcelas.AddRange(Recebimentos.Select(a => Btd.Criar().ComDataBaixa(a.DataQuitacao).ComValorBaixa(a.ValorQuitacao)
                                                          .ComValorMulta(a.ValorMultaQuitado).ComValorJuros(a.ValorJuroQuitado)
                                                          .ComValorDesconto(a.Desconto).ComValorTotal(a.ValorTotal)));

            return parcelas;
        }


    }


}
