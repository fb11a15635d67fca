/*
 * An ArquivoContabilidade variant with no fields of its own; its only override makes Codigo return
 * 3.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.ArquivoCsv.Classes;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade
{
    public class QuestorContabil : ArquivoContabilidade
    {
        public override int Codigo => 3;
    }
}
