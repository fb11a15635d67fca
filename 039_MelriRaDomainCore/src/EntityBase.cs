using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MongoDB.Bson;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Core
{
    /// <summary>
    /// Entidade básica herdada por todas as demais entidades do projeto ou outros projetos de referência (pela definição da interface).
    /// </summary>
    public abstract class EntityBase : IEntity<ObjectId>, IEntityBase
    {
        /// <summary>
        /// Lista de informações de pesquisa.
        /// </summary>
        private IList<string> listaInformacaoPesquisa;

        /// <summary>
        /// Armazena o identificador único da Entidade.
        /// </summary>
        private ObjectId id;

        /// <summary>
        /// Construtor da entidade.
        /// </summary>
        /// <param name="id">Identificador único da Entidade.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected EntityBase(ObjectId id = new ObjectId())
        {
            this.listaInformacaoPesquisa = new List<string>();
            // A default (empty) ObjectId means no id was given, so a new one is generated; callers
            // can never end up with an empty Id.
            this.Id = id.IsDefaultOrEmpty() ? ObjectId.GenerateNewId() : id;
        }

        /// <summary>
        /// Propriedade que armazena o identificador único da entidade.
        /// </summary>
        public virtual ObjectId Id
        {
            get { return this.id; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { this.id = value; }
        }

        /// <summary>
        /// Propriedade que indica a data de inclusão.
        /// </summary>
        public virtual DateTime DataInclusao
        {
            // The creation time comes from the timestamp inside the ObjectId, so it is fixed when
            // the Id is set and changes if Id is replaced.
            get { return TimeZoneInfo.ConvertTime(this.Id.CreationTime, TimeZoneInfo.Local); }
        }

        /// <summary>
        /// Propriedade que informa as regras de indexação para a entidade.
        /// </summary>
        [Infrastructure.Crosscutting.Attribute.IndexAttribute(nameof(InformacoesPesquisa))]
        public virtual IReadOnlyCollection<string> InformacoesPesquisa
        {
            get
            {
                return this.listaInformacaoPesquisa.ToListEmptyWhenNull();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                if (value.IsNull())
                {
                    return;
                }

                // A null assignment is ignored and keeps the current list, so clearing must go
                // through LimparInformacoesPesquisa.
                this.listaInformacaoPesquisa = value.ToListEmptyWhenNull();
            }
        }

        /// <summary>
        /// Método para adicionar a informação de pesquisa.
        /// </summary>
        /// <param name="informacao">Informação de pesquisa.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void AdicionarInformacaoPesquisa(string informacao)
        {
            if (string.IsNullOrWhiteSpace(informacao))
            {
                return;
            }

            // Terms are stored without accents and in lowercase, so "São" and "sao" become the
            // same entry.
            var informacaoTratada = informacao.RemoveDiacritics().ToLower();
            // The check runs again after normalizing, in case stripping the accents leaves only
            // blank characters.
            if (string.IsNullOrWhiteSpace(informacaoTratada))
            {
                return;
            }

            // Terms are compared after normalizing, which keeps the list free of duplicates.
            if (this.listaInformacaoPesquisa.Any(x => x.Equals(informacaoTratada)))
            {
                return;
            }

            this.listaInformacaoPesquisa.Add(informacaoTratada);
        }

        /// <summary>
        /// Método para adicionar informação de pesquisa.
        /// </summary>
        /// <param name="informacoes">Informações de pesquisa.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void AdicionarInformacaoPesquisa(IEnumerable<string> informacoes)
        {
            // A null sequence is treated as empty; each item goes through the single-term rules,
            // including duplicate filtering.
            var informacoesTratadas = informacoes.ToListEmptyWhenNull();

            if (!informacoesTratadas.Any())
            {
                return;
            }

            foreach (var informacao in informacoesTratadas)
            {
                this.AdicionarInformacaoPesquisa(informacao);
            }
        }

        /// <summary>
        /// Método para remover informação de pesquisa.
        /// </summary>
        /// <param name="informacoes">Informações de pesquisa.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void RemoverInformacaoPesquisa(params string[] informacoes)
        {
            var informacoesTratadas = informacoes.ToListEmptyWhenNull();

            if (!informacoesTratadas.Any())
            {
                return;
            }

            foreach (var informacao in informacoesTratadas)
            {
                // Unlike adding, whitespace-only terms are not skipped here, but they are never
                // stored, so removing them changes nothing.
                if (string.IsNullOrEmpty(informacao))
                {
                    continue;
                }

                // The same normalization as when adding, so removal matches the stored form.
                var informacaoTratada = informacao.RemoveDiacritics().ToLower();
                // Each term is stored only once, so removing its first occurrence takes it out
                // completely.
                this.listaInformacaoPesquisa.Remove(informacaoTratada);
            }
        }

        /// <summary>
        /// Método para resetar os dados de pesquisa.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void LimparInformacoesPesquisa()
        {
            // A new list is assigned instead of clearing the old one, so a list handed out earlier
            // through the setter is left unchanged.
            this.listaInformacaoPesquisa = new List<string>();
        }

        /// <summary>
        /// Implementação da interface para visitation.
        /// </summary>
        /// <param name="visitor">Interface para visitar.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Visit(IVisitor visitor)
        {
            // Double dispatch: the visitor receives this instance as EntityBase.
            visitor.Visit(this);
        }
    }
}
