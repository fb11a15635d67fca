/*
 * Holds one company's settings for an EFD contribution tax file: the special-situation, purpose,
 * tax-incidence, credit-method, contribution-type, activity and legal-nature indicators, an IPI
 * flag, a receipt number, five gross revenue amounts and SCP identification. The full constructor
 * checks the company reference and then copies every argument into a property unchanged. The
 * parameterless constructor builds an empty instance with no checks. After construction, the
 * protected setters mean only this class or a subclass can change the values.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosFiscais
{
    /// <summary>
    /// Instances map to a MongoDB collection with this name, keyed by ObjectId values from
    /// MongoDB.Bson.
    /// </summary>
    [CollectionName("ParametrosArquivoEfdContribuicao")]
    public class ParametrosArquivoEfdContribuicao : EntityBase, IEntityEmpresa
    {
        /// <summary>
        /// If id is omitted, the default ObjectId value is passed to the base constructor, and no
        /// check here rejects it.
        /// </summary>
        public ParametrosArquivoEfdContribuicao(
            ObjectId empresaReferencia
            , IndicadorDeSituacaoEspecial indicadorDeSituacaoEspecial
            , Finalidade finalidade
            , string numeroRecibo
            , IndicadorDeIncidenciaTributaria indicadorDeIncidenciaTributaria
            , IndicadorDeMetodoDeApropriacaoDeCreditos indicadorDeMetodoDeApropriacaoDeCreditos
            , IndicadorDoTipoDeContribuicao indicadorDoTipoDeContribuicao
            , AtividadePreponderante atividadePreponderante
            , IndicadorNaturezaPessoaJuridica indicadorNaturezaPessoaJuridica
            , bool contribuinteDoIpi
            , decimal receitaBrutaNaoCumulativaTributadaNoMercadoInterno
            , decimal receitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno
            , decimal receitaBrutaNaoCumulativaExportacao
            , decimal receitaBrutaCumulativa
            , decimal receitaBrutaTotal
            , string identificacaoScp
            , string descricaoScp
            , ObjectId id = new ObjectId())
            : base(id)
        {
        
            // EmpresaReferencia is the only argument checked. A default or empty reference is
            // rejected with the exception_Invalido message, filled with the property name and this
            // class's name. Null strings, enum values and negative amounts all pass.
            AssertionConcern.AssertArgumentFalse(
                HelperObjectId.IsDefaultOrEmpty(empresaReferencia)
                , string.Format(Messages.exception_Invalido, "EmpresaReferencia", GetType().Name));

            // Assignments come after the check, so a rejected reference never yields a constructed
            // object.
            EmpresaReferencia = empresaReferencia;
            IndicadorDeSituacaoEspecial = indicadorDeSituacaoEspecial;
            Finalidade = finalidade;
            NumeroRecibo = numeroRecibo;
            IndicadorDeIncidenciaTributaria = indicadorDeIncidenciaTributaria;
            IndicadorDeMetodoDeApropriacaoDeCreditos = indicadorDeMetodoDeApropriacaoDeCreditos;
            IndicadorDoTipoDeContribuicao = indicadorDoTipoDeContribuicao;
            AtividadePreponderante = atividadePreponderante;
            IndicadorNaturezaPessoaJuridica = indicadorNaturezaPessoaJuridica;
            ContribuinteDoIpi = contribuinteDoIpi;
            ReceitaBrutaNaoCumulativaTributadaNoMercadoInterno = receitaBrutaNaoCumulativaTributadaNoMercadoInterno;
            ReceitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno = receitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno;
            ReceitaBrutaNaoCumulativaExportacao = receitaBrutaNaoCumulativaExportacao;
            ReceitaBrutaCumulativa = receitaBrutaCumulativa;
            // The total is stored as given: it is neither computed from nor checked against the
            // four revenue amounts above.
            ReceitaBrutaTotal = receitaBrutaTotal;
            IdentificacaoScp = identificacaoScp;
            DescricaoScp = descricaoScp;

        }

        /// <summary>
        /// Skips every check: all properties keep their default values, including an empty
        /// EmpresaReferencia, until they are set through the protected setters.
        /// </summary>
        public ParametrosArquivoEfdContribuicao()
        {
        }

        /// <summary>
        /// Declares an index on the company reference, the field that links each record to one
        /// company.
        /// </summary>
        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual IndicadorDeSituacaoEspecial IndicadorDeSituacaoEspecial { get; protected set; }
        public virtual Finalidade Finalidade { get; protected set; }
        /// <summary>
        /// Stored without validation, so it may be null or empty whatever Finalidade holds.
        /// </summary>
        public virtual string NumeroRecibo { get; protected set; }
        public virtual IndicadorDeIncidenciaTributaria IndicadorDeIncidenciaTributaria { get; protected set; }
        public virtual IndicadorDeMetodoDeApropriacaoDeCreditos IndicadorDeMetodoDeApropriacaoDeCreditos { get; protected set; }
        public virtual IndicadorDoTipoDeContribuicao IndicadorDoTipoDeContribuicao { get; protected set; }
        public virtual AtividadePreponderante AtividadePreponderante { get; protected set; }
        public virtual IndicadorNaturezaPessoaJuridica IndicadorNaturezaPessoaJuridica { get; protected set; }
        public virtual bool ContribuinteDoIpi { get; protected set; }
        public virtual decimal ReceitaBrutaNaoCumulativaTributadaNoMercadoInterno { get; protected set; }
        public virtual decimal ReceitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno { get; protected set; }
        public virtual decimal ReceitaBrutaNaoCumulativaExportacao { get; protected set; }
        public virtual decimal ReceitaBrutaCumulativa { get; protected set; }
        public virtual decimal ReceitaBrutaTotal { get; protected set; }
        /// <summary>
        /// Both SCP fields are stored as passed and may be null.
        /// </summary>
        public virtual string IdentificacaoScp { get; protected set; }
        public virtual string DescricaoScp { get; protected set; }
    }
}
