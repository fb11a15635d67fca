/*
 * Holds a historical copy of a department's reference and description. It can be built directly or
 * through a fluent factory that takes the reference as a string. The factory's setters store
 * values in its fields and Criar reads them, so the setters must run first. One factory can
 * produce several instances from whatever it holds at that moment.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Departamentos;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico
{
    public class DepartamentoHistorico
    {
        public DepartamentoHistorico(ObjectId departamentoReferencia, string descricao)
        {
            DepartamentoReferencia = departamentoReferencia;
            Descricao = descricao;
        }

        public virtual ObjectId DepartamentoReferencia { get; protected set; }

        public virtual string Descricao { get; protected set; }

        public DepartamentoHistorico() { }
    }

    public class DepartamentoHistoricoFactory
    {
        private ObjectId _departamentoReferencia;
        private string _descricao;

        public virtual DepartamentoHistoricoFactory SetarDepartamentoReferencia(string departamentoReferencia)
        {
            // The TryParse result is not checked. An unparseable string makes TryParse write the
            // default ObjectId into the field, replacing any earlier value.
            ObjectId.TryParse(departamentoReferencia, out _departamentoReferencia);
            return this;
        }

        public virtual DepartamentoHistoricoFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        /// <summary>
        /// If no setter was called, the result has the default ObjectId and a null description.
        /// </summary>
        public virtual DepartamentoHistorico Criar()
        {
            var departamentoHistorico = new DepartamentoHistorico(_departamentoReferencia, _descricao);
            return departamentoHistorico;
        }
    }
}
