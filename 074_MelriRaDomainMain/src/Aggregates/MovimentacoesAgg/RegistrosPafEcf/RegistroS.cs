/*
 * Base for records that carry a SituacaoMesaConta. Atualizar here returns this unchanged, and
 * RegistroMesaConta overrides it to merge with stored records.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf
{
    public partial class RegistroS : RegistroPafEcf
    {
        public RegistroS() { }

        public virtual SituacaoMesaConta Situacao { get; protected set; }

        public virtual RegistroS Atualizar(IEnumerable<RegistroS> registroSBase) => this;

        public virtual void AtualizarSituacao(SituacaoMesaConta situacao)
        {
            // Only Situacao changes, and the hash is not recomputed.
            this.Situacao = situacao;
        }
    }
}
