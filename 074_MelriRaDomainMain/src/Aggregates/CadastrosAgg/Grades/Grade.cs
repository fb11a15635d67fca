/*
 * Defines an entity that pairs a description with a non-empty collection of Item values, stored
 * under the collection name given by its attribute. The full constructor checks both inputs before
 * assigning them and registers the description's words as search terms. The parameterless
 * constructor skips all of that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades
{
    [CollectionNameAttribute("Grades")]
	public class Grade : Entity
	{
	    private string _descricao;
	    private IEnumerable<Item> _itens;

        public Grade(string descricao, IEnumerable<Item> itens, bool ativo = true, TimeSpan versao = new TimeSpan(), MongoDB.Bson.ObjectId id = new MongoDB.Bson.ObjectId())
            : base(ativo, versao, id)
        {
            AssertionConcern.AssertArgumentLength(descricao, 1, Int32.MaxValue, string.Format(Messages.exception_Invalido, "Descricao", this.GetType().Name));
            // The items are turned into a list once, so the emptiness check and the stored Itens
            // use the same list and the source is not enumerated twice.
            var itensList = itens.ToListEmptyWhenNull();
            // The condition passed is true exactly when the list has no elements.
            AssertionConcern.AssertArgumentFalse(!itensList.Any(), string.Format(Messages.exception_Invalido, "Itens", GetType().Name));

            Descricao = descricao;
            Itens = itensList;
            AdicionarInformacaoPesquisa(descricao.Split());
        }

        /// <summary>
        /// Leaves Descricao and Itens null and runs none of the checks or search registration.
        /// </summary>
        public Grade()
        {
        }

        public virtual string Descricao
        {
            get { return _descricao; }
            protected set { _descricao = value; }
        }

        public virtual IEnumerable<Item> Itens
        {
            get { return _itens; }
            protected set { _itens = value; }
        }
	}
}
