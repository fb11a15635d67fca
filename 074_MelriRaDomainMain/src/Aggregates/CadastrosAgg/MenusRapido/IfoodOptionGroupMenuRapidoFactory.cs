/*
 * Builds option-group entities in two steps. First, the Setar methods store a
 * ProdutoEmpresaReferencia and an IdIfood on the factory and return it for chaining. Then Criar
 * passes both into the subclass that a TipoGrupoMenu selects. The stored values stay set between
 * calls, so one factory can create several groups that share the same data.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido
{
    public class IfoodOptionGroupMenuRapidoFactory : EntityBaseFactory<IfoodOptionGroupMenuRapidoFactory>
    {
        #region FACTORY METHOD

        public virtual IfoodOptionGroupMenuRapidoFactory SetarProdutoEmpresaReferencia(ObjectId produtoEmpresaReferencia)
        {
            this.produtoEmpresaReferencia = produtoEmpresaReferencia;

            return this;
        }

        public virtual IfoodOptionGroupMenuRapidoFactory SetarIdIfood(string idIfood)
        {
            this.idIfood = idIfood;

            return this;
        }

        #endregion

        #region DESIGN/NEGÓCIO
        private ObjectId produtoEmpresaReferencia;

        private string idIfood;

        public virtual IfoodOptionGroupMenuRapido Criar(TipoGrupoMenu tipo)
        {
            switch (tipo)
            {
                case TipoGrupoMenu.Adicional:
                    return new AdicionalMenuRapido(produtoEmpresaReferencia, idIfood);
                case TipoGrupoMenu.Bonificacao:
                    return new BonificacaoMenuRapido(produtoEmpresaReferencia, idIfood);
                // Any value other than Adicional or Bonificacao, including undefined enum values,
                // yields a Predefinicao.
                default:
                    return new Predefinicao(produtoEmpresaReferencia, idIfood);
            }
        }

        #endregion
    }
}
