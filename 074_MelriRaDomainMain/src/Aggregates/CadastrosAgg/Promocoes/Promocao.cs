/*
 * Abstract base for promotions, mapped by its attribute to the "Promocoes" collection. The
 * constructor requires a description of at least one character, stores the items as a list, and
 * registers the description's words as search terms through the Entity base. Atualizar only
 * appends items and never removes or replaces them.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System.Collections.Generic;
using DomainResources = MelriRa.Domain.Main.Resources.Messages;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes
{
    [CollectionNameAttribute("Promocoes")]
    public abstract class Promocao : Entity
    {
        #region Properties

        public virtual string Descricao { get; protected set; }

        public virtual IEnumerable<ItemPromocao> Itens { get; protected set; }
        #endregion Properties

        public Promocao()
        {
        }

        protected Promocao(string descricao, IEnumerable<ItemPromocao> itens, bool ativo = true,
            System.TimeSpan versao = default, MongoDB.Bson.ObjectId id = default)
            : base(ativo, versao, id)
        {
            // The minimum length of 1 rejects an empty description.
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue,
                string.Format(DomainResources.exception_Invalido, nameof(descricao), this.GetType().Name));
            this.Descricao = descricao;
            this.Itens = itens.ToListEmptyWhenNull();
            // Split() with no arguments breaks on whitespace, so "Promo de verao" registers three
            // terms; this must run after Descricao is assigned.
            this.AdicionarInformacaoPesquisa(this.Descricao.Split());
        }

        public virtual void Atualizar(IEnumerable<ItemPromocao> itens)
        {
            // Builds a fresh list from the current items and then appends the new ones, so earlier
            // Itens sequences are left untouched; duplicates are kept, and a null argument makes
            // AddRange throw ArgumentNullException.
            var novosItens = new List<ItemPromocao>(this.Itens);
            novosItens.AddRange(itens);
            this.Itens = novosItens;
        }
    }
}
