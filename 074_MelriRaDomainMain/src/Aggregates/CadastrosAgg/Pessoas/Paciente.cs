/*
 * Represents a patient holding a collection of optical information. The collection is set only
 * through the constructor, and the parameterless constructor leaves it null.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.InformacoesOticas;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas
{
    public class Paciente : EntityBase
    {
        public Paciente(IEnumerable<InformacaoOtica> informacaoOtica)
        {
            this.InformacaoOtica = informacaoOtica;
        }

        public Paciente()
        {
        }

        public virtual IEnumerable<InformacaoOtica> InformacaoOtica { get; protected set; }
    }
}
