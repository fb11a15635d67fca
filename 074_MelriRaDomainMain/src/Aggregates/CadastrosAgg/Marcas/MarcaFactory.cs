/*
 * Builds a Marca fluently: SetarDescricao stores the description, then Criar hands it to the
 * constructor, which requires at least one character.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas
{
    public class MarcaFactory : FactoryEntityBase<MarcaFactory>
    {
        private string _descricao;

        public virtual MarcaFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        public virtual Marca Criar()
        {
            return new Marca(_descricao, Ativo, Versao, Id);
        }
    }
}
