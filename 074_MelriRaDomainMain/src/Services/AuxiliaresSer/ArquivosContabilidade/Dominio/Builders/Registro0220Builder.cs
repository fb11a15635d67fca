/*
 * Turns a PlanoConta's accounting history code and description into a Registro0220 and hands it to
 * the file from ArquivoDominioBuilder.GetInstance(). Criar starts an empty builder, ComPlanoConta
 * supplies the plan, and AdicionarRegistro0220 builds and adds the record unless the plan or its
 * code is missing.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders {
    public class Registro0220Builder {
        private PlanoConta _planoConta;
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro0220Builder() {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro0220Builder(PlanoConta planoConta) {
            PlanoConta = planoConta;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Registro0220Builder Build() {
            // Only PlanoConta is copied, so ComPlanoConta returns a new builder carrying the same
            // plan.
            return new Registro0220Builder(PlanoConta);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Registro0220Builder Criar() {
            return new Registro0220Builder();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro0220Builder ComPlanoConta(PlanoConta planoConta) {
            // The plan is stored on this builder too before Build copies it, so either the
            // original or the returned instance can add the record.
            PlanoConta = planoConta;
            return Build();
        }
        public virtual PlanoConta PlanoConta {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _planoConta;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set {
                _planoConta = value;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void AdicionarRegistro0220() {
            // Without a plan nothing is added.
            if (HelperObject.IsNull(PlanoConta)) {
                return;
            }
            // The code is required but the description is not checked and goes in as it is.
            if (HelperString.IsNullOrEmpty(PlanoConta.CodigoHistoricoContabil)) {
                return;
            }
            Registro0220 registro = Registro0220.Criar()
                .ComCodigo(PlanoConta.CodigoHistoricoContabil)
                .ComDescricao(PlanoConta.DescricaoHistoricoContabil);
            // The record is added to the file obtained from ArquivoDominioBuilder.GetInstance() at
            // the moment of this call.
            ArquivoDominioBuilder.GetInstance().GetArquivo().AdicionarRegistro0220(registro);
        }
    }
}
