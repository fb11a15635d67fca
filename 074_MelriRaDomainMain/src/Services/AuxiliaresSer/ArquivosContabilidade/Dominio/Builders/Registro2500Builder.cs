/*
 * Turns a NotaFiscal's payment installments into Registro2500 records for an accounting file, one
 * record per installment. Callers start with Criar, attach the note with ComNotaFiscal, then call
 * CriarRegistro2500 on the returned builder. If ComNotaFiscal is skipped, NotaFiscal stays null
 * and CriarRegistro2500 throws a NullReferenceException.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro2500Builder
    {
        public virtual NotaFiscal NotaFiscal { get; protected set; }

        private Registro2500Builder()
        {

        }

        private Registro2500Builder(NotaFiscal notafiscal)
        {
            NotaFiscal = notafiscal;
        }

        /// <summary>
        /// Returns a new builder carrying the current NotaFiscal, so the builder that ComNotaFiscal
        /// hands back is a separate object.
        /// </summary>
        protected virtual Registro2500Builder Build()
        {
            return new Registro2500Builder(NotaFiscal);
        }

        public static Registro2500Builder Criar()
        {
            return new Registro2500Builder();
        }

        public virtual Registro2500Builder ComNotaFiscal(NotaFiscal notafiscal)
        {
            // The note is assigned on this instance before Build copies it, so the original
            // builder and the returned one both reference the same NotaFiscal.
            NotaFiscal = notafiscal;

            return Build();
        }

        /// <summary>
        /// Each installment supplies the record's value, due date and title number (from its
        /// Documento), while the tax fields are set through calls that take no installment data.
        /// For example, a note with three installments yields three records, in installment order.
        /// </summary>
        public virtual IEnumerable<Registro2500> CriarRegistro2500()
        {
            // PagamentoRecebimento must be non-null, and a null Parcelas makes Select throw
            // ArgumentNullException.
            return NotaFiscal.PagamentoRecebimento.Parcelas.Select(parcela => Registro2500.Criar()
                                                    .ComValor(parcela.Valor)
                                                    .ComVencimento(parcela.Vencimento)
                                                    .ComAliquotaCRF()
                                                    .ComValorCRF()
                                                    .ComValorIrrf()
                                                    .ComValorIssRetido()
                                                    .ComValorInssRetido()
                                                    .ComAliquotaPisCosirf()
                                                    .ComAliquotaCofinsCosirf()
                                                    .ComValorPisCosirf()
                                                    .ComValorCofinsCosirf()
                                                    .ComAliquotaCsllCosirf()
                                                    .ComValorCsllCosirf()
                                                    .ComAliquotaIrpjCosirf()
                                                    .ComValorIrpjCosirf()
                                                    .ComValorPisRetido()
                                                    .ComValorCofinsRetido()
                                                    .ComValorCSOCRetido()
                                                    .ComValorFunrural()
                                                    .ComNumeroTitulo(parcela.Documento))
                                                    .ToListEmptyWhenNull();
        }
    }
}
