/*
 * Models a product item sold on a fiscal coupon, where tax status and rate come from ECF-specific
 * values instead of the base item's own ones. SubTotalR and TotalR give coupon-style totals.
 * NaoEfetivar decides whether the item may touch stock, and Efetivar checks it before handing the
 * item and its parent movement to the stock-posting factory. ObterCstIcmsEcfParaSpedFiscal turns
 * the ECF tax status into an ICMS CST code for SPED, depending on the company's tax regime.
 */
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresEscalaRelevante;
using MelriRa.Infrastructure.Crosscutting.Utils;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    /// <summary>
    /// Reports the ECF tax status and rate through the base Tributacao and Aliquota, so base code
    /// that reads those members sees the coupon values.
    /// </summary>
    public class ItemDocumentoFiscalSaidaProdutoCupomFiscal : ItemDocumentoFiscalSaidaProduto, IItemCupomFiscal
    {
        public ItemDocumentoFiscalSaidaProdutoCupomFiscal()
        {
        }

        /// <summary>
        /// Coupon subtotal: price times quantity, passed through
        /// HelperDecimal.TruncarDuasCasasDecimais, with no discount or extra charges applied.
        /// </summary>
        public virtual decimal SubTotalR => HelperDecimal.TruncarDuasCasasDecimais(PrecoUnitario * Quantidade);
        /// <summary>
        /// Subtracts the typed discount and adds the typed other expenses, both unrounded; for
        /// example a SubTotalR of 10.00 with DescontoDigitado 1.50 and OutrasDespesasDigitado 0.50
        /// gives 9.00.
        /// </summary>
        public virtual decimal TotalR => ((SubTotalR - DescontoDigitado) + OutrasDespesasDigitado);

        #region overrides

        /// <summary>
        /// The ECF values have protected setters, so only this class or subclasses assign them.
        /// </summary>
        public virtual int IndiceAliquotaEcf { get; protected set; }

        public virtual Tributacao TributacaoEcf { get; protected set; }

        public virtual decimal AliquotaEcf { get; protected set; }

        public override Tributacao Tributacao => TributacaoEcf;

        public override decimal Aliquota => AliquotaEcf;

        public override decimal TotalBruto => HelperDecimal.TruncarDuasCasasDecimais(PrecoUnitario * Quantidade);

        /// <summary>
        /// The checks run in order: no stock movement on the fiscal operation, null stock
        /// quantities, or a cancelled item each skip posting. An uncancelled item that isn't a fuel
        /// item is posted. A fuel item is posted only when its product is a GlpHistorico.
        /// </summary>
        public override bool NaoEfetivar
        {
            get
            {
                if (!OperacaoFiscal.MovimentaEstoque)
                    return true;

                if (EstoqueMovimentacao.Quantidades == null)
                    return true;

                if (Cancelado)
                    return true;

                if (!(this is IItemSaidaCombustivel))
                    return false;

                return !(Produto is GlpHistorico);
            }
        }

        #region Efetivar

        /// <summary>
        /// Returns without side effects when NaoEfetivar is true. Otherwise the cast of
        /// ObterMovimentacao() to Movimentacao throws InvalidCastException for any other type, and
        /// the factory needs both the movement and this item set before Criar builds the posting.
        /// </summary>
        public override void Efetivar()
        {
            if (NaoEfetivar)
                return;

            var itemDocumentoFiscalSaidaProdutoCupomFiscalFactory = FluentFactory<EfetivacaoEstoqueMovimentacaoItemDocumentoFiscalFactory>.Init();

            var movimentacao = (Movimentacao)ObterMovimentacao();
            itemDocumentoFiscalSaidaProdutoCupomFiscalFactory.SetarMovimentacao(movimentacao)
                .SetarItem(this)
                .Criar()
                .Efetivar();
        }
        #endregion

        #endregion

        #region ProdutoServicoModel encapsulation

        /// <summary>
        /// Reads Tributacao, which this class maps to TributacaoEcf. Each ECF status pair maps to a
        /// regular CST or a Simples Nacional CSOSN: T06/TST gives 60 or 500, T16/TFF gives 40 or
        /// 300, T15/TII gives 41 or 400, TNN gives 0 or 102.
        /// </summary>
        public virtual int ObterCstIcmsEcfParaSpedFiscal(RegimeTributario regimeTributario)
        {
            var tributacaoParaIcms = Tributacao;

            // SimplesNacional, SimplesNacionalMei and SimplesNacionalMe all count as Simples
            // Nacional; any other regime, or null, takes the regular codes.
            var optanteSimplesNacional = regimeTributario is SimplesNacional
                || regimeTributario is SimplesNacionalMei
                || regimeTributario is SimplesNacionalMe;

            switch (tributacaoParaIcms)
            {
                case Tributacao.T06:
                case Tributacao.TST:
                    if (optanteSimplesNacional)
                        return 500;

                    return 60;
                case Tributacao.T16:
                case Tributacao.TFF:
                    if (optanteSimplesNacional)
                        return 300;

                    return 40;
                case Tributacao.T15:
                case Tributacao.TII:
                    if (optanteSimplesNacional)
                        return 400;

                    return 41;
                case Tributacao.TNN:
                    if (optanteSimplesNacional)
                        return 102;

                    return 0;
                default:
                    // Any other tax status has no SPED code here, so the call fails instead of
                    // returning a default.
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion
    }
}
