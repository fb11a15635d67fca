using MongoDB.Bson;

using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.FasesProducao
{
    /// <summary>
    /// Builder that collects the values of a FaseProducao and passes them to its constructor, so
    /// the description check runs on Criar.
    /// </summary>
    public class FaseProducaoFactory : FactoryEntityBase<FaseProducaoFactory>
    {
        private string Descricao;

        /// <summary>
        /// Descricao da fase de produção
        /// obrigatório
        /// </summary>
        public virtual FaseProducaoFactory SetarDescricao(string descricao)
        {
            // Stored unchecked; an empty description only fails later, in Criar.
            this.Descricao = descricao;
            return this;
        }

        /// <summary>
        /// Método que retorna uma nova FaseProducao
        /// </summary>
        /// <returns>Retorna uma nova FaseProducao</returns>
        public virtual FaseProducao Criar()
        {
            // Ativo, Versao and Id come from the base builder and pass through unchanged.
            return new FaseProducao(this.Descricao,
                this.Ativo,
                this.Versao,
                this.Id);
        }

        public FaseProducaoFactory()
        {
        }
    }
}
