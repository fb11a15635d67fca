/*
 * Computes IBS, CBS and municipal IBS amounts for a document item when part of the tax is
 * deferred. Each tax amount is the calculation base times an effective rate, which is cut for
 * sales to government bodies, minus a deferred portion. The deferred portion uses the nominal rate
 * and the deferral percentage. The base comes from the item handed to SetarItem, so values
 * computed before that call, or with a null item, start from a zero base. Presumed-credit amounts
 * also depend on a tax classification lookup.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using System;
using Interfaces = MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;

public class PercentualDiferimento : PercentualReformaTributaria
    , Interfaces.IGrupoIbsCbs510
    , Interfaces.IPercentualTributado
    , Interfaces.IPercentualReformaTributaria
    , Interfaces.IPercentualIcmsProgressivo
    , Interfaces.IPercentualReformaTributariaDigitado
    , Interfaces.IPercentualCreditoPresumido
    , Interfaces.IValorBaseCalculo
    , Interfaces.IPercentualEstornoCredito
    , Interfaces.IPercentualComDiferimento
    , Interfaces.IPercentualIbsMunicipio
    , Interfaces.IPercentualReducaoAliquota
{
    public virtual decimal AliquotaIbs { get; protected set; }
    public virtual decimal AliquotaCbs { get; protected set; }

    public virtual decimal PercentualIcmsProgressivo { get; protected set; }

    public virtual decimal PercentualDiferimentoIbs { get; protected set; }
    public virtual decimal PercentualDiferimentoCbs { get; protected set; }

    public virtual decimal PercentualCreditoPresumidoIbs { get; protected set; }
    public virtual decimal PercentualCreditoPresumidoCbs { get; protected set; }

    public virtual decimal AliquotaIbsMunicipio { get; protected set; }
    public virtual decimal PercentualDiferimentoIbsMunicipio { get; protected set; }
    public virtual CodigoCreditoPresumidoIbsCbs CodigoCreditoPresumidoIbsCbs { get; protected set; }

    /// <summary>
    /// Item stored by SetarItem and read by the base and government-purchase calculations; it stays
    /// null until SetarItem runs.
    /// </summary>
    protected IItemDocumentoAuxiliar Item;

    public virtual decimal ValorBaseCalculo
    {
        get
        {
            // A missing item gives a zero base rather than an exception, so every derived amount
            // falls back to what a zero base yields.
            decimal ValorBaseCalculo = Item == null ? decimal.Zero : Item.ValorParaCalculoBaseImpostoReformaTributaria;
            return CalculoService.CalcularBaseCalculoImposto(ValorBaseCalculo, PercentualBaseCalculo);
        }
    }

    public virtual decimal ValorIbs
    {
        get
        {
            // Subtracts the deferred share from the gross amount. For example, with base 1000,
            // AliquotaIbs 10 and PercentualDiferimentoIbs 40, the deferral is 40.00, and ValorIbs
            // is the gross amount from CalcularValorImposto less 40.00.
            decimal ValorIbs = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualEfetivoIbs);
            return ValorIbs - ValorDiferimentoIbs;
        }
    }

    public virtual decimal ValorCbs
    {
        get
        {
            decimal ValorCbs = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualEfetivoCbs);
            return ValorCbs - ValorDiferimentoCbs;
        }
    }

    public virtual decimal ValorIbsMunicipio
    {
        get
        {
            decimal ValorIbsMunicipio = CalculoService.CalcularValorImposto(ValorBaseCalculo,
                PercentualEfetivoIbsMunicipio);
            return ValorIbsMunicipio - ValorDiferimentoIbsMunicipio;
        }
    }

    /// <summary>
    /// Fixed at 100, so the full item value is passed as the base to CalcularBaseCalculoImposto.
    /// </summary>
    public virtual decimal PercentualBaseCalculo => new decimal(100);

    /// <summary>
    /// Deferral uses the nominal AliquotaIbs, not PercentualEfetivoIbs, and is rounded to two
    /// decimals: 1000 × 0.10 × 0.40 = 40.00.
    /// </summary>
    public virtual decimal ValorDiferimentoIbs
        => HelperDecimal.ArredondarParaDuasCasasDecimais(ValorBaseCalculo * (AliquotaIbs / new decimal(100)) * (PercentualDiferimentoIbs / new decimal(100)));

    public virtual decimal ValorDiferimentoIbsMunicipio
        => HelperDecimal.ArredondarParaDuasCasasDecimais(ValorBaseCalculo * (AliquotaIbsMunicipio / new decimal(100)) * (PercentualDiferimentoIbsMunicipio / new decimal(100)));

    public virtual decimal ValorDiferimentoCbs
       => HelperDecimal.ArredondarParaDuasCasasDecimais(ValorBaseCalculo * (AliquotaCbs / new decimal(100)) * (PercentualDiferimentoCbs / new decimal(100)));

    public virtual decimal ValorCreditoPresumidoIbs
    {
        get
        {
            // A credit is produced only when the percentage is positive, a classification is found
            // for the situation and classification codes, and that classification has
            // ObterPercentuaisCreditoPresumidoVisivel set. Null codes are looked up as their
            // default. The result is the IBS plus municipal IBS amount times (1 − percentage/100),
            // rounded away from zero: 150 with 20 gives 120.00.
            if (PercentualCreditoPresumidoIbs > decimal.Zero
                && new ClassificacaoTributariaIbsCbsValueObjectRepository().ObterClassificacao(SituacaoTributaria?.Codigo ?? default, ClassificacaoTributariaIbsCbs?.Codigo ?? default) is ClassificacaoTributariaIbsCbs classificacaoTributariaIbsCbs
                && classificacaoTributariaIbsCbs.ObterPercentuaisCreditoPresumidoVisivel)
                return Math.Round((ValorIbs + ValorIbsMunicipio) * (decimal.One - (PercentualCreditoPresumidoIbs / new decimal(100))), 2, MidpointRounding.AwayFromZero);

            return decimal.Zero;
        }
    }

    public virtual decimal ValorCreditoPresumidoCbs
    {
        get
        {
            // Same rule as the IBS credit, but applied to ValorCbs alone. For example, a ValorCbs
            // of 80 with 25 gives 60.00.
            if (PercentualCreditoPresumidoCbs > decimal.Zero
                && new ClassificacaoTributariaIbsCbsValueObjectRepository().ObterClassificacao(SituacaoTributaria?.Codigo ?? default, ClassificacaoTributariaIbsCbs?.Codigo ?? default) is ClassificacaoTributariaIbsCbs classificacaoTributariaIbsCbs
                && classificacaoTributariaIbsCbs.ObterPercentuaisCreditoPresumidoVisivel)
                return Math.Round(ValorCbs * (decimal.One - (PercentualCreditoPresumidoCbs / new decimal(100))), 2, MidpointRounding.AwayFromZero);

            return decimal.Zero;
        }
    }

    /// <summary>
    /// Rate reductions are fixed at zero here. The only rate cut comes from
    /// PercentualReducaoCompraGovernamental.
    /// </summary>
    public virtual decimal PercentualReducaoAliquotaIbs => decimal.Zero;
    public virtual decimal PercentualReducaoAliquotaCbs => decimal.Zero;
    public virtual decimal PercentualReducaoAliquotaIbsMunicipio => decimal.Zero;

    public virtual decimal PercentualReducaoCompraGovernamental
    {
        get
        {
            // The reduction applies only when Item converts to an output document item flagged as
            // a government sale; otherwise it is zero.
            var iItemDocumentoFiscalSaida = HelperObject.To<IItemDocumentoFiscalSaida>(Item);
            if (iItemDocumentoFiscalSaida is not null && iItemDocumentoFiscalSaida.VendaOrgaoGovernamental)
                return HelperObject.To<IItemDocumentoFiscalSaida>(Item)?.PercentualReducaoAliquota ?? decimal.Zero;
            return decimal.Zero;
        }
    }

    /// <summary>
    /// Effective rate is the nominal rate scaled down by the government reduction: a rate of 10
    /// with a reduction of 30 gives 7.
    /// </summary>
    public virtual decimal PercentualEfetivoIbs => AliquotaIbs * (decimal.One - PercentualReducaoCompraGovernamental / new decimal(100));
    public virtual decimal PercentualEfetivoIbsMunicipio => AliquotaIbsMunicipio * (decimal.One - PercentualReducaoCompraGovernamental / new decimal(100));
    public virtual decimal PercentualEfetivoCbs => AliquotaCbs * (decimal.One - PercentualReducaoCompraGovernamental / new decimal(100));

    /// <summary>
    /// Returns the base class text unchanged.
    /// </summary>
    public override string ToString() => string.Format("{0}", base.ToString());
    public override void SetarItem(IItemDocumentoAuxiliar item)
    {
        // Lets the base class register the item first, then keeps it locally for the value
        // calculations.
        base.SetarItem(item);
        Item = item;
    }
}
