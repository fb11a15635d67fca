/*
 * Document situation codes with explicit, non-contiguous values from 0 to 99, so each member keeps
 * its number regardless of declaration order. Values 0 to 7 cover normal and contingency
 * emissions; the later members jump to 10, 20, 25, 80, 81, 90, 91, 95 and 99, and the gaps between
 * them have no members.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum SituacaoDoDocumentoFiscalSef2
    {
        EmissaoNormal = 0,
        EmissaoEmContingencia = 1,
        EmissaoEmContingenciaComDaNfeImpressoEmFormularioDeSegurancaFs = 2,
        EmissaoEmContingenciaNoSistemaDeContingenciaDoAmbienteNacionalScan = 3,
        EmissaoEmContingenciaComEnvioDaDeclaracaoPreviaDeEmissaoEmContingenciaDpec = 4,
        EmissaoEmContingenciaComImpressaoDoDaNfeEmFormularioDeSegurancaParaImpressaoDeDocumentoAuxiliarDeDocumentoFiscalEletronicoFsda = 5,
        EmissaoEmContingenciaNaSefazVirtualDoAmbienteNacionalSvcna = 6,
        EmissaoEmContingenciaNaSefazVirtualDoRioGrandeDoSulSvcrs = 7,
        EmissaoAvulsa = 10,
        ComplementoDeInformacoes = 20,
        ConsolidacaoDeValores = 25,
        AutorizacaoDenegada = 80,
        NumeracaoInutilizada = 81,
        OperacaoCancelada = 90,
        NegocioDesfeito = 91,
        AjusteDeInformacoes = 95,
        SemRepercussaoFiscal = 99
    }
}
