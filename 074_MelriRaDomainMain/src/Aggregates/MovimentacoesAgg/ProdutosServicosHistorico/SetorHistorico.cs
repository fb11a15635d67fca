/*
 * Records a sector's reference id and description. SetorHistoricoFactory gathers both values
 * through chained setters, and Criar hands them to the SetorHistorico constructor.
 */
using MelriRa.Domain.Core;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico
{
    public class SetorHistorico
    {
        public SetorHistorico(ObjectId setorReferencia, string descricao)
        {
            SetorReferencia = setorReferencia;
            Descricao = descricao;
        }

        public virtual ObjectId SetorReferencia { get; protected set; }
        public virtual string Descricao { get; protected set; }

        public SetorHistorico()
        {
        }
    }

    public class SetorHistoricoFactory
    {
        private ObjectId _setorReferencia;
        private string _descricao;

        public virtual SetorHistoricoFactory SetarSetorReferencia(string setorReferencia)
        {
            // The TryParse result is ignored. A null or malformed string sets _setorReferencia to
            // the default empty ObjectId, which also overwrites any earlier valid value. Criar
            // still succeeds afterwards, just with an empty reference.
            ObjectId.TryParse(setorReferencia, out _setorReferencia);
            return this;
        }

        public virtual SetorHistoricoFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        public virtual SetorHistorico Criar()
        {
            return new SetorHistorico(_setorReferencia, _descricao);
        }
    }
}
