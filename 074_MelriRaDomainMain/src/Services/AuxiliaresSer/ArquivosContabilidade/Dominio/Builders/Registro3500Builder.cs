/*
 * Turns a service invoice's payment installments into Registro3500 records, one per installment. A
 * builder starts empty from Criar and receives its invoice through ComNotaFiscal, which returns a
 * fresh builder carrying that invoice. CriarRegistro3500 then reads
 * NotaFiscal.PagamentoRecebimento.Parcelas, so the invoice must be set before it is called.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    /// <summary>
    /// Construction is only possible through Criar, because both constructors are private.
    /// </summary>
    public class Registro3500Builder{
        private Registro3500Builder()
        {
            
        }

        private Registro3500Builder(NotaFiscalServico notafiscal){
            NotaFiscal = notafiscal;
        }

        /// <summary>
        /// Copies only NotaFiscal into a new instance, so any further state added to this class
        /// would be lost unless it is passed along here too.
        /// </summary>
        protected virtual Registro3500Builder Build(){
            return new Registro3500Builder(NotaFiscal);
        }

        public static Registro3500Builder Criar(){
            return new Registro3500Builder();
        }

        /// <summary>
        /// Sets the invoice on this instance as well as on the returned copy, so the original
        /// builder and the result both end up holding the same invoice.
        /// </summary>
        public virtual Registro3500Builder ComNotaFiscal(NotaFiscalServico notafiscal){
            NotaFiscal = notafiscal;
            return Build();
        }
        public virtual NotaFiscalServico NotaFiscal { get; protected set; }

        /// <summary>
        /// Maps each installment's value, due date and document number into a record and sets every
        /// retention and CRF/COSIRF rate and amount to 0. For example, an invoice with three
        /// installments gives three records that carry no taxes. If NotaFiscal or its
        /// PagamentoRecebimento is null, the member access throws.
        /// </summary>
        public virtual System.Collections.Generic.IEnumerable<Registro3500> CriarRegistro3500(){
            return NotaFiscal.PagamentoRecebimento.Parcelas.Select(parcela => Registro3500.Criar()
                                                                                           .ComValor(parcela.Valor)
                                                                                           .ComVencimento(parcela.Vencimento)
                                                                                           .ComAliquotaCRF(0)
                                                                                           .ComValorCRF(0)
                                                                                           .ComValorIrrf(0)
                                                                                           .ComValorIssRetido(0)
                                                                                           .ComValorInssRetido(0)
                                                                                           .ComAliquotaPisCosirf(0)
                                                                                           .ComAliquotaCofinsCosirf(0)
                                                                                           .ComValorPisCosirf(0)
                                                                                           .ComValorCofinsCosirf(0)
                                                                                           .ComAliquotaCsllCosirf(0)
                                                                                           .ComValorCsllCosirf(0)
                                                                                           .ComAliquotaIrpjCosirf(0)
                                                                                           .ComValorIrpjCosirf(0)
                                                                                           .ComValorPisRetido(0)
                                                                                           .ComValorCofinsRetido(0)
                                                                                           .ComValorCSOCRetido(0).ComNumeroTitulo(parcela.Documento))
                                         .ToListEmptyWhenNull();
        }
    }
}
