/*
 * A code-and-description record that also carries a type value from the crosscutting interfaces
 * namespace.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class TipoConhecimentoEmbarque : CodigoDescricao
    {
        private Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque tipo;

        /// <summary>
        /// Read-only to callers: it exposes the private field and has no setter.
        /// </summary>
        public virtual Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque Tipo => tipo;
    }
}
