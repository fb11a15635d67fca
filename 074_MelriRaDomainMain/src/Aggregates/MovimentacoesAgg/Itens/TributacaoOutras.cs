/*
 * Builds default tax records for a movement item: an ICMS percentage entry, an IPI entry and a
 * PIS/COFINS entry. Each Criar method starts a fluent factory with FluentFactory<T>.Init(), sets
 * codes on it and calls Criar. The IPI and PIS/COFINS situation codes depend on the saida flag,
 * looked up through CstIpi and CstPisCofins. Both CriarIcms overloads produce ICMS entries with
 * origin OrigemNacional (0); the one-argument overload passes CstIcms (90) as the situation code.
 */
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public static class TributacaoOutras
    {
        public const int OrigemNacional = 0;
        public const int CstIcms = 90;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int CstIpi(bool saida) => saida ? 99 : 49;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int CstPisCofins(bool saida) => saida ? 49 : 98;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IPercentualDigitado CriarIcms(string operacaoFiscalReferencia)
        {
            return CriarIcms(operacaoFiscalReferencia, CstIcms);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IPercentualDigitado CriarIcms(string operacaoFiscalReferencia, int codigoSituacaoTributaria)
        {
            return FluentFactory<CadastrosAgg.TributacoesEstadual.Percentuais.PercentualDigitadoFactory>.Init()
                .SetarCodigoSituacaoTributaria(codigoSituacaoTributaria)
                .SetarCodigoOrigemMercadoria(OrigemNacional)
                .SetarOperacaoFiscalReferencia(operacaoFiscalReferencia)
                .Criar();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IIPI CriarIpi(bool saida)
        {
            return FluentFactory<IPIDigitadoFactory>.Init()
                .SetarCodigoCSTIPI(CstIpi(saida))
                .SetarCodigoEnquadramentoIPI(999)
                .Criar();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IPISCOFINS CriarPisCofins(bool saida)
        {
            return FluentFactory<PISCOFINSDigitadoFactory>.Init()
                .SetarCodigoCSTPISCOFINS(CstPisCofins(saida))
                .Criar();
        }
    }
}
