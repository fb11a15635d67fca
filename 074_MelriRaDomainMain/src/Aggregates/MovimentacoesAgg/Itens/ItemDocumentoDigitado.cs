/*
 * Abstract base for typed document line items that adds freight, insurance, fiscal operation, PIS,
 * COFINS, the tax-reform percentage and segmentation to ItemDigitado. The constructor forwards the
 * common values to the base, then sets freight and insurance through virtual setters and stores
 * the tax objects. The PIS, COFINS and tax-reform getters call SetarItem(this) on the stored
 * object at every read, linking it back to this item. Tax type and rate stay abstract, and both
 * tax base values default to zero.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Validation.Extension;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public abstract class ItemDocumentoDigitado : ItemDigitado, IItemDocumentoAuxiliar
    {
        #region Construtores

        /// <summary>
        /// Frete and seguro are not passed to the base; they are applied afterwards through
        /// SetarFrete and SetarSeguro. Because these are virtual, a subclass override runs here,
        /// before that subclass's own constructor body.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Refactor it if possible.")]
        protected ItemDocumentoDigitado(decimal quantidade, decimal precoUnitario, decimal descontoDigitado, decimal descontoProporcional, decimal outrasDespesasDigitado, decimal outrasDespesasProporcional, DateTime dataHora, string observacao, ProdutoServicoHistorico produtoServico, ObjectId produtoServicoEmpresaReferencia, NCMNBS ncmNbs, decimal frete, decimal seguro, decimal total, decimal totalBruto, bool cancelado, string observacaoDigitada, IEnumerable<Autorizacao> autorizacoes, IPISCOFINS pis, IPISCOFINS cofins, string numeroPedidoCompra, string numeroItemPedidoCompra, PessoaHistorico empresa, PessoaHistorico destinatario, IPercentualReformaTributaria percentualReformaTributaria, Segmentacao segmentacao)
            : base(quantidade, precoUnitario, descontoDigitado, descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional, dataHora, observacao, produtoServico, produtoServicoEmpresaReferencia, ncmNbs, total, totalBruto, cancelado, observacaoDigitada, autorizacoes, numeroPedidoCompra, numeroItemPedidoCompra, empresa, destinatario)
        {
            SetarFrete(frete);
            SetarSeguro(seguro);
            PIS = pis;
            COFINS = cofins;
            PercentualReformaTributaria = percentualReformaTributaria;
            // OperacaoFiscal is not set here; subclasses assign it or callers use
            // SetarOperacaoFiscal.
            Segmentacao = segmentacao;
        }

        /// <summary>
        /// Leaves PIS, COFINS and the tax-reform percentage null, and the getters return null
        /// without calling SetarItem.
        /// </summary>
        public ItemDocumentoDigitado()
        {
        }
        #endregion

        #region Propriedades

        public abstract Infrastructure.Crosscutting.Enum.Tributacao Tributacao { get; }
        public abstract decimal Aliquota { get; }

        public virtual decimal Frete { get; protected set; }

        public virtual decimal Seguro { get; protected set; }

        public virtual OperacaoFiscal OperacaoFiscal { get; protected set; }

        /// <summary>
        /// Zero unless overridden; the tax-reform base forwards to this value, so overriding only
        /// this one changes both.
        /// </summary>
        public virtual decimal ValorParaCalculoBaseImposto { get { return decimal.Zero; } }

        public virtual decimal ValorParaCalculoBaseImpostoReformaTributaria => ValorParaCalculoBaseImposto;

        public virtual decimal ValorParaCalculoBaseImpostoSt { get { return decimal.Zero; } }

        public virtual Segmentacao Segmentacao { get; protected set; }

        private IPISCOFINS pis;
        /// <summary>
        /// SetarItem is called on every read, not on assignment, so an object stored through the
        /// setter is bound to this item before a caller uses it.
        /// </summary>
        public virtual IPISCOFINS PIS
        {
            get
            {
                var pisItem = pis;
                if (pisItem != null)
                    pisItem.SetarItem(this);

                return pis;
            }
            protected set { pis = value; }
        }

        private IPISCOFINS cofins;
        public virtual IPISCOFINS COFINS
        {
            get
            {
                var cofinsItem = cofins;
                if (cofinsItem != null)
                    cofinsItem.SetarItem(this);

                return cofins;
            }
            protected set { cofins = value; }
        }

        public virtual void SetarFrete(decimal frete)
        {
            Frete = frete;
        }

        public virtual void SetarSeguro(decimal seguro)
        {
            Seguro = seguro;
        }

        public virtual void SetarOperacaoFiscal(OperacaoFiscal operacaoFiscal)
        {
            OperacaoFiscal = operacaoFiscal;
        }

        /// <summary>
        /// The field is internal, so code in the same assembly can read or replace it without the
        /// SetarItem call the property makes.
        /// </summary>
        internal IPercentualReformaTributaria percentualReformaTributaria;
        public virtual IPercentualReformaTributaria PercentualReformaTributaria
        {
            get
            {
                var percentual = percentualReformaTributaria;
                if (percentual != null)
                    percentual.SetarItem(this);

                return percentualReformaTributaria;
            }

            protected set { percentualReformaTributaria = value; }
        }
        #endregion
    }
}
