/*
 * Fluent builder for Grade that collects a description and a list of Item values. Criar hands
 * them, with the base factory's Ativo, Versao and Id, to the Grade constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades
{
    public class GradeFactory : FactoryEntityBase<GradeFactory>
    {
        private string _descricao;

        private readonly List<Item> _itens;

        public GradeFactory()
            : base()
        {
            _itens = new List<Item>();
        }

        public virtual GradeFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        public virtual GradeFactory AdicionarItem(Item item)
        {
            if (HelperObject.IsNull(item))
                return this;

            _itens.Add(item);
            return this;
        }

        public virtual GradeFactory AdicionarItens(IEnumerable<Item> itens)
        {
            if (HelperObject.IsNull(itens))
                return this;

            // AddRange takes the elements as given, so null entries inside a non-null sequence are
            // still added, unlike with AdicionarItem.
            _itens.AddRange(itens);
            return this;
        }

        public virtual Grade Criar()
        {
            // The factory's own list is passed and nothing clears it, so a second Criar on the
            // same factory carries every item added before.
            return new Grade(_descricao, _itens, this.Ativo, this.Versao, this.Id);
        }

    }
}
