/*
 * Builder for Item that holds a column and a row. It has no base class, so it has no Id, Ativo or
 * Versao, and values left unset reach the Item constructor as null.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades
{
    public class ItemFactory
    {
        private LinhaColuna _coluna, _linha;

        public ItemFactory()
        {
        }

        public virtual ItemFactory SetarColuna(LinhaColuna coluna)
        {
            _coluna = coluna;
            return this;
        }

        public virtual ItemFactory SetarLinha(LinhaColuna linha)
        {
            _linha = linha;
            return this;
        }

        public virtual Item Criar()
        {
            return new Item(_coluna, _linha);
        }
    }
}
