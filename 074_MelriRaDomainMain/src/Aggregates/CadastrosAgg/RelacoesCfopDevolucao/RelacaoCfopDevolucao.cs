/*
 * Stores, in the RelacoesCfopDevolucao collection, a company-scoped pair that links an origin
 * OperacaoFiscal to a destination OperacaoFiscal. The full constructor validates its inputs,
 * assigns the three properties, and then adds the words of both CFOP descriptions as search
 * information.
 */
using System;
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesCfopDevolucao
{
    [CollectionName("RelacoesCfopDevolucao")]
    public class RelacaoCfopDevolucao : Entity, IEntityEmpresa
    {
        public RelacaoCfopDevolucao(ObjectId empresaReferencia, OperacaoFiscal operacaoFiscalOrigem, OperacaoFiscal operacaoFiscalDestino, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(ativo, versao, id)
        {
            // A default ObjectId counts as missing, so a relation can never be built without a
            // company reference.
            AssertionConcern.AssertArgumentFalse(empresaReferencia.IsDefaultOrEmpty(), string.Format(Messages.exception_NaoPodeSerNulo, "EmpresaReferencia", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(operacaoFiscalOrigem, string.Format(Messages.exception_NaoPodeSerNulo, "OperacaoFiscalOrigem", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(operacaoFiscalDestino, string.Format(Messages.exception_NaoPodeSerNulo, "OperacaoFiscalDestino", GetType().Name));
            EmpresaReferencia = empresaReferencia;
            OperacaoFiscalOrigem = operacaoFiscalOrigem;
            OperacaoFiscalDestino = operacaoFiscalDestino;

            // This runs after the null assertions because it dereferences both operations. Cfop
            // and Descricao must also be non-null. Split() with no arguments breaks on whitespace,
            // so a description such as "Venda de mercadoria" adds three search terms.
            this.AdicionarInformacaoPesquisa(operacaoFiscalOrigem.Cfop.Descricao.Split());
            this.AdicionarInformacaoPesquisa(operacaoFiscalDestino.Cfop.Descricao.Split());
        }

        /// <summary>
        /// Runs no validation and adds no search information. All properties stay at their default
        /// values.
        /// </summary>
        public RelacaoCfopDevolucao()
        {
        }

        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual OperacaoFiscal OperacaoFiscalOrigem { get; protected set; }
        public virtual OperacaoFiscal OperacaoFiscalDestino { get; protected set; }
    }
}
