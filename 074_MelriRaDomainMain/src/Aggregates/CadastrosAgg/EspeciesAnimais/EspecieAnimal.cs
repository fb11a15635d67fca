/*
 * Builds animal-species entities with a fluent builder: Criar returns a blank instance, the Com
 * methods set its fields, and Build passes them to the checking constructor, which returns a new
 * entity. The description's whitespace-separated words become search entries, added on Build and
 * rebuilt on demand by RecriarInformacaoPesquisa.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.EspeciesAnimais
{
    [CollectionName("EspecieAnimal")]
    public class EspecieAnimal : Entity
    {
        /// <summary> Construtor </summary>
        private EspecieAnimal()
        {
        }

        private EspecieAnimal(string descricao,
                              bool ativo = true,
                              TimeSpan versao = new TimeSpan(),
                              ObjectId id = new ObjectId())
            : base(ativo, versao, id)
        {
            // Requires a description of at least one character; Build without a prior ComDescricao
            // reaches this check.
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Descricao", GetType().Name));
            Descricao = descricao;
            AdicionarInformacaoPesquisa();
        }

        public virtual string Descricao { get; protected set; }

        public virtual void AdicionarInformacaoPesquisa()
        {
            // Split with no arguments breaks on whitespace, so "Gado de corte" yields three
            // entries.
            base.AdicionarInformacaoPesquisa(Descricao.Split());
        }

        public virtual void RecriarInformacaoPesquisa()
        {
            // Clears first so the entries follow the current Descricao, for example after
            // ComDescricao changed it.
            LimparInformacoesPesquisa();
            AdicionarInformacaoPesquisa();
        }

        public static EspecieAnimal Criar()
        {
            return new EspecieAnimal();
        }

        public virtual EspecieAnimal ComId(string id)
        {
            ObjectId objId;
            // The parse result is ignored: Id is assigned either way, so an unreadable string does
            // not throw here.
            ObjectId.TryParse(id, out objId);
            Id = objId;
            return this;
        }

        public virtual EspecieAnimal ComVersao(TimeSpan versao)
        {
            Versao = versao;
            return this;
        }

        public virtual EspecieAnimal ComAtivo(bool ativo)
        {
            Ativo = ativo;
            return this;
        }

        public virtual EspecieAnimal ComDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        public virtual EspecieAnimal Build()
        {
            return new EspecieAnimal(Descricao, Ativo, Versao, Id);
        }
    }
}
