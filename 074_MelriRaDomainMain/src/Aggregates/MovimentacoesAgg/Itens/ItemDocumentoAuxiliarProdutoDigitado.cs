/*
 * Describes a typed product line on an auxiliary document: its stock movement, weights,
 * quantity/price conversion, ICMS and IPI settings and DIFAL and presumed-credit formulas. The tax
 * type, rate and total weights are derived from these values. Properties have protected setters,
 * so they change only through the Atualizar/Setar methods here or in subclasses. Additional
 * product information is built from the items of the stock movement.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasCreditoPresumido;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MelriRa.Infrastructure.Data.Core.Entity;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public abstract class ItemDocumentoAuxiliarProdutoDigitado : ItemDocumentoAuxiliarDigitado, IItemDocumentoAuxiliarProduto
    {     
        public ItemDocumentoAuxiliarProdutoDigitado()
        {
        }

        /// <summary>
        /// Returns an empty string unless the movement is an EstoqueBaseMovimentacao. Otherwise it
        /// joins each stock item's information with commas, skipping empty entries. The "Seriais: "
        /// prefix is added only when every item is an ItemEstoqueSerial; because All is true on an
        /// empty list, an empty list gives just "Seriais: ".
        /// </summary>
        public virtual string ObterInformacaoAdicionaisProduto(EstoqueMovimentacao estoqueMovimentacao)
        {

            if (HelperObject.IsNot<EstoqueBaseMovimentacao>(estoqueMovimentacao))
                return string.Empty;

            // The Select is lazy, so item information is gathered only when one of the joins below
            // enumerates it.
            IEnumerable<string> estoquesList = estoqueMovimentacao.To<EstoqueBaseMovimentacao>().Lista.Select(est => est.ObterInformacoesAdicionaisProduto());

            if (estoqueMovimentacao.To<EstoqueBaseMovimentacao>().Lista.All(est => est.Is<ItemEstoqueSerial>()))
                return $"Seriais: {string.Join(",", estoquesList.Where(inf => inf != string.Empty))}";

            return string.Join(",", estoquesList.Where(inf => inf != string.Empty));
        }

        /// <summary>
        /// Requires Percentual to be set, since the type is read from its situação tributária.
        /// </summary>
        public override Tributacao Tributacao => this.Percentual.SituacaoTributaria.Tipo;
        public override decimal Aliquota
        {
            get
            {
                // When the conversion yields null, the rate falls back to 0.
                IPercentualIcms percentualIcms = this.Percentual.To<IPercentualTributado>();

                if (percentualIcms is null) return 0M;

                return percentualIcms.PercentualIcms;
            }
        }

        public virtual EstoqueMovimentacao EstoqueMovimentacao { get; protected set; }
        public virtual decimal PesoBruto { get; protected set; }
        public virtual decimal PesoLiquido { get; protected set; }

        /// <summary>
        /// Gross and net totals scale the per-unit weight by quantity, e.g. quantity 3 with
        /// PesoBruto 2.5 gives 7.5.
        /// </summary>
        public virtual decimal TotalPesoBruto =>  this.Quantidade * this.PesoBruto;

        public virtual decimal TotalPesoLiquido => this.Quantidade * this.PesoLiquido;
        public virtual ConversaoQuantidadePreco ConversaoQuantidadePreco { get; protected set; }
        public virtual IPercentual Percentual { get; protected set; }
        public virtual IIPI IPI { get; protected set; }
        public virtual string CodigoEspecificadorSubstituicaoTributaria { get; protected set; }
        public virtual void AtualizarCodigoEspecificadorSubstituicaoTributaria(string codigoEspecificadorSubstituicaoTributaria) => this.CodigoEspecificadorSubstituicaoTributaria = codigoEspecificadorSubstituicaoTributaria.IsEmptyUseNull();
        public virtual bool DescontarValorIcmsDesonerado { get; protected set; }
        public  virtual FormulaDifal FormulaDifal { get; protected set; }
        public virtual FormulaCreditoPresumido FormulaCreditoPresumido { get; protected set; }

        /// <summary>
        /// Setar a configuração de Icms
        /// </summary>
        public virtual void SetarPercentual(Percentual percentual) => this.Percentual = percentual;
        /// <summary>
        /// Stores into the inherited PercentualReformaTributaria property.
        /// </summary>
        public virtual void SetarPercentualReformaTributaria(IPercentualReformaTributaria percentualReformaTributaria) => this.PercentualReformaTributaria = percentualReformaTributaria;

        /// <summary>
        /// Does nothing at this level, so the value is discarded unless a subclass overrides it.
        /// </summary>
        public virtual void AdicionarImposto(decimal valor)
        {
        }
    }
}
