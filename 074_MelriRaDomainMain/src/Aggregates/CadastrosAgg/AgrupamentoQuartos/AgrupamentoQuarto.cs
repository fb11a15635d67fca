/*
 * Models a grouping of rooms that belongs to one company and is stored in the AgrupamentoQuartos
 * collection. It holds the room numbers, price periods, weekday flags, minimum stay and linked
 * products or services. The full constructor fails on a missing company reference, copies the
 * values and keeps two views of the items: the full objects in a private field and only their Ids
 * in Itens. An object built with the parameterless constructor has no item objects until
 * PreencherProdutos supplies them. Words from the description and the portal code are registered
 * as search terms.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.AgrupamentoQuartos
{
    using System.Linq;
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Resources;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Attribute;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Validation;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using MongoDB.Bson;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using System.Collections.Generic;
    using System;

    /// <summary>
    /// Agrupamento de quartos de empresças de pousadas
    /// </summary>
    [CollectionName("AgrupamentoQuartos")]
    public class AgrupamentoQuarto : Entity, IEntityEmpresa
    {
        /// <summary>
        /// Full item objects, reachable only through GetProdutoServicoEmpresa; null until the full
        /// constructor or PreencherProdutos sets them.
        /// </summary>
        private IEnumerable<ProdutoServicoEmpresa> _produtosServicoEmpresa;

        public virtual ObjectId EmpresaReferencia { get; protected set; }

        public virtual string Descricao { get; set; }

        public virtual bool Segunda { get; set; }

        public virtual bool Terca { get; set; }

        public virtual bool Quarta { get; set; }

        public virtual bool Quinta { get; set; }
        
        public virtual bool Sexta { get; set; }

        public virtual bool Sabado { get; set; }

        public virtual bool Domingo { get; set; }

        public virtual string CodigoQuartoPortalHunit { get; set; }

        public virtual int EstadiaMinima { get; set; }

        public virtual IEnumerable<int> Quartos { get; set; }

        public virtual IEnumerable<PeriodoPrecoQuarto> PeriodoPrecoQuartos { get; set; }

        /// <summary>
        /// Ids of the linked items, projected from the objects given to the full constructor.
        /// </summary>
        public virtual IEnumerable<ObjectId> Itens { get; set; }

        /// <summary>
        /// Replaces the held item objects but leaves Itens as it is, so the caller must pass
        /// objects that match those Ids to keep both views in step.
        /// </summary>
        public virtual void PreencherProdutos(IEnumerable<ProdutoServicoEmpresa> produtosServicoEmpresa)
        {
            _produtosServicoEmpresa = produtosServicoEmpresa;
        }

        public virtual IEnumerable<ProdutoServicoEmpresa> GetProdutoServicoEmpresa()
        {
            return _produtosServicoEmpresa;
        }

        /// <summary>
        /// Construtor padrão para framework.
        /// </summary>
        public AgrupamentoQuarto()
        {

        }

        public AgrupamentoQuarto(ObjectId empresaReferencia, string descricao, IEnumerable<int> quartos, IEnumerable<PeriodoPrecoQuarto> periodoPrecoQuartos, bool segunda, bool terca, bool quarta, bool quinta, bool sexta,
            bool sabado, bool domingo, string codigoQuartoPortalHunit, int estadiaMinima, IEnumerable<ProdutoServicoEmpresa> itens, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(ativo, versao, id)
        {
            // A default or empty company reference fails this assertion before any property is
            // assigned.
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(empresaReferencia), string.Format(Messages.exception_NaoPodeSerNulo, "EmpresaReferencia", GetType().Name));

            EmpresaReferencia = empresaReferencia;
            Descricao = descricao;
            Segunda = segunda;
            Terca = terca;
            Quarta = quarta;
            Quinta = quinta;
            Sexta = sexta;
            Sabado = sabado;
            Domingo = domingo;
            Quartos = quartos;
            PeriodoPrecoQuartos = periodoPrecoQuartos;
            CodigoQuartoPortalHunit = codigoQuartoPortalHunit;
            EstadiaMinima = estadiaMinima;
            _produtosServicoEmpresa = itens;
            // Select is lazy, so Itens is a deferred projection over the same sequence that was
            // passed in. A null itens makes this line throw.
            Itens = itens.Select(x => x.Id);

            // Split with no arguments breaks the text on whitespace, so each word becomes a search
            // term. For example, "Suite Luxo" adds "Suite" and "Luxo".
            AdicionarInformacaoPesquisa(HelperString.ToStringEmptyWhenNull(Descricao).Split());
            AdicionarInformacaoPesquisa(HelperString.ToStringEmptyWhenNull(CodigoQuartoPortalHunit).Split());     
        }
    }
}
