/*
 * Builds the Registro2300 accounting entries for the installments of a NotaFiscal's payment, one
 * entry for each installment that ArquivoDominioBuilder resolves to a receipt installment. Each
 * entry carries the Registro2310 cost-center lines made by Registro2310Builder. The plan account
 * of each resolved installment is also passed to Registro0220Builder. Callers chain Criar, then
 * ComNotaFiscal, then CriarRegistro1300 on the returned builder.
 */
#region

using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

#endregion

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro2300Builder
    {
        #region Construtores

        private Registro2300Builder()
        {
        }

        private Registro2300Builder(NotaFiscal notafiscal)
        {
            NotaFiscal = notafiscal;
        }

        #endregion

        protected virtual Registro2300Builder Build()
        {
            return new Registro2300Builder(NotaFiscal);
        }

        #region Métodos estáticos

        public static Registro2300Builder Criar()
        {
            return new Registro2300Builder();
        }

        #endregion

        #region Propriedades

        public virtual Registro2300Builder ComNotaFiscal(NotaFiscal notafiscal)
        {
            NotaFiscal = notafiscal;
            return Build();
        }

        /// <summary>
        /// Only this class or a subclass can set this, so ComNotaFiscal is the public way to supply
        /// the invoice.
        /// </summary>
        public virtual NotaFiscal NotaFiscal { get; protected set; }

        #endregion

        public virtual IEnumerable<Registro2300> CriarRegistro1300()
        {
            try
            {
                var registrosA = new List<Registro2300>();
                // NotaFiscal and its PagamentoRecebimento must both be set. Installments are
                // visited in the order of the Parcelas collection.
                foreach (var parcela in NotaFiscal.PagamentoRecebimento.Parcelas)
                {
                    var parcelaRecebimento = ArquivoDominioBuilder.GetInstance().ActionObterParcelaRecebimentoPorId(parcela.Id);
                    // An installment with no matching receipt installment is skipped, so it
                    // produces neither an entry nor a Registro0220Builder call.
                    if (!parcelaRecebimento.IsNull())
                    {
                        // The account code comes from the resolved installment's plan account,
                        // while the history code and description come from the invoice
                        // installment's own plan account. For a purchase return the code goes on
                        // the debit side with credit left null. Otherwise it goes on the credit
                        // side with debit left null.
                        registrosA.Add(Registro2300.Criar().
                            ComDataLancamento(NotaFiscal.DataHoraEmissao).
                            ComContaContabilCredito(NotaFiscal.IsDevolucaoCompra() ? null : parcelaRecebimento.PlanoConta.CodigoContabil).
                            ComContaContabilDebito(NotaFiscal.IsDevolucaoCompra() ? parcelaRecebimento.PlanoConta.CodigoContabil : null).
                            ComValorLancamento(parcela.ValorTotal).
                            ComCodigoHistoricoContabil(parcela.PlanoConta.CodigoHistoricoContabil).
                            ComDescricaoHistoricoContabil(parcela.PlanoConta.DescricaoHistoricoContabil).
                            ComUsuario(null).
                            ComCodigoFilial(null).
                            ComRegistro2310(Registro2310Builder.Criar().ComParcela(parcelaRecebimento).CriarRegistro2310()));

                        Registro0220Builder.Criar().ComPlanoConta(parcela.PlanoConta).AdicionarRegistro0220();
                    }

                }

                return registrosA;
            }
            catch (Exception ex)
            {
                // Writes the exception to the console, then the bare throw rethrows it with its
                // original stack trace.
                Console.WriteLine(ex);
                throw;
            }
        }
    }
}
