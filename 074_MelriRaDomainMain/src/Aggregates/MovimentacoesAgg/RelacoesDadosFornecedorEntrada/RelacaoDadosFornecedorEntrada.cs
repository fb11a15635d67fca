/*
 * Stores a mapping from a supplier's tax situation and CFOP to the tax situation and fiscal
 * operation used on entry. It is an entity marked for the RelacoesDadosFornecedorEntrada
 * collection. The full constructor rejects null parts, assigns them, and registers both CFOP codes
 * as search information. Setters are protected, so values change only within this class or its
 * subclasses.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsFOP;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesDadosFornecedorEntrada
{
    [CollectionName("RelacoesDadosFornecedorEntrada")]
    public class RelacaoDadosFornecedorEntrada : Core.Entity
    {
        public RelacaoDadosFornecedorEntrada(ISituacaoTributaria situacaoTributariaFornecedor, CFOP cfopFornecedor, ISituacaoTributaria situacaoTributariaEntrada, OperacaoFiscal operacaoFiscalEntrada, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(ativo, versao, id)
        {
            // These checks must come before the AdicionarInformacaoPesquisa calls below, which
            // dereference cfopFornecedor and OperacaoFiscalEntrada.
            AssertionConcern.AssertArgumentNotNull(situacaoTributariaFornecedor, string.Format(Messages.exception_NaoPodeSerNulo, nameof(SituacaoTributariaFornecedor), GetType().Name));
            AssertionConcern.AssertArgumentNotNull(cfopFornecedor, string.Format(Messages.exception_NaoPodeSerNulo, nameof(CfopFornecedor), GetType().Name));
            AssertionConcern.AssertArgumentNotNull(situacaoTributariaEntrada, string.Format(Messages.exception_NaoPodeSerNulo, nameof(SituacaoTributariaEntrada), GetType().Name));
            AssertionConcern.AssertArgumentNotNull(operacaoFiscalEntrada, string.Format(Messages.exception_NaoPodeSerNulo, nameof(OperacaoFiscalEntrada), GetType().Name));

            SituacaoTributariaFornecedor = situacaoTributariaFornecedor;
            CfopFornecedor = cfopFornecedor;

            SituacaoTributariaEntrada = situacaoTributariaEntrada;
            OperacaoFiscalEntrada = operacaoFiscalEntrada;

            AdicionarInformacaoPesquisa(cfopFornecedor.Codigo.ToString());
            // Searchable codes come from both sides: the supplier CFOP directly, and the entry
            // CFOP through the fiscal operation, so that operation needs a non-null Cfop.
            AdicionarInformacaoPesquisa(OperacaoFiscalEntrada.Cfop.Codigo.ToString());
        }

        /// <summary>
        /// Skips every assertion and leaves all four properties null, so an instance built this way
        /// carries no guarantee of a complete relation.
        /// </summary>
        public RelacaoDadosFornecedorEntrada()
        {
        }

        public virtual ISituacaoTributaria SituacaoTributariaFornecedor { get; protected set; }
        public virtual CFOP CfopFornecedor { get; protected set; }

        public virtual ISituacaoTributaria SituacaoTributariaEntrada { get; protected set; }
        public virtual OperacaoFiscal OperacaoFiscalEntrada { get; protected set; }
    }
}
