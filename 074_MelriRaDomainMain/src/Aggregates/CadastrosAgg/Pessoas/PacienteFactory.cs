/*
 * Fluent builder for Paciente: SetarInformacoesOticas stores a collection, and Criar passes it to
 * a new patient. If Criar runs without a prior set, the patient's collection is null.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.InformacoesOticas;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas
{
    public class PacienteFactory
    {
        private IEnumerable<InformacaoOtica> informacoesOticas;

        public virtual PacienteFactory SetarInformacoesOticas(IEnumerable<InformacaoOtica> informacoesOticas)
        {
            this.informacoesOticas = informacoesOticas;
            return this;
        }

        public virtual Paciente Criar()
        {
            // Repeated calls pass the same stored reference, so patients created by one factory
            // share it.
            return new Paciente(this.informacoesOticas);
        }
    }
}
