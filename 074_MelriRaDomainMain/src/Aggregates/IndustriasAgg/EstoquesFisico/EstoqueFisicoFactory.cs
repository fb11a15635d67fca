using MelriRa.Domain.Core;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico
{
    /// <summary>
    /// Builder for EstoqueFisico that takes the company reference as text and converts it only when
    /// Criar is called.
    /// </summary>
    public class EstoqueFisicoFactory : FactoryEntityBase<EstoqueFisicoFactory>
    {
        private string Descricao;
        /// <summary>
        /// Kept as text until Criar so callers can pass the reference as a string.
        /// </summary>
        private string EmpresaReferencia;

        /// <summary>
        /// Descrição do Estoque
        /// </summary>
        public virtual EstoqueFisicoFactory SetarDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        /// <summary>
        /// EmpresaReferencia
        /// </summary>
        public virtual EstoqueFisicoFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            // Not parsed here; the conversion happens in Criar.
            EmpresaReferencia = empresaReferencia;
            return this;
        }

        /// <summary>
        /// Método para criar EstoqueFisico
        /// </summary>
        /// <returns>Retorna uma nova entidade EstoqueFisico</returns>
        public virtual EstoqueFisico Criar()
        {
            // The text reference is turned into an ObjectId here, and the description check runs
            // in the entity constructor, so invalid input surfaces only on this call.
            return new EstoqueFisico(Descricao,
                                    HelperObjectId.TryParseReferencia(EmpresaReferencia),
                                    this.Ativo,this.Versao,this.Id);
        }

        /// <summary>
        /// Domain Entity Estoque Fisico Factory 
        /// </summary>
        public EstoqueFisicoFactory()
        {
        }
    }
}
