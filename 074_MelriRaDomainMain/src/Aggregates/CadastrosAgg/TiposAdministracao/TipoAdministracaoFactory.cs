/*
 * Holds a description set through SetarDescricao; Criar passes it with the inherited Id to the
 * TipoAdministracao constructor, so the description check runs only at Criar, not when it is set.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposAdministracao
{
    public class TipoAdministracaoFactory : Core.EntityBaseFactory<TipoAdministracaoFactory>
    {
        private string DS_DESCRICAO;

        public virtual TipoAdministracaoFactory SetarDescricao(string descricao)
        {
            this.DS_DESCRICAO = descricao;
            return this;
        }

        public virtual TipoAdministracao Criar()
        {
            return new TipoAdministracao(this.DS_DESCRICAO, this.Id);
        }
    }
}
