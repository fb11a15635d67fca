/*
 * Defines a stored label layout tied to one company: a description, a data source, page and label
 * dimensions, and the fields to print. The validating constructor checks every argument before it
 * assigns any property. It then adds the words of the description as search terms through
 * AdicionarInformacaoPesquisa. The parameterless constructor runs no checks and leaves every
 * property at its default. Campos has a public setter, while the other properties can only be set
 * from the class or its subclasses.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensDadosEtiqueta;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Etiquetas
{
    /// <summary>
    /// The collection name is given here as a literal, so renaming the class does not change it.
    /// </summary>
    [CollectionName("EtiquetasConfiguracao")]
    public class EtiquetaConfiguracao : Entity, IEntityEmpresa
    {
        private string _descricao;
        private OrigemDadosEtiqueta _origemDados;
        private Pagina _pagina;
        private Etiqueta _etiqueta;
        private IEnumerable<CampoEtiqueta> _campos;
        private ObjectId _empresaReferencia;

        public virtual string Descricao
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _descricao;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set => _descricao = value;
        }
        public virtual OrigemDadosEtiqueta OrigemDados
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _origemDados;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set => _origemDados = value;
        }
        public virtual Pagina Pagina
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _pagina;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set => _pagina = value;
        }
        public virtual Etiqueta Etiqueta
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _etiqueta;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set => _etiqueta = value;
        }
        public virtual IEnumerable<CampoEtiqueta> Campos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _campos;
            // Because this setter is public, Campos can be replaced after construction without the
            // non-empty check that the constructor applies.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _campos = value;
        }
        public virtual ObjectId EmpresaReferencia
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _empresaReferencia;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set => _empresaReferencia = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EtiquetaConfiguracao(string descricao, OrigemDadosEtiqueta origemDado, Pagina pagina, Etiqueta etiqueta,
            IEnumerable<CampoEtiqueta> campos, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = default, ObjectId id = default)
            : base(ativo, versao, id)
        {
            // The Any check and the stored Campos both use this result, not the raw campos
            // argument, so the check runs on the same sequence that is saved.
            var camposExistentes = campos.ToListEmptyWhenNull();

            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, nameof(Descricao), GetType().Name));
            AssertionConcern.AssertArgumentNotNull(pagina, string.Format(Messages.exception_NaoPodeSerNulo, nameof(Pagina), GetType().Name));
            AssertionConcern.AssertArgumentNotNull(etiqueta, string.Format(Messages.exception_NaoPodeSerNulo, nameof(Etiqueta), GetType().Name));
            AssertionConcern.AssertArgumentNotNull(origemDado, string.Format(Messages.exception_NaoPodeSerNulo, nameof(OrigemDados), GetType().Name));
            // Requires at least one field, so a configuration with an empty field list is rejected
            // and reported with the NaoPodeSerNulo message.
            AssertionConcern.AssertArgumentTrue(camposExistentes.Any(), string.Format(Messages.exception_NaoPodeSerNulo, nameof(Campos), GetType().Name));
            // The company reference must not be default or empty according to HelperObjectId; the
            // message names it "Emitente" rather than EmpresaReferencia.
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(empresaReferencia), string.Format(Messages.exception_Invalido, "Emitente", GetType().Name));

            Descricao = descricao;
            Pagina = pagina;
            Etiqueta = etiqueta;
            Campos = camposExistentes;
            OrigemDados = origemDado;
            EmpresaReferencia = empresaReferencia;

            // This has to run after Descricao is assigned. Split() with no arguments breaks on
            // whitespace and keeps empty entries, so "Padrão" gives one term, while "Etiqueta
            // Loja" with two spaces gives three, one of them empty.
            this.AdicionarInformacaoPesquisa(Descricao.Split());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EtiquetaConfiguracao()
        {
        }
    }
}
