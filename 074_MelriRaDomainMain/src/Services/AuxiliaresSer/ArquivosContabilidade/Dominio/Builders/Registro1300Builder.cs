/*
 * Turns the installments of a nota fiscal's PagamentoRecebimento into Registro1300 accounting
 * entries, one per installment, each with a nested Registro1310 cost-center split from
 * Registro1310Builder. Callers use Criar, then ComNotaFiscal, then CriarRegistro1300. Each
 * installment also passes its account plan to Registro0220Builder along the way.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Repositories;
using MelriRa.Infrastructure.Data.Core.Repositories.Filters;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro1300Builder
    {
        #region Atributos

        public virtual NotaFiscal NotaFiscal { get; protected set; }

        #endregion

        #region Construtor

        private Registro1300Builder()
        {
        }

        private Registro1300Builder(NotaFiscal notafiscal)
        {
            this.NotaFiscal = notafiscal;
        }

        /// <summary>
        /// Copies the current note into a new builder. ComNotaFiscal has already changed this
        /// instance, so the old and new builders hold the same note.
        /// </summary>
        protected virtual Registro1300Builder Build() => new Registro1300Builder(this.NotaFiscal);

        #endregion

        #region Init

        public static Registro1300Builder Criar() => new Registro1300Builder();

        #endregion

        #region Apontadores

        public virtual Registro1300Builder ComNotaFiscal(NotaFiscal notafiscal)
        {
            this.NotaFiscal = notafiscal;
            return this.Build();
        }

        #endregion

        #region Metodos

        /// <summary>
        /// NotaFiscal must be set first, because its PagamentoRecebimento is used without a null
        /// check. A note with no installments yields an empty list.
        /// </summary>
        public virtual IEnumerable<Registro1300> CriarRegistro1300()
        {
            var parcelas = new List<Registro1300>();
            foreach (var parcela in this.NotaFiscal.PagamentoRecebimento.Parcelas)
            {
                // The installment is fetched again by Id through the shared ArquivoDominioBuilder
                // instance. The account code and the 1310 split come from this fetched copy, while
                // the value and history come from the loop's own installment.
                var parcelaQuitacao = ArquivoDominioBuilder.GetInstance().ActionObterParcelaPagamentoPorId(parcela.Id);

                // Only one side gets the account code. For a purchase return (IsDevolucaoCompra
                // true) it goes to debit and credit stays null; otherwise it goes to credit and
                // debit stays null.
                parcelas.Add(Registro1300.Criar()
                    .ComDataLancamento(this.NotaFiscal.DataHoraEmissao)
                    .ComContaContabilCredito(!this.NotaFiscal.IsDevolucaoCompra() ? parcelaQuitacao.PlanoConta.CodigoContabil : null)
                    .ComContaContabilDebito(this.NotaFiscal.IsDevolucaoCompra() ? parcelaQuitacao.PlanoConta.CodigoContabil : null)
                    .ComValorLancamento(parcela.ValorTotal)
                    .ComCodigoHistoricoContabil(parcela.PlanoConta.CodigoHistoricoContabil)
                    .ComDescricaoHistoricoContabil(parcela.PlanoConta.DescricaoHistoricoContabil)
                    .ComUsuario(null)
                    .ComCodigoFilial(null)
                    .ComRegistro1310(Registro1310Builder.Criar().ComParcela(parcelaQuitacao).CriarRegistro1310()));

                // The builder's result is not kept here, so this call matters only through what
                // AdicionarRegistro0220 does with the installment's account plan.
                Registro0220Builder.Criar().ComPlanoConta(parcela.PlanoConta).AdicionarRegistro0220();
            }
            return parcelas;
        }

        #endregion
    }
}
