/*
 * Stored form of a federal tax setup: a description plus ObjectId references to one IPI record and
 * one PIS/COFINS record, in a collection labelled TributacoesFederal. The full constructor
 * validates its input and registers the description's words as search information. Criar rebuilds
 * the rich TributacaoFederal by looking up the referenced records in collections the caller
 * supplies.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal
{
    [CollectionName("TributacoesFederal")]
    public class TributacaoFederalPersistencia : Entity, IDescricao
    {
        public TributacaoFederalPersistencia(string descricao, ObjectId tributacaoIpiReferencia, ObjectId tributacaoPisCofinsReferencia, bool ativo = true, System.TimeSpan versao = default(System.TimeSpan), ObjectId id = default(ObjectId))
            : base(ativo, versao, id)
        {
            // All three checks run before any property is set. The description must have at least
            // one character, and both references must be neither default nor empty.
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, nameof(Descricao), GetType()
                .Name));
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(tributacaoIpiReferencia), string.Format(Messages.exception_Invalido, "TributacaoIPI", GetType()
                .Name));
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(tributacaoPisCofinsReferencia), string.Format(Messages.exception_Invalido, "TributacaoPISCOFINS", GetType()
                .Name));
            Descricao = descricao;
            TributacaoIpiReferencia = tributacaoIpiReferencia;
            TributacaoPisCofinsReferencia = tributacaoPisCofinsReferencia;
            // An empty char array makes Split break on whitespace, so "Regime Normal" adds the
            // words "Regime" and "Normal".
            this.AdicionarInformacaoPesquisa(this
                .Descricao.Split(new char[0]));
        }
        private string descricao;
        public virtual string Descricao
        {
            get
            {
                return descricao;
            }
            protected set
            {
                descricao = value;
            }
        }
        private ObjectId tributacaoIpiReferencia;
        public virtual ObjectId TributacaoIpiReferencia
        {
            get
            {
                return tributacaoIpiReferencia;
            }
            protected set
            {
                tributacaoIpiReferencia = value;
            }
        }
        private ObjectId tributacaoPisCofinsReferencia;
        public virtual ObjectId TributacaoPisCofinsReferencia
        {
            get
            {
                return tributacaoPisCofinsReferencia;
            }
            protected set
            {
                tributacaoPisCofinsReferencia = value;
            }
        }
        /// <summary>
        /// Matches each reference against the Id of the supplied entities and takes the first hit.
        /// When none matches, FirstOrDefault yields null, and the result holds no object for that
        /// tax. Both sequences must be non-null, since FirstOrDefault is called on them directly.
        /// </summary>
        public virtual TributacaoFederal Criar(IEnumerable<TributacaoIPI> tributacoesIpi, IEnumerable<TributacaoPISCOFINS> tributacoesPisCofins)
        {
            return
                new TributacaoFederal(Descricao, tributacoesIpi.FirstOrDefault((TributacaoIPI a) =>
                    a.Id.Equals(
                        TributacaoIpiReferencia)), tributacoesPisCofins.FirstOrDefault((TributacaoPISCOFINS a) =>
                            a.Id.Equals(
                                TributacaoPisCofinsReferencia)), Ativo, this
                    .Versao, Id);
        }
        /// <summary>
        /// Performs no validation, leaving every field at its default.
        /// </summary>
        public TributacaoFederalPersistencia()
        {
        }
    }
}
