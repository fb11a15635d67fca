/*
 * Maps a single account movement to a Registro6100 entry and, as a side step, asks
 * Registro0220Builder to add a Registro0220 for the movement's plan of accounts.
 * Registro6000Builder calls Criar, ComMovimentoConta and CriarRegistro6100 once per movement. The
 * 0220 step therefore runs once per movement, even when several movements share a plan.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    using Aggregates.FinanceirosAgg.CreditosDebitos;
    using Aggregates.FinanceirosAgg.MovimentosConta;
    using Aggregates.FinanceirosAgg.PlanosConta;
    using Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;

    public class Registro6100Builder
    {
        #region Private instance properties

        #region MovimentoConta

        /// <summary>
        /// Source of every field in CriarRegistro6100. It must be set with ComMovimentoConta first,
        /// because the method dereferences it, its CreditoDebito and its PlanoConta without checks.
        /// </summary>
        private MovimentoConta movimentoConta;

        #endregion

        #endregion    

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro6100Builder()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro6100Builder(MovimentoConta movimentoConta)
        {
            this.MovimentoConta = movimentoConta;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Registro6100Builder Build()
        {
            return new Registro6100Builder(this.MovimentoConta);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Registro6100Builder Criar()
        {
            return new Registro6100Builder();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro6100Builder ComMovimentoConta(MovimentoConta movimentoConta)
        {
            this.MovimentoConta = movimentoConta;
            return this.Build();
        }

        // ReSharper disable once UnusedMember.Global
        public virtual MovimentoConta MovimentoConta
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.movimentoConta; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { this.movimentoConta = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro6100 CriarRegistro6100()
        {
            // The plan's CodigoContabil goes to the debit field when CreditoDebito is a Debito and
            // to the credit field when it is a Credito; the other field gets an empty string. Any
            // other type leaves both fields empty. The value is made non-negative: -150.00 becomes
            // 150.00, and 80.00 stays 80.00.
            var reg = Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes.Registro6100.Criar()
                .ComDataLancamento(this.MovimentoConta.DataHoraCompetencia)
                .ComContaContabilDebito((this.MovimentoConta.CreditoDebito is MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos.Debito) ? (this.MovimentoConta.PlanoConta.CodigoContabil) : (string.Empty))
                .ComContaContabilCredito((this.MovimentoConta.CreditoDebito is MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos.Credito) ? (this.MovimentoConta.PlanoConta.CodigoContabil) : (string.Empty))
                .ComValorDoLancamento(((this.MovimentoConta.CreditoDebito).Valor < (0M)) ? ((this.MovimentoConta.CreditoDebito).Valor)*(-1M) : (this.MovimentoConta.CreditoDebito).Valor)
                .ComCodigoHistoricoContabil(this.MovimentoConta.PlanoConta.CodigoHistoricoContabil)
                .ComDescricaoHistoricoContabil(this.MovimentoConta.PlanoConta.DescricaoHistoricoContabil)
                .ComUsuario(null)
                .ComCodigoFilial(0)
                .ComLancamentosScp(0M);
            // Registers the movement's plan of accounts through Registro0220Builder on every call.
            // Nothing from this call flows into reg.
            Registro0220Builder.Criar().ComPlanoConta(
                    this.MovimentoConta.PlanoConta).AdicionarRegistro0220();
            return reg;
        }
    }
}
