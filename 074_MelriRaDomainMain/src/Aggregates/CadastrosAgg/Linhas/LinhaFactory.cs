/*
 * Builds a Linha fluently: SetarDescricao stores the description, then Criar passes it with the
 * inherited Ativo, Versao and Id.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Linhas
{
    public class LinhaFactory : FactoryEntityBase<LinhaFactory>
    {
        private string _descricao;

        public virtual LinhaFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        public virtual Linha Criar()
        {
            return new Linha(_descricao, Ativo, Versao, Id);
        }
    }
}
