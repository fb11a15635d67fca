/*
 * Expressoes is a private nested helper of DocumentoFiscal whose instance methods come in matching
 * groups: a Filtrar predicate over IItem, an Obter method that takes a percentual or NCMNBS object
 * from an item, and an Obter method that reads a decimal or string from that object. The parameter
 * types line up so each group chains in the order item, then percentual, then value. Every
 * predicate returns the negation of the same call, xadpR3IBfS5hNyYEHHUE, so all of them accept
 * exactly the same items. The class declares no fields here and keeps no state; each method only
 * forwards to one or two other calls. NoInlining keeps every method a separate call frame for the
 * JIT.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Helper;
#region
using IPercentual = MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces.IPercentual;
using IPercentualTributado = MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces.IPercentualTributado;
#endregion

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
  public abstract partial class DocumentoFiscal : DocumentoAuxiliar, IMovimentacaoEfetivacao, IMovimentacaoPagamentoRecebimento
  {
    #region Nested types

    private sealed partial class Expressoes {
      /// <summary>
      /// Reads the charged-by-substitution value from the percentual through TFkm5YIBUV3gomanb8KD.
      /// There is no null check, so a null x is handed to that call unchanged.
      /// </summary>
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal decimal ObterValorSubstituicaoTributaria(IPercentualCobradoAnteriormentePorSubstituicaoTributaria x) {
        return TFkm5YIBUV3gomanb8KD(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool FiltrarItemSubstituicaoTributaria(IItem item) {
        // The item passes only when xadpR3IBfS5hNyYEHHUE returns false. Every Filtrar method below
        // repeats this exact expression, so editing one alone would make its group select
        // different items from all the others.
        return !xadpR3IBfS5hNyYEHHUE(item);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal IPercentual ObterPercentualSubstituicaoTributaria(IItemDocumentoFiscalProduto x) {
        // IPercentual is the alias from the file's usings and resolves to the TributacoesEstadual
        // interface, not the reform one. The explicit cast to an interface lets a null result
        // through as null. A non-null object that does not implement the interface throws
        // InvalidCastException here instead of further down the chain.
        return (IPercentual)yCpkgRIBmK1GTIly6Xti(x);
      }

      /// <summary>
      /// Takes the same parameter type as ObterValorSubstituicaoTributaria but reads through a
      /// different accessor, ayREvIIBHcrxDsB5jU1S. The retained value therefore comes from the same
      /// kind of object through another field.
      /// </summary>
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal decimal ObterValorSubstituicaoTributariaRetido(IPercentualCobradoAnteriormentePorSubstituicaoTributaria x) {
        return ayREvIIBHcrxDsB5jU1S(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool FiltrarItemSubstituicaoTributariaRetido(IItem item) {
        return !xadpR3IBfS5hNyYEHHUE(item);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal IPercentual ObterPercentualSubstituicaoTributariaRetido(IItemDocumentoFiscalProduto x) {
        // Identical to ObterPercentualSubstituicaoTributaria: both cast yCpkgRIBmK1GTIly6Xti(x).
        // The retained and non-retained chains share the same percentual object and differ only in
        // the value accessor.
        return (IPercentual)yCpkgRIBmK1GTIly6Xti(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool FiltrarItemQuantidadeNcmNbs(IItem x) {
        return !xadpR3IBfS5hNyYEHHUE(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal decimal ObterQuantidadeNcmNbs(IItemDocumentoFiscal i) {
        // Takes the item's NCMNBS through pCdu3UIBy6ciV5pfXY1e and passes it straight to
        // xYnUcjIBXYe5D41anMfs. Unlike the NCM and NBS variants below, this method does not check
        // for null first.
        return xYnUcjIBXYe5D41anMfs(pCdu3UIBy6ciV5pfXY1e(i));
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool FiltrarItemQuantidadeNcm(IItem x) {
        return !xadpR3IBfS5hNyYEHHUE(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal decimal ObterQuantidadeNcm(IItemDocumentoFiscalProduto i) {
        // The To<NCM>() helper converts the item's NCMNBS to the product-side NCM type. The check
        // below treats a null result as a normal case.
        var ncm = pCdu3UIBy6ciV5pfXY1e(i).To<NCM>();

        // A null conversion yields decimal.Zero instead of calling WWmmYQIBLdJerjlSaHSu with null.
        // In a sum over three items with quantities 2, null and 5, the total is 2 + 0 + 5 = 7.
        if (ncm == null)
            return decimal.Zero;

        return WWmmYQIBLdJerjlSaHSu(ncm);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool FiltrarItemQuantidadeNbs(IItem x) {
        return !xadpR3IBfS5hNyYEHHUE(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal decimal ObterQuantidadeNbs(IItemDocumentoFiscalServico i) {
        // Mirrors ObterQuantidadeNcm for service items. It converts to NBS and reads the quantity
        // through PK08gXIBeuwfL70D0EhA.
        var nbs = pCdu3UIBy6ciV5pfXY1e(i).To<NBS>();

        // A null NBS contributes zero, as in the NCM path, so a sum is left unchanged by that
        // item.
        if (nbs == null)
            return decimal.Zero;

        return PK08gXIBeuwfL70D0EhA(nbs);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool FiltrarItemUnidadeNfe(IItem x) {
        return !xadpR3IBfS5hNyYEHHUE(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal string ObterUnidadeNfe(IItemDocumentoFiscal i) {
        // Reads the NF-e unit from the item's NCMNBS and casts the result to string. A null result
        // stays null, and the caller must handle it.
        return (string)Hng7pHIBaSkCa29WVx1i(pCdu3UIBy6ciV5pfXY1e(i));
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool FiltrarItemUnidadeNfce(IItem x) {
        return !xadpR3IBfS5hNyYEHHUE(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal string ObterUnidadeNfce(IItemDocumentoFiscal i) {
        // Same shape as ObterUnidadeNfe but reads a separate accessor, z5PuTsIBiNdVsUaAPaGK. The
        // NF-e and NFC-e units can therefore differ for the same NCMNBS.
        return (string)z5PuTsIBiNdVsUaAPaGK(pCdu3UIBy6ciV5pfXY1e(i));
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool FiltrarItemNcmNbs(IItem x) {
        return !xadpR3IBfS5hNyYEHHUE(x);
      }

      /// <summary>
      /// Returns the NCMNBS object itself rather than a value. It accepts the broader IItem,
      /// whereas the other item getters require IItemDocumentoFiscal or a product or service
      /// subtype.
      /// </summary>
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal NCMNBS ObterNcmNbs(IItem x) {
        return pCdu3UIBy6ciV5pfXY1e(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal decimal ObterValorNcmNbs(NCMNBS x) {
        // The decimal read from an NCMNBS through mcq7IwIBKDE1EJAVN7b8. It pairs with ObterNcmNbs,
        // so a caller can fetch the object once and then read from it.
        return mcq7IwIBKDE1EJAVN7b8(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool FiltrarItemValorBase(IItem item) {
        return !xadpR3IBfS5hNyYEHHUE(item);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal IPercentualReformaTributaria ObterPercentualReformaValorBase(IItemDocumentoFiscal x) {
        // All the ObterPercentualReforma methods in this class use this exact expression on
        // VB4ILOIBPLbYF9mto5J9. Each group reads the same reform percentual for an item and
        // differs only in its value step.
        return (IPercentualReformaTributaria)VB4ILOIBPLbYF9mto5J9(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal decimal ObterValorBase(IValorBaseCalculo x) {
        // The value step for the base takes IValorBaseCalculo, not IPercentualReformaTributaria.
        // The percentual must implement that interface, or the caller must convert it, before this
        // call.
        return VoGARcIB3XxdCYDM20gM(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool FiltrarItemDiferimentoIbsUf(IItem item) {
        return !xadpR3IBfS5hNyYEHHUE(item);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal IPercentualReformaTributaria ObterPercentualReformaDiferimentoIbsUf(IItemDocumentoFiscal x) {
        return (IPercentualReformaTributaria)VB4ILOIBPLbYF9mto5J9(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal decimal ObterValorDiferimentoIbsUf(IPercentualComDiferimento x) {
        // The deferral value for the state-level IBS comes from an IPercentualComDiferimento
        // through wd9rsJIB6xi2eQ1wEAqd.
        return wd9rsJIB6xi2eQ1wEAqd(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool FiltrarItemDiferimentoIbsMunicipio(IItem item) {
        return !xadpR3IBfS5hNyYEHHUE(item);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal IPercentualReformaTributaria ObterPercentualReformaDiferimentoIbsMunicipio(IItemDocumentoFiscal x) {
        return (IPercentualReformaTributaria)VB4ILOIBPLbYF9mto5J9(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal decimal ObterValorDiferimentoIbsMunicipio(IPercentualComDiferimento x) {
        // The municipal-level deferral reads the same IPercentualComDiferimento type as the
        // state-level one but through its own accessor, Wq7lxpIBV8fJEWiiXyj0.
        return Wq7lxpIBV8fJEWiiXyj0(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool FiltrarItemDiferimentoCbs(IItem item) {
        return !xadpR3IBfS5hNyYEHHUE(item);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal IPercentualReformaTributaria ObterPercentualReformaDiferimentoCbs(IItemDocumentoFiscal x) {
        return (IPercentualReformaTributaria)VB4ILOIBPLbYF9mto5J9(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal decimal ObterValorDiferimentoCbs(IPercentualComDiferimento x) {
        // The third deferral accessor, KIye39IBoIHItB7Rik2W, is used for CBS. The three deferral
        // groups share the filter and the percentual step and differ only here.
        return KIye39IBoIHItB7Rik2W(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool FiltrarItemTributado(IItem item) {
        return !xadpR3IBfS5hNyYEHHUE(item);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal IPercentualReformaTributaria ObterPercentualReformaTributado(IItemDocumentoFiscal x) {
        return (IPercentualReformaTributaria)VB4ILOIBPLbYF9mto5J9(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal decimal ObterValorTributado(IPercentualTributado x) {
        // IPercentualTributado is the alias to the TributacoesReformaTributaria interface, not to
        // any estadual type of that name. The value is read through ULgdMlIB0YDmrfkt4SYa.
        return ULgdMlIB0YDmrfkt4SYa(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool FiltrarItemIbsMunicipio(IItem item) {
        return !xadpR3IBfS5hNyYEHHUE(item);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal IPercentualReformaTributaria ObterPercentualReformaIbsMunicipio(IItemDocumentoFiscal x) {
        return (IPercentualReformaTributaria)VB4ILOIBPLbYF9mto5J9(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal decimal ObterValorIbsMunicipio(IPercentualIbsMunicipio x) {
        // The municipal IBS value takes the narrower IPercentualIbsMunicipio and reads it through
        // EbphZ2IBbhZBTdSaT1jV.
        return EbphZ2IBbhZBTdSaT1jV(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool FiltrarItemTributadoCbs(IItem item) {
        return !xadpR3IBfS5hNyYEHHUE(item);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal IPercentualReformaTributaria ObterPercentualReformaTributadoCbs(IItemDocumentoFiscal x) {
        return (IPercentualReformaTributaria)VB4ILOIBPLbYF9mto5J9(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal decimal ObterValorTributadoCbs(IPercentualTributado x) {
        // Takes the same IPercentualTributado as ObterValorTributado but reads
        // ysRN0TIBSKf3oUYWoNnJ. The general and CBS values therefore come from one object through
        // two accessors.
        return ysRN0TIBSKf3oUYWoNnJ(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool FiltrarItemCreditoPresumido(IItem item) {
        return !xadpR3IBfS5hNyYEHHUE(item);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal IPercentualReformaTributaria ObterPercentualReformaCreditoPresumido(IItemDocumentoFiscal x) {
        return (IPercentualReformaTributaria)VB4ILOIBPLbYF9mto5J9(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool PossuiCreditoPresumido(IPercentualCreditoPresumido x) {
        // Takes the type object from the percentual; the check below guards against null before
        // reading its code.
        var tipo = v5Oe2KIBGXc5126RHMx6(x);

        // A code of 7 returns true at once. Equals boxes the literal as int, so this matches only
        // when DjAb0sIBk6UjLcylCuYB yields an int equal to 7.
        if (tipo != null && DjAb0sIBk6UjLcylCuYB(tipo).Equals(7))
            return true;

        // This second lookup passes the same x to the same call as the first.
        var tipoAlternativo = v5Oe2KIBGXc5126RHMx6(x);

        // A null second result means no presumed credit. If the first result was also null, x with
        // no type returns false.
        if (tipoAlternativo == null)
            return false;

        // Reached when the code was not 7: a code of 11 returns true and any other code returns
        // false. For example, 7 gives true at the first test, 11 gives true here and 3 gives
        // false.
        return DjAb0sIBk6UjLcylCuYB(tipoAlternativo).Equals(11);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal decimal ObterValorCreditoPresumido(IPercentualCreditoPresumido x) {
        // Reads the credit value through e2ARc6IBFVN4SRtZ1fRj. There is no PossuiCreditoPresumido
        // check here, so a caller that needs one must apply it separately.
        return e2ARc6IBFVN4SRtZ1fRj(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool FiltrarItemCreditoPresumidoTotal(IItem item) {
        return !xadpR3IBfS5hNyYEHHUE(item);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal IPercentualReformaTributaria ObterPercentualReformaCreditoPresumidoTotal(IItemDocumentoFiscal x) {
        return (IPercentualReformaTributaria)VB4ILOIBPLbYF9mto5J9(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal decimal ObterValorCreditoPresumidoTotal(IPercentualCreditoPresumido x) {
        // Uses the same accessor as ObterValorCreditoPresumido, so for one percentual both methods
        // return the same number.
        return e2ARc6IBFVN4SRtZ1fRj(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool FiltrarItemAliquotaCreditoPresumido(IItem item) {
        return !xadpR3IBfS5hNyYEHHUE(item);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal IPercentualReformaTributaria ObterPercentualReformaAliquotaCreditoPresumido(IItemDocumentoFiscal x) {
        return (IPercentualReformaTributaria)VB4ILOIBPLbYF9mto5J9(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal decimal ObterAliquotaCreditoPresumido(IPercentualCreditoPresumido x) {
        // The presumed-credit rate comes from DSpQHLIBpkRwbaqUnryv on the same
        // IPercentualCreditoPresumido that the value methods read.
        return DSpQHLIBpkRwbaqUnryv(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool FiltrarItemEstornoCredito(IItem item) {
        return !xadpR3IBfS5hNyYEHHUE(item);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal IPercentualReformaTributaria ObterPercentualReformaEstornoCredito(IItemDocumentoFiscal x) {
        return (IPercentualReformaTributaria)VB4ILOIBPLbYF9mto5J9(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal decimal ObterValorEstornoCredito(IPercentualEstornoCredito x) {
        // The credit reversal value is read from IPercentualEstornoCredito through
        // dIOigUIBZ4AhliTTEgyt.
        return dIOigUIBZ4AhliTTEgyt(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool FiltrarItemAliquotaEstornoCredito(IItem item) {
        return !xadpR3IBfS5hNyYEHHUE(item);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal IPercentualReformaTributaria ObterPercentualReformaAliquotaEstornoCredito(IItemDocumentoFiscal x) {
        return (IPercentualReformaTributaria)VB4ILOIBPLbYF9mto5J9(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal decimal ObterAliquotaEstornoCredito(IPercentualEstornoCredito x) {
        // The reversal rate comes from the same IPercentualEstornoCredito but through
        // k4oW5eIBJydpeTQIrhTS.
        return k4oW5eIBJydpeTQIrhTS(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool FiltrarItemMonofasico(IItem item) {
        return !xadpR3IBfS5hNyYEHHUE(item);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal IPercentualReformaTributaria ObterPercentualReformaMonofasico(IItemDocumentoFiscal x) {
        return (IPercentualReformaTributaria)VB4ILOIBPLbYF9mto5J9(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal decimal ObterValorMonofasico(IPercentualMonofasico x) {
        // The first of three single-phase readers on IPercentualMonofasico; this one uses
        // qaqZE3IBlxeCexsJ4f8K.
        return qaqZE3IBlxeCexsJ4f8K(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool FiltrarItemMonofasicoRetencao(IItem item) {
        return !xadpR3IBfS5hNyYEHHUE(item);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal IPercentualReformaTributaria ObterPercentualReformaMonofasicoRetencao(IItemDocumentoFiscal x) {
        return (IPercentualReformaTributaria)VB4ILOIBPLbYF9mto5J9(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal decimal ObterValorMonofasicoRetencao(IPercentualMonofasico x) {
        // Same parameter type as ObterValorMonofasico, read through RCSFyAIB8PjhGBq9t7eE.
        return RCSFyAIB8PjhGBq9t7eE(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool FiltrarItemMonofasicoRetido(IItem item) {
        return !xadpR3IBfS5hNyYEHHUE(item);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal IPercentualReformaTributaria ObterPercentualReformaMonofasicoRetido(IItemDocumentoFiscal x) {
        return (IPercentualReformaTributaria)VB4ILOIBPLbYF9mto5J9(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal decimal ObterValorMonofasicoRetido(IPercentualMonofasico x) {
        // The third single-phase accessor, LWADx3IBrI7xOd4TRPK7. All three single-phase groups
        // share the filter and the percentual step.
        return LWADx3IBrI7xOd4TRPK7(x);
      }

      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool FiltrarItemRestante(IItem item) {
        // No Obter method in this class pairs with this predicate. It still negates
        // xadpR3IBfS5hNyYEHHUE, so it selects the same items as every other Filtrar method.
        return !xadpR3IBfS5hNyYEHHUE(item);
      }
    }

    #endregion
  }
}
