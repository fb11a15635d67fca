/*
 * Models a product line item on an auxiliary movement document. It adds weights, a stock movement,
 * a state tax percentage, IPI and a reform-tax percentage to the base item. The tax objects are
 * kept in private fields and are bound to this item through SetarItem each time Percentual or IPI
 * is read, so a caller always gets a calculator tied to the item's current values. SomarImpostos
 * zeroes the tax values, binds each non-null tax object, then lets the base class total them.
 * Returned goods go through SetarQuantidadeDevolvida, which lowers the quantity, adjusts the stock
 * movement quantities and cancels the item once nothing remains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasCreditoPresumido;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using IPercentual = MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces.IPercentual;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public abstract class ItemDocumentoAuxiliarProduto : ItemDocumentoAuxiliar, IItemDocumentoAuxiliarProduto
    {
        private IIPI _iPI;
        private IPercentual _percentual;

        #region Properties

        public virtual EstoqueMovimentacao EstoqueMovimentacao { get; protected set; }
        public virtual decimal PesoBruto { get; protected set; }
        public virtual decimal PesoLiquido { get; protected set; }

        /// <summary>
        /// Each total weight is the unit weight times the quantity: quantity 3 and PesoBruto 2.5
        /// give 7.5.
        /// </summary>
        public virtual decimal TotalPesoBruto => Quantidade * PesoBruto;
        public virtual decimal TotalPesoLiquido => Quantidade * PesoLiquido;

        /// <summary>
        /// Reads through Percentual, so a percentage must already be set; the getter binds and
        /// returns _percentual without a null check.
        /// </summary>
        public override Tributacao Tributacao
            => Percentual.SituacaoTributaria.Tipo;

        public override decimal Aliquota
        {
            get
            {
                // A percentage that does not implement IPercentualTributado carries no ICMS rate,
                // so the rate is zero.
                var possuiPercentual = Percentual.To<IPercentualTributado>();

                return possuiPercentual == null ? decimal.Zero : possuiPercentual.PercentualIcms;
            }
        }

        public virtual bool CanceladoPorDevolucao { get; set; }

        public override decimal ValorParaCalculoBaseImposto
        {
            get
            {
                var valorIpi = decimal.Zero;
                // IPI joins the tax base only for these three movement types and only when the
                // operation is flagged as final consumer. In every other case the base stays as
                // the base class computes it.
                if ((TipoMovimentacao == TipoMovimentacao.Saida
                     || TipoMovimentacao == TipoMovimentacao.Entrada
                     || TipoMovimentacao == TipoMovimentacao.EntradaPropria)
                    && IndicadorOperacaoConsumidorFinal.IsNotNull()
                    && IndicadorOperacaoConsumidorFinal.Is<ConsumidorFinal>())
                {
                    valorIpi = ValorIpi;
                }

                return base.ValorParaCalculoBaseImposto + valorIpi;
            }
        }

        /// <summary>
        /// Unlike the regular base, the ST base always adds IPI, whatever the movement type or
        /// consumer indicator.
        /// </summary>
        public override decimal ValorParaCalculoBaseImpostoSt => base.ValorParaCalculoBaseImpostoSt + ValorIpi;

        protected virtual decimal ValorIpi
        {
            get
            {
                // Binds the IPI without adding the tax, unlike the IPI getter. An IPI object that
                // does not implement IValor adds zero.
                _iPI.SetarItemSemAdicionarImposto(this);

                var valor = _iPI.To<IValor>();
                if (valor == null)
                    return 0;

                return valor.Valor;
            }
        }

        public virtual IPercentual Percentual
        {
            get
            {
                // Binding on every read keeps the percentage computing against this item's current
                // values.
                _percentual.SetarItem(this);

                return _percentual;
            }
            protected set { _percentual = value; }
        }

        public virtual IIPI IPI
        {
            get
            {
                _iPI.SetarItem(this);

                return _iPI;
            }
            protected set { _iPI = value; }
        }

        public virtual void SetarQuantidadeDevolvida(Estoque estoque)
        {
            // The stock argument carries the returned quantity. With 10 sold and 4 returned, 6
            // remains and becomes the new item quantity.
            var desFazerQuantidade = Quantidade - estoque.Quantidade;
            this.Quantidade = desFazerQuantidade;

            foreach (var estoqueAjustado in estoque.Quantidades)
            {
                // An adjusted stock entry with zero quantity removes its reference from the
                // movement's quantities and items. A non-zero entry decrements the matching
                // quantity in place and keeps all items.
                var estoqueMovimentacao = estoqueAjustado.Quantidade.Equals(decimal.Zero)
                    ? this.EstoqueMovimentacao?.Quantidades?.Where(q =>
                        !estoqueAjustado.EstoqueReferencia.Equals(q.EstoqueReferencia)).ToListEmptyWhenNull()
                    : RetornarQuantidades(estoqueAjustado, this.EstoqueMovimentacao?.Quantidades);

                var estoqueItemEstoque = estoqueAjustado.Quantidade.Equals(decimal.Zero)
                    ? this.EstoqueMovimentacao?.To<EstoqueBaseMovimentacao>()?.Itens?.Where(q =>
                        !estoqueAjustado.EstoqueReferencia.Equals(q.Id)).ToListEmptyWhenNull()
                    : this.EstoqueMovimentacao?.To<EstoqueBaseMovimentacao>()?.Itens;

                // Runs once for each adjusted stock entry and always passes the remaining item
                // quantity.
                this.EstoqueMovimentacao.SetarQuantidades(estoqueMovimentacao, estoqueItemEstoque, desFazerQuantidade);
            }

            // A full return leaves zero, which cancels the item and marks the cancellation as
            // caused by the return.
            if (desFazerQuantidade.Equals(decimal.Zero))
            {
                this.Cancelado = true;
                this.CanceladoPorDevolucao = true;
            }
        }

        public virtual IEnumerable<EstoqueQuantidade> RetornarQuantidades(EstoqueQuantidade estoqueMovimentacao,
            IEnumerable<EstoqueQuantidade> estoquesQuantidade)
        {
            // Decrements only the first entry whose reference matches. It changes that entry
            // inside the given collection and returns the same collection.
            estoquesQuantidade?.FirstOrDefault(q => q.EstoqueReferencia.Equals(estoqueMovimentacao.EstoqueReferencia))
                    .DecrementarQuantidade(estoqueMovimentacao.Quantidade);

            return estoquesQuantidade;
        }

        public virtual string CodigoEspecificadorSubstituicaoTributaria { get; protected set; }

        public virtual void AtualizarCodigoEspecificadorSubstituicaoTributaria(
            string codigoEspecificadorSubstituicaoTributaria)
            => this.CodigoEspecificadorSubstituicaoTributaria =
                codigoEspecificadorSubstituicaoTributaria.IsEmptyUseNull();


        public virtual bool DescontarValorIcmsDesonerado { get; protected set; }

        public virtual FormulaDifal FormulaDifal { get; protected set; }

        public virtual FormulaCreditoPresumido FormulaCreditoPresumido { get; protected set; }

        #endregion
        #region Actions

        public virtual void SetarPercentual(Percentual percentual)
        {
            _percentual = percentual;
        }

        public virtual void SetarPercentualReformaTributaria(IPercentualReformaTributaria percentualReformaTributaria)
        {
            _percentualReformaTributaria = percentualReformaTributaria;
        }

        protected override decimal SomarImpostos()
        {
            // Zeroing first keeps values from an earlier calculation out of the new sum.
            this.ZerarValoresImpostos();

            if (this._iPI != null)
                this._iPI.SetarItem(this);

            if (this._percentual != null)
                this._percentual.SetarItem(this);

            if (_percentualReformaTributaria != null)
                _percentualReformaTributaria.SetarItem(this);

            return base.SomarImpostos();
        }

        #endregion

        #region Constructors

        public ItemDocumentoAuxiliarProduto()
        {
            this.SetarCalculosVazios();
        }

        #endregion
    }
}
