/*
 * Extends Historico with one Offline flag, stored in the field _bool and settable only within the
 * class hierarchy.
 */
using MongoDB.Bson;

using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Events;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public class HistoricoContingencia : Historico
    {
        private bool _bool;

        public virtual bool Offline { get => _bool; protected set => _bool = value; }
        
        public HistoricoContingencia()
        {
            EntityCreate(this);
        }
    }
}
