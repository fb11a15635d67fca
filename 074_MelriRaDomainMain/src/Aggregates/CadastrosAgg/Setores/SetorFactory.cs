/*
 * Fluent builder for Setor: SetarDescricao stores the description, and Criar passes it with the
 * inherited Ativo, Versao and Id to the Setor constructor, which validates it.
 */
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Setores
{
    public class SetorFactory : FactoryEntityBase<SetorFactory>
    {
        private string descricao;

        public virtual SetorFactory SetarDescricao(string descricao)
        {
            this.descricao = descricao;
            return this;
        }

        public virtual Setor Criar()
        {
            var setor = new Setor(descricao, Ativo, Versao, Id);
            return setor;
        }
    }
}
