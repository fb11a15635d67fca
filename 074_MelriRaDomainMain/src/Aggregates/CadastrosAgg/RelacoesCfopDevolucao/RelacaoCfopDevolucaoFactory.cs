/*
 * Fluent builder for RelacaoCfopDevolucao. Each setter stores one value and returns the same
 * instance, so calls can be chained in any order. Criar passes the stored values, plus the Ativo,
 * Versao and Id kept by the base factory, to the validating constructor. A company or operation
 * that was never set therefore fails there.
 */
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesCfopDevolucao
{
    public class RelacaoCfopDevolucaoFactory : FactoryEntityBase<RelacaoCfopDevolucaoFactory>
    {
        private ObjectId _empresaReferencia;
        private OperacaoFiscal _operacaoFiscalOrigem;
        private OperacaoFiscal _operacaoFiscalDestino;

        public virtual RelacaoCfopDevolucaoFactory SetarEmpresaReferencia(ObjectId empresaReferencia)
        {
            _empresaReferencia = empresaReferencia;
            return this;
        }
        public virtual RelacaoCfopDevolucaoFactory SetarOperacaoFiscalOrigem(OperacaoFiscal operacaoFiscalOrigem)
        {
            _operacaoFiscalOrigem = operacaoFiscalOrigem;
            return this;
        }
        public virtual RelacaoCfopDevolucaoFactory SetarOperacaoFiscalDestino(OperacaoFiscal operacaoFiscalDestino)
        {
            _operacaoFiscalDestino = operacaoFiscalDestino;
            return this;
        }

        /// <summary>
        /// Each call builds a new entity from the current state, so one factory can produce several
        /// relations.
        /// </summary>
        public virtual RelacaoCfopDevolucao Criar()
        {
            return new RelacaoCfopDevolucao(_empresaReferencia,
                _operacaoFiscalOrigem,
                _operacaoFiscalDestino, Ativo, Versao, Id);
        }
    }
}
