using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsFOP;

using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal
{
    /// <summary>
    /// This is a fluent builder for OperacaoFiscal. Each setter returns the same instance so calls
    /// can be chained. Any flag that is not set stays false.
    /// </summary>
    public class OperacaoFiscalFactory : FactoryEntityBase<OperacaoFiscalFactory>
    {
        private CFOP cfop;
        private string codigoContabil;
        private bool movimentaEstoque;
        private bool movimentaFinanceiro;
        private bool compoeTotalNota;
        private bool geraCreditoPisCofins;
        private bool geraComissao;

        /// <summary>
        /// Seta o codigo do cfop
        /// </summary>
        public virtual OperacaoFiscalFactory SetarCodigoCFOP(int codigoCfop)
        {
            // Looks up the CFOP by its numeric code. Criar passes the looked-up value on, and the
            // entity's constructor rejects a null CFOP.
            cfop = (CFOP)CFOPValueObjectService.ObterPorCodigo(codigoCfop);
            return this;
        }

        /// <summary>
        /// Seta o codigo contabil operação fiscal
        /// </summary>
        public virtual OperacaoFiscalFactory SetarCodigoContabil(string codigoContabil)
        {
            // The code is stored as given, with no validation.
            this.codigoContabil = codigoContabil;
            return this;
        }

        /// <summary>
        /// Seta se a operação fiscal movimenta estoque
        /// </summary>
        public virtual OperacaoFiscalFactory SetarMovimentaEstoque(bool movimentaEstoque)
        {
            this.movimentaEstoque = movimentaEstoque;
            return this;
        }

        /// <summary>
        /// Seta se a operação fiscal movimenta financeiro
        /// </summary>
        public virtual OperacaoFiscalFactory SetarMovimentaFinanceiro(bool movimentaFinanceiro)
        {
            this.movimentaFinanceiro = movimentaFinanceiro;
            return this;
        }
        /// <summary>
        /// Seta se a operação fiscal compoe total da nota
        /// </summary>
        public virtual OperacaoFiscalFactory SetarCompoeTotalNota(bool compoeTotalNota)
        {
            this.compoeTotalNota = compoeTotalNota;
            return this;
        }
        
        /// <summary>
        /// Seta se a operação fiscal gera crédito de PIS e COFINS
        /// </summary>
        public virtual OperacaoFiscalFactory SetarGeraCreditoPisCofins(bool geraCreditoPisCofins)
        {
            this.geraCreditoPisCofins = geraCreditoPisCofins;
            return this;
        }

        /// <summary>
        /// Seta se a operação gera comissão de venda.
        /// </summary>
        public virtual OperacaoFiscalFactory SetarGeraComissao(bool geraComissao)
        {
            this.geraComissao = geraComissao;
            return this;
        }

        /// <summary>
        /// Cria uma nova operação fiscal
        /// </summary>
        public virtual OperacaoFiscal Criar()
        {
            // Ativo, Versao and Id come from the base factory. Setter order does not matter,
            // because all values are read only at this point.
            return new OperacaoFiscal(cfop, codigoContabil, movimentaEstoque, movimentaFinanceiro, compoeTotalNota, geraCreditoPisCofins, geraComissao,
                Ativo, Versao, Id);
        }
    }
}
