/*
 * Query filters and ordering entities for quick menus. Extension methods narrow a MenuRapido query
 * by the ids of its items, or a GrupoMenu query by group type. OrdemMenuRapido stores, per
 * company, an ordered list of menu references and uses it to sort loaded menus. Its builder
 * gathers the values before construction, and PredefinicaoMenuRapido holds a named preset with a
 * unique description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido
{
    public static class MenuRapidoSpecification
    {
        /// <summary>
        /// Keeps menus where at least one item's Id equals the parsed itemMenuId, combined by AND
        /// with the incoming specification.
        /// </summary>
        public static ISpecification<MenuRapido> PorItemMenu(this ISpecification<MenuRapido> specification, string itemMenuId)
        {
            return new AndSpecification<MenuRapido>(specification, new DirectSpecification<MenuRapido>(menuRapido => menuRapido.ItensMenuRapido.Any(itemMenuRapido => itemMenuRapido.Id.Equals(HelperObjectId.TryParseReferencia(itemMenuId)))));
        }

        public static ISpecification<MenuRapido> PorItensMenu(this ISpecification<MenuRapido> specification, IEnumerable<ObjectId> itensMenuIds)
        {
            // Matches a menu when any of its item ids appears in itensMenuIds, so an empty
            // sequence matches nothing.
            return new AndSpecification<MenuRapido>(specification, new DirectSpecification<MenuRapido>(menuRapido => menuRapido.ItensMenuRapido.Any(itemMenuRapido => itensMenuIds.Contains(itemMenuRapido.Id))));
        }
    }

    public static class GrupoMenuSpecification
    {
        public static ISpecification<GruposMenu.GrupoMenu> PorTipo(this ISpecification<GruposMenu.GrupoMenu> specification, int tipoGrupoMenu)
        {
            var isTodosSelected = tipoGrupoMenu.Equals(99);

            // A type of 99 returns the incoming specification unchanged and adds no type filter;
            // any other value requires TipoGrupo to equal it.
            return isTodosSelected ? specification : new AndSpecification<GruposMenu.GrupoMenu>(specification, new DirectSpecification<GruposMenu.GrupoMenu>(grupoMenu => grupoMenu.TipoGrupo.Equals(tipoGrupoMenu)));
        }
    }

    [CollectionName("OrdensMenuRapido")]
    public class OrdemMenuRapido : EntityBase, IEntityEmpresa
    {
        public OrdemMenuRapido(ObjectId empresaReferencia, IEnumerable<ItemOrdemMenuRapido> itens, ObjectId id = default)
            : base(id)
        {
            EmpresaReferencia = empresaReferencia;
            Itens = itens;
        }

        public OrdemMenuRapido()
        { }

        /// <summary>
        /// Each item pairs a menu reference with its position; Ordenar sorts by that position.
        /// </summary>
        public virtual IEnumerable<ItemOrdemMenuRapido> Itens { get; protected set; }

        public virtual ObjectId EmpresaReferencia { get; protected set; }

        public virtual OrdemMenuRapido AtualizarItens(IEnumerable<ItemOrdemMenuRapido> itens)
        {
            Itens = itens;

            return this;
        }

        public virtual OrdemMenuRapido AdicionarMenu(string menuId)
        {
            // Copies the current items into a new list, so Itens must not be null, which it is
            // after the parameterless constructor. The new entry gets order int.MaxValue, so it
            // sorts after every existing item.
            Itens = new List<ItemOrdemMenuRapido>(Itens) { ItemOrdemMenuRapido.Criar().ComOrdem(int.MaxValue).ComMenuReferencia(menuId).Build() };

            return this;
        }

        public virtual IEnumerable<MenuRapido> Ordenar(IEnumerable<MenuRapido> menus)
        {
            var ordenados = new List<MenuRapido>();

            // OrderBy is stable, so items with equal Ordem keep their stored order. For example,
            // items {A:2, B:1, C:5} with menus A and B loaded give [B, A], and C is skipped.
            foreach (var itemOrdem in Itens.OrderBy(x => x.Ordem))
            {
                var menu = menus.FirstOrDefault(x => x.Id.Equals(itemOrdem.MenuReferencia));
                if (menu != null)
                {
                    // Writes the position onto the menu instance passed in, so callers see it
                    // changed.
                    menu.AdicionarOrdem(itemOrdem.Ordem);
                    ordenados.Add(menu);
                }
            }

            // Menus with no order entry are left out of the result.
            return ordenados;
        }
    }

    public class OrdemMenuRapidoBuilder : EntityBaseFactory<OrdemMenuRapidoBuilder>
    {
        private ObjectId _empresaReferencia;
        private IEnumerable<ItemOrdemMenuRapido> _itens;

        public virtual OrdemMenuRapidoBuilder SetarEmpresaReferencia(string empresaReferencia)
        {
            // If parsing fails, the reference stays ObjectId.Empty and no error is raised.
            ObjectId.TryParse(empresaReferencia, out _empresaReferencia);

            return this;
        }

        public virtual OrdemMenuRapidoBuilder SetarItens(IEnumerable<ItemOrdemMenuRapido> itens)
        {
            _itens = itens;

            return this;
        }

        public virtual OrdemMenuRapido Criar()
        {
            // Id comes from the base factory and stays default unless set there.
            return new OrdemMenuRapido(_empresaReferencia, _itens, Id);
        }
    }

    public class Predefinicao : IfoodOptionGroupMenuRapido
    {
        public Predefinicao(ObjectId produtoEmpresaReferencia, string idIfood, ObjectId id = default)
            : base(produtoEmpresaReferencia, idIfood, id)
        { }

        public Predefinicao()
        { }
    }

    [CollectionName("PredefinicoesMenuRapido")]
    public class PredefinicaoMenuRapido : EntityBase
    {
        public PredefinicaoMenuRapido(string descricao)
        {
            Descricao = descricao;
            // Unlike the parameterless constructor, this one always assigns a fresh ObjectId.
            Id = ObjectId.GenerateNewId();
        }

        public PredefinicaoMenuRapido()
        { }

        [UniqueProperty("Descricao")]
        public virtual string Descricao { get; protected set; }

        public static PredefinicaoMenuRapido Criar(string descricao)
        {
            return new PredefinicaoMenuRapido(descricao);
        }
    }
}
