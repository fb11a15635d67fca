/*
 * Domain event wrapping a Pessoa entity, which it passes unchanged to the EntityEvent base
 * constructor. A parameterless form is also available.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;

namespace MelriRa.Domain.Main.Events.CadastrosEv
{
    public class PersistiuPessoaEvent : EntityEvent<Pessoa>
    {
        public PersistiuPessoaEvent(Pessoa entity)
            : base(entity) { }

        public PersistiuPessoaEvent() { }
    }
}
