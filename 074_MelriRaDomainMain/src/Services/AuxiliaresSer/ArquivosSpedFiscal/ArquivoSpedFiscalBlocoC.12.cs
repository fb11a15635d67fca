/*
 * Small static adapters that take untyped object arguments, cast each one to a SPED Block C
 * register interface (C100, C160, C170, C171, C190, C191, C350, C390, C500, C590), to a domain
 * entity or to ParametrosArquivoSpedFiscal, and then read one property, set one property or call
 * one factory or add method. Child registers follow a create, fill, attach order: a Criar helper
 * asks the parent register for the child, Definir helpers fill its fields, and an Adicionar helper
 * hands it back to the parent. Alongside these sit string, date and parameter helpers and thin
 * forwards to the class's own totalling and apportioning methods.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBlocoC
    {
        #region "Utilizados apenas por esta classe"

        /// <summary>
        /// The three C160 setters only write volume count, gross weight and net weight. The
        /// argument must implement IRegistroC160: any other type throws InvalidCastException, and
        /// null throws NullReferenceException on the property set.
        /// </summary>
        internal static void DefinirQuantidadeVolumesC160(object registroC160, int quantidadeVolumes)
        {
            ((IRegistroC160)registroC160).QTD_VOL = quantidadeVolumes;
        }

        internal static void DefinirPesoBrutoC160(object registroC160, decimal pesoBruto)
        {
            ((IRegistroC160)registroC160).PESO_BRT = pesoBruto;
        }

        internal static void DefinirPesoLiquidoC160(object registroC160, decimal pesoLiquido)
        {
            ((IRegistroC160)registroC160).PESO_LIQ = pesoLiquido;
        }

        internal static EmitenteDoDocumentoFiscal ObterIndicadorEmitenteC100(object registroC100)
        {
            return ((IRegistroC100)registroC100).IND_EMIT;
        }

        internal static decimal ObterValorIcmsStC170(object registroC170)
        {
            return ((IRegistroC170)registroC170).VL_ICMS_ST;
        }

        internal static SituacaoDoDocumentoFiscal ObterSituacaoC100(object registroC100)
        {
            return ((IRegistroC100)registroC100).COD_SIT;
        }

        internal static TipoDeOperacao ObterIndicadorOperacaoC100(object registroC100)
        {
            return ((IRegistroC100)registroC100).IND_OPER;
        }

        internal static object ObterModeloC100(object registroC100)
        {
            return ((IRegistroC100)registroC100).COD_MOD;
        }

        /// <summary>
        /// The new C171 comes back typed as object. DefinirNumeroTanqueC171, DefinirQuantidadeC171
        /// and AdicionarRegistroC171AoC170 later cast this same instance back to IRegistroC171.
        /// </summary>
        internal static object CriarRegistroC171DoC170(object registroC170)
        {
            return ((IRegistroC170)registroC170).CriarRegistroC171();
        }

        /// <summary>
        /// Returns the tank number as an int, while the NUM_TANQUE field written below is a string.
        /// </summary>
        internal static int ObterNumeroTanque(object tanqueCombustivel)
        {
            return ((TanqueCombustivel)tanqueCombustivel).Numero;
        }

        /// <summary>
        /// The direct (string) cast accepts only a string or null. Passing the int from
        /// ObterNumeroTanque boxed as object throws InvalidCastException, so the number has to
        /// become text before it reaches this setter.
        /// </summary>
        internal static void DefinirNumeroTanqueC171(object registroC171, object numeroTanque)
        {
            ((IRegistroC171)registroC171).NUM_TANQUE = (string)numeroTanque;
        }

        internal static decimal ObterQuantidadeTanque(object tanqueCombustivel)
        {
            return ((TanqueCombustivel)tanqueCombustivel).Quantidade;
        }

        internal static void DefinirQuantidadeC171(object registroC171, decimal quantidade)
        {
            ((IRegistroC171)registroC171).QTDE = quantidade;
        }

        internal static void AdicionarRegistroC171AoC170(object registroC170, object registroC171)
        {
            ((IRegistroC170)registroC170).AdicionarRegistroC171((IRegistroC171)registroC171);
        }

        /// <summary>
        /// Casts to DocumentoFiscal and forwards to RetornarSituacaoDocumentoFiscal. The status
        /// therefore comes from that method's reading of the document, not from a register's
        /// COD_SIT as in ObterSituacaoC100.
        /// </summary>
        internal static SituacaoDoDocumentoFiscal ObterSituacaoDocumentoFiscal(object documentoFiscal)
        {
            return RetornarSituacaoDocumentoFiscal((DocumentoFiscal)documentoFiscal);
        }

        internal static object CriarRegistroC190DoC100(object registroC100)
        {
            return ((IRegistroC100)registroC100).CriarRegistroC190();
        }

        /// <summary>
        /// Counts UTF-16 code units of the string. A null text throws NullReferenceException, and a
        /// non-string throws InvalidCastException.
        /// </summary>
        internal static int ObterTamanhoTexto(object texto)
        {
            return ((string)texto).Length;
        }

        /// <summary>
        /// Only the text is cast; direction, target size and fill character pass unchanged to
        /// HelperString.PreencherComCaractere, and its string result is returned as object.
        /// </summary>
        internal static object PreencherTextoComCaractere(object texto, Direcao direcao, int tamanho, char caractere)
        {
            return HelperString.PreencherComCaractere((string)texto, direcao, tamanho, caractere);
        }

        internal static object ConcatenarTextos(object primeiro, object segundo)
        {
            // string.Concat(object, object) treats null as empty and calls ToString on anything
            // else. For example, ConcatenarTextos("5", 102) gives "5102" and
            // ConcatenarTextos(null, "A") gives "A".
            return string.Concat(primeiro, segundo);
        }

        /// <summary>
        /// CST_ICMS is a string on C190, unlike the int CST_ICMS setters for C390 and C590 further
        /// down. The value passed here must therefore already be text.
        /// </summary>
        internal static void DefinirCstIcmsC190(object registroC190, object cstIcms)
        {
            ((IRegistroC190)registroC190).CST_ICMS = (string)cstIcms;
        }

        internal static void DefinirCfopC190(object registroC190, int cfop)
        {
            ((IRegistroC190)registroC190).CFOP = cfop;
        }

        internal static void DefinirValorOperacaoC190(object registroC190, decimal valorOperacao)
        {
            ((IRegistroC190)registroC190).VL_OPR = valorOperacao;
        }

        internal static void DefinirBaseCalculoIcmsC190(object registroC190, decimal valorBaseCalculoIcms)
        {
            ((IRegistroC190)registroC190).VL_BC_ICMS = valorBaseCalculoIcms;
        }

        internal static void DefinirValorIcmsC190(object registroC190, decimal valorIcms)
        {
            ((IRegistroC190)registroC190).VL_ICMS = valorIcms;
        }

        internal static int ObterCfopC190(object registroC190)
        {
            return ((IRegistroC190)registroC190).CFOP;
        }

        /// <summary>
        /// Forwards the debit amount to TotalizarDebitos and returns nothing; no register is
        /// touched here.
        /// </summary>
        internal static void AcumularDebitos(decimal valorDebito)
        {
            TotalizarDebitos(valorDebito);
        }

        /// <summary>
        /// Forwards the credit amount to TotalizarCreditos, mirroring AcumularDebitos.
        /// </summary>
        internal static void AcumularCreditos(decimal valorCredito)
        {
            TotalizarCreditos(valorCredito);
        }

        /// <summary>
        /// This and the other parameter readers require a ParametrosArquivoSpedFiscal instance and
        /// return a single flag or setting from it unchanged.
        /// </summary>
        internal static bool ObterZerarValoresIcmsEntradas(object parametrosArquivoSpedFiscal)
        {
            return ((ParametrosArquivoSpedFiscal)parametrosArquivoSpedFiscal).ZerarValoresIcmsEntradas;
        }

        internal static ModalidadeSpedFiscal ObterModalidadeSpedFiscal(object parametrosArquivoSpedFiscal)
        {
            return ((ParametrosArquivoSpedFiscal)parametrosArquivoSpedFiscal).ModalidadeSpedFiscal;
        }

        internal static void DefinirBaseCalculoIcmsStC190(object registroC190, decimal valorBaseCalculoIcmsSt)
        {
            ((IRegistroC190)registroC190).VL_BC_ICMS_ST = valorBaseCalculoIcmsSt;
        }

        internal static bool ObterEscriturarIcmsStNotaEmissaoPropria(object parametrosArquivoSpedFiscal)
        {
            return ((ParametrosArquivoSpedFiscal)parametrosArquivoSpedFiscal).EscriturarIcmsStNotaEmissaoPropria;
        }

        internal static void DefinirValorIcmsStC190(object registroC190, decimal valorIcmsSt)
        {
            ((IRegistroC190)registroC190).VL_ICMS_ST = valorIcmsSt;
        }

        internal static void DefinirValorReducaoBaseC190(object registroC190, decimal valorReducaoBase)
        {
            ((IRegistroC190)registroC190).VL_RED_BC = valorReducaoBase;
        }

        internal static bool ObterContribuinteIpi(object parametrosArquivoSpedFiscal)
        {
            return ((ParametrosArquivoSpedFiscal)parametrosArquivoSpedFiscal).ContribuinteIpi;
        }

        internal static void DefinirValorIpiC190(object registroC190, decimal valorIpi)
        {
            ((IRegistroC190)registroC190).VL_IPI = valorIpi;
        }

        /// <summary>
        /// string.Equals(string) compares ordinally and case-sensitively, so "a" and "A" are not
        /// equal. A null second text gives false, while a null first text throws
        /// NullReferenceException.
        /// </summary>
        internal static bool TextosIguais(object texto, object outroTexto)
        {
            return ((string)texto).Equals((string)outroTexto);
        }

        internal static DateTime ObterDataHoraEmissao(object movimentacao)
        {
            return ((Movimentacao)movimentacao).DataHoraEmissao;
        }

        /// <summary>
        /// DateTime comparison uses only the tick count and ignores Kind. Two values at the same
        /// instant therefore return true, even when one is Utc and the other Local.
        /// </summary>
        internal static bool DataMaiorOuIgual(DateTime data, DateTime dataComparada)
        {
            return data >= dataComparada;
        }

        /// <summary>
        /// Passes freight, insurance and other expenses together with both registers to
        /// CalcularRateioDespesasAcessoriasRegistroC190, which decides how these amounts reach the
        /// C190.
        /// </summary>
        internal static void RatearDespesasAcessorias(decimal valorFrete, decimal valorSeguro, decimal valorOutrasDepesas, object registroC100, object registroC190)
        {
            CalcularRateioDespesasAcessoriasRegistroC190(valorFrete, valorSeguro, valorOutrasDepesas, registroC100, registroC190);
        }

        internal static void AdicionarRegistroC190AoC100(object registroC100, object registroC190)
        {
            ((IRegistroC100)registroC100).AdicionarRegistroC190((IRegistroC190)registroC190);
        }

        /// <summary>
        /// Unlike the other Criar helpers, this one returns nothing. The new C191 has to be fetched
        /// afterwards with ObterRegistroC191 before its FCP values can be set.
        /// </summary>
        internal static void CriarRegistroC191DoC190(object registroC190)
        {
            ((IRegistroC190)registroC190).CriarRegistroC191();
        }

        /// <summary>
        /// Returns the RegistroC191 property of the C190 as object. The three FCP setters below
        /// cast that same object to IRegistroC191.
        /// </summary>
        internal static object ObterRegistroC191(object registroC190)
        {
            return ((IRegistroC190)registroC190).RegistroC191;
        }

        internal static void DefinirValorFcpOperacaoC191(object registroC191, decimal valorFcpOperacao)
        {
            ((IRegistroC191)registroC191).VL_FCP_OP = valorFcpOperacao;
        }

        internal static void DefinirValorFcpStC191(object registroC191, decimal valorFcpSt)
        {
            ((IRegistroC191)registroC191).VL_FCP_ST = valorFcpSt;
        }

        internal static void DefinirValorFcpRetidoC191(object registroC191, decimal valorFcpRetido)
        {
            ((IRegistroC191)registroC191).VL_FCP_RET = valorFcpRetido;
        }

        /// <summary>
        /// The C350 to C390 path repeats the C100 to C190 pattern: create through the parent, set
        /// CST, CFOP and operation value, then attach with AdicionarRegistroC390AoC350.
        /// </summary>
        internal static object CriarRegistroC390DoC350(object registroC350)
        {
            return ((IRegistroC350)registroC350).CriarRegistroC390();
        }

        internal static void DefinirCstIcmsC390(object registroC390, int cstIcms)
        {
            ((IRegistroC390)registroC390).CST_ICMS = cstIcms;
        }

        internal static void DefinirCfopC390(object registroC390, int cfop)
        {
            ((IRegistroC390)registroC390).CFOP = cfop;
        }

        internal static void DefinirValorOperacaoC390(object registroC390, decimal valorOperacao)
        {
            ((IRegistroC390)registroC390).VL_OPR = valorOperacao;
        }

        internal static int ObterCfopC390(object registroC390)
        {
            return ((IRegistroC390)registroC390).CFOP;
        }

        internal static void AdicionarRegistroC390AoC350(object registroC350, object registroC390)
        {
            ((IRegistroC350)registroC350).AdicionarRegistroC390((IRegistroC390)registroC390);
        }

        /// <summary>
        /// The C500 to C590 path uses the same create, fill and attach sequence, ending with
        /// AdicionarRegistroC590AoC500 (wait — not shown), ending with the C590 setters below.
        /// </summary>
        internal static object CriarRegistroC590DoC500(object registroC500)
        {
            return ((IRegistroC500)registroC500).CriarRegistroC590();
        }

        internal static void DefinirCstIcmsC590(object registroC590, int cstIcms)
        {
            ((IRegistroC590)registroC590).CST_ICMS = cstIcms;
        }

        internal static void DefinirCfopC590(object registroC590, int cfop)
        {
            ((IRegistroC590)registroC590).CFOP = cfop;
        }

        internal static void DefinirValorOperacaoC590(object registroC590, decimal valorOperacao)
        {
            ((IRegistroC590)registroC590).VL_OPR = valorOperacao;
        }

        internal static int ObterCfopC590(object registroC590)
        {
            return ((IRegistroC590)registroC590).CFOP;
        }

        /// <summary>
        /// Works on any register, because it casts only to the common IRegistro interface and
        /// returns its REG value as object.
        /// </summary>
        internal static object ObterTipoRegistro(object registro)
        {
            return ((IRegistro)registro).REG;
        }

        internal static long ObterNumeroDocumentoC500(object registroC500)
        {
            return ((IRegistroC500)registroC500).NUM_DOC;
        }

        internal static object ObterModeloC500(object registroC500)
        {
            return ((IRegistroC500)registroC500).COD_MOD;
        }

        /// <summary>
        /// Uses exactly three format arguments. For example, FormatarTexto("{0}-{1}-{2}", 55, 1,
        /// "x") gives "55-1-x". A placeholder above {2} throws FormatException, and a null format
        /// throws ArgumentNullException.
        /// </summary>
        internal static object FormatarTexto(object formato, object primeiroArgumento, object segundoArgumento, object terceiroArgumento)
        {
            return string.Format((string)formato, primeiroArgumento, segundoArgumento, terceiroArgumento);
        }

        /// <summary>
        /// Returns Situacao boxed as object, so callers get no typed value from this helper.
        /// </summary>
        internal static object ObterSituacaoMovimentacao(object movimentacao)
        {
            return ((Movimentacao)movimentacao).Situacao;
        }

        /// <summary>
        /// Requires a NotaFiscalCompra instance and returns its NotaFiscalExtemporanea value as
        /// object.
        /// </summary>
        internal static object ObterNotaFiscalExtemporanea(object notaFiscalCompra)
        {
            return ((NotaFiscalCompra)notaFiscalCompra).NotaFiscalExtemporanea;
        }

        internal static object ObterNaturezaOperacao(object notaFiscal)
        {
            return ((NotaFiscal)notaFiscal).NaturezaOperacao;
        }

        /// <summary>
        /// Requires an INaturezaOperacao, such as the object returned by ObterNaturezaOperacao, and
        /// reads its TipoBaseNaturezaOperacao.
        /// </summary>
        internal static TipoBaseNaturezaOperacao ObterTipoBaseNaturezaOperacao(object naturezaOperacao)
        {
            return ((INaturezaOperacao)naturezaOperacao).TipoBaseNaturezaOperacao;
        }

        /// <summary>
        /// Only the text is cast; start, length and the completar flag pass unchanged to
        /// HelperString.CopiarTexto, whose result is returned as object.
        /// </summary>
        internal static object CopiarTextoComTamanho(object texto, int inicio, int tamanho, bool completar)
        {
            return HelperString.CopiarTexto((string)texto, inicio, tamanho, completar);
        }

        #endregion
    }
}
