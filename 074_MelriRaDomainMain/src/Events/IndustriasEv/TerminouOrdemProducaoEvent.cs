/*
 * Domain event that carries an OrdemProducao together with the Estoque passed as
 * produtoProduzidoEstoque. The two-argument constructor fixes both values, and virtual getters
 * read them back.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;

namespace MelriRa.Domain.Main.Events.IndustriasEv
{
    public class TerminouOrdemProducaoEvent : IDomainEvent
    {
        private readonly OrdemProducao _ordemProducao;
        /// <summary>
        /// Typed from the CadastrosAgg stock namespace, so this event ties the production aggregate
        /// to a Cadastros Estoque record.
        /// </summary>
        private readonly Estoque _produtoProduzidoEstoque;

        public TerminouOrdemProducaoEvent(OrdemProducao ordemProducao, Estoque produtoProduzidoEstoque)
        {
            _ordemProducao = ordemProducao;
            _produtoProduzidoEstoque = produtoProduzidoEstoque;
        }

        public virtual OrdemProducao OrdemProducao { get { return _ordemProducao; } }
        public virtual Estoque ProdutoProduzidoEstoque { get { return _produtoProduzidoEstoque; } }

        /// <summary>
        /// Leaves both fields null, so both properties return null.
        /// </summary>
        public TerminouOrdemProducaoEvent() { }
    }
}
