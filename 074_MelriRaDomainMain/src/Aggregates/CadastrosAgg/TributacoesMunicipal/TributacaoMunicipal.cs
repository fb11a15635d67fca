/*
 * Represents a municipal taxation entry, stored in the "TributacoesMunicipal" collection, that
 * ties a description to an ISS value and a municipality. The validating constructor passes the
 * activity flag, version and id to the inherited Ativar and checks its arguments. It then stores
 * them, registers the description's words for search and finally derives Hash from a ChavePaf
 * built over the finished instance. RecriarChavePaf and the ValidarChavePaf overloads recompute
 * that hash later, and ChavePafValida reports whether the current state still matches.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal
{
    using Core;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
    using MelriRa.Infrastructure.Crosscutting.Attribute;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using MongoDB.Bson;
    using System;
    using System.Collections.Generic;
    using MelriRa.Infrastructure.Crosscutting.Validation;
    using Resources;

    [CollectionName("TributacoesMunicipal")]
    public class TributacaoMunicipal : Entity, IHash, IDescricao
    {
        #region Construtores

        public TributacaoMunicipal(string descricao, ISS iss, Municipio municipio, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
        {
            Ativar(ativo, versao, id);

            // An empty description fails this length check; there is no practical upper bound.
            AssertionConcern.AssertArgumentLength(descricao, 1, Int32.MaxValue, String.Format(Messages.exception_Invalido, "Descricao", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(iss, String.Format(Messages.exception_NaoPodeSerNulo, "Iss", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(municipio, String.Format(Messages.exception_NaoPodeSerNulo, "Municipio", GetType().Name));

            Descricao = descricao;
            Iss = iss;
            Municipio = municipio;
            // Split() with no arguments breaks on whitespace, so "ISS Centro" adds the terms "ISS"
            // and "Centro".
            AdicionarInformacaoPesquisa(Descricao.Split());

            // Runs last because ChavePaf reads this instance, so every field must already be
            // assigned when the hash is taken.
            ValidarChavePaf();
        }

        private void ValidarChavePaf()
        {
            var chavePaf = new ChavePaf<TributacaoMunicipal, ChavePafTributacaoMunicipalLayout>(this);

            Hash = chavePaf.Hash;
        }

        #endregion

        #region Propriedades Encapsuladas

        public virtual string Descricao { get; protected set; }
        public virtual ISS Iss { get; protected set; }
        public virtual Municipio Municipio { get; protected set; }

        #endregion

        #region Implementação das interfaces

        public virtual string Hash { get; protected set; }
        /// <summary>
        /// Builds a new ChavePaf on every read, so the result reflects the current field values
        /// rather than a cached answer.
        /// </summary>
        public virtual bool ChavePafValida => new ChavePaf<TributacaoMunicipal, ChavePafTributacaoMunicipalLayout>(this).IsValid;

        /// <summary>
        /// Hash is taken from the instance passed in, not from this, and is only overwritten when
        /// that instance's key is not valid.
        /// </summary>
        public virtual void ValidarChavePaf(TributacaoMunicipal tributacaoMunicipal)
        {
            var chavePaf = new ChavePaf<TributacaoMunicipal, ChavePafTributacaoMunicipalLayout>(tributacaoMunicipal);
            if (!chavePaf.IsValid)
                Hash = chavePaf.Hash;
        }

        #endregion

        #region Métodos

        public virtual void PreencherOperacaoFiscal(IEnumerable<OperacaoFiscal> operacoesFiscais)
        {
            // Needs a non-null Iss; only the validating constructor guarantees one.
            Iss.PreencherOperacaoFiscal(operacoesFiscais);
        }

        public virtual TributacaoMunicipal RecriarChavePaf()
        {
            // Returns this so the refresh can be chained, for example after fields change.
            ValidarChavePaf();

            return this;
        }

        #endregion

        #region Construtores

        /// <summary>
        /// Skips every assertion and the hash step, leaving all properties unset until something
        /// else fills them.
        /// </summary>
        public TributacaoMunicipal()
        {
        }

        #endregion
    }
}
