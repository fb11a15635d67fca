/*
 * Static helpers for ZpmBase that each do one thing: a cast followed by a call, a property read or
 * write, a string or encoding operation, or a decimal comparison. Arguments arrive as object or
 * primitive values and are cast inside each helper, so a wrong argument type raises
 * InvalidCastException at the helper. The setters fill aliquota, non-fiscal receipt, payment type
 * and management report records and the printer's identity fields. The getters read consumer,
 * payment, discount and fiscal memory inputs, and the forwarders call EcfDefault operations or
 * other ZpmBase static methods. No state is kept here, since every value lives in the objects
 * passed in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Ecf.Events;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Zpm
{
    using File = System.IO.File;
    public partial class ZpmBase : EcfDefault
    {
        /// <summary>
        /// The JIT won't inline this method, as with every helper here. The first argument must be
        /// a string or null, and c and d reach HelperString.ToDecimal unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal ConverterParaDecimal(object a, int c, int d) {
            return HelperString.ToDecimal((string)a, c, d);
        }
        /// <summary>
        /// A null argument passes the cast, and File.Exists then returns false. It also returns
        /// false for empty or malformed paths and when permission is lacking, so false doesn't
        /// prove the file is absent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ArquivoExiste(object a) {
            return File.Exists((string)a);
        }
        /// <summary>
        /// Forwards to the global ModuleInitializer with no arguments and no instance, so it can be
        /// called before any ZpmBase exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Inicializar() {
            global::ModuleInitialization.ModuleInitializer.Initialize();
        }
        /// <summary>
        /// The argument is cast to ILoggerFactory before LoggerFactory.SetCurrent sees it, so a
        /// non-factory object fails here rather than inside the logging code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirLoggerFactory(object a) {
            LoggerFactory.SetCurrent((ILoggerFactory)a);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CriarLog() {
            return LoggerFactory.CreateLog();
        }
        /// <summary>
        /// c is the message and d must be an object[] or null. A single non-array value for d
        /// throws InvalidCastException instead of being wrapped in an array.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogInfo(object a, object c, object d) {
            ((ILogger)a).LogInfo((string)c, (object[])d);
        }
        /// <summary>
        /// Clear empties the list but keeps its capacity. The argument must be exactly
        /// List&lt;IEcfAliquota&gt;, so a List&lt;EcfAliquota&gt; throws because generic lists are
        /// not covariant.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LimparAliquotas(object a) {
            ((List<IEcfAliquota>)a).Clear();
        }
        /// <summary>
        /// Passes its three arguments unchanged to PreencherImposto and returns the result untyped,
        /// so the caller must cast it back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarMontarValorAliquota(int a, object c, decimal d) {
            return PreencherImposto(a, c, d);
        }
        /// <summary>
        /// string.Concat treats a null argument as empty, so Concatenar(null, "x") yields "x".
        /// Non-string arguments throw InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Concatenar(object a, object c) {
            return string.Concat((string)a, (string)c);
        }
        /// <summary>
        /// Returns false once the enumerator has moved past its last element, after which Current
        /// must not be read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MoverProximo(object a) {
            return ((IEnumerator)a).MoveNext();
        }
        /// <summary>
        /// The non-generic IEnumerator doesn't extend IDisposable, so the object must implement
        /// IDisposable itself or the cast throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Descartar(object a) {
            ((IDisposable)a).Dispose();
        }
        /// <summary>
        /// ToArray copies the elements into a new array, so later changes to the list don't reach
        /// the returned array.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ListaStringParaArray(object a) {
            return ((List<string>)a).ToArray();
        }
        /// <summary>
        /// Returns the invariant culture boxed as object, which gives culture-independent
        /// formatting, unlike ParaMinusculas, which uses the current culture.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CulturaInvariante() {
            return CultureInfo.InvariantCulture;
        }
        /// <summary>
        /// Same snapshot copy as ListaStringParaArray, applied to a decimal list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ListaDecimalParaArray(object a) {
            return ((List<decimal>)a).ToArray();
        }
        /// <summary>
        /// The setters in this group cast to the concrete EcfAliquota class, not IEcfAliquota, so
        /// any other implementation of the interface throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirIdAliquota(object a, int value) {
            ((EcfAliquota)a).Id = value;
        }
        /// <summary>
        /// Passes both arguments straight to GetErroImpressoraAtualFiscal and returns its result as
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarRetornarIndiceAliquota(object a, int c) {
            return GetErroImpressoraAtualFiscal(a, c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirIndiceAliquota(object a, object c) {
            ((EcfAliquota)a).Indice = (string)c;
        }
        /// <summary>
        /// Forwards to GetDescricaoTipoTributacao and returns the Tributacao value as the enum
        /// itself, without boxing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Tributacao ChamarRetornarTributacao(object a) {
            return GetDescricaoTipoTributacao(a);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirTipoAliquota(object a, Tributacao value) {
            ((EcfAliquota)a).Tipo = value;
        }
        /// <summary>
        /// Forwards to RetornarOMetodoCorretoParaOTipoQueEstaSendoPassado and returns its decimal
        /// result unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal ChamarRetornarValorAliquota(object a) {
            return RetornarOMetodoCorretoParaOTipoQueEstaSendoPassado(a);
        }
        /// <summary>
        /// Writes Percentual, while the next setter writes Valor on the same concrete EcfAliquota.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirPercentualAliquota(object a, decimal value) {
            ((EcfAliquota)a).Percentual = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirValorAliquota(object a, decimal value) {
            ((EcfAliquota)a).Valor = value;
        }
        /// <summary>
        /// Both integers go to HelperInteger.ToStringLeftZero in the same order, and the string
        /// comes back as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConverterInteiroZerosEsquerda(int a, int c) {
            return HelperInteger.ToStringLeftZero(a, c);
        }
        /// <summary>
        /// string.Contains compares ordinally and case-sensitively, so "ABC" doesn't contain "abc".
        /// A null c throws ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool Contem(object a, object c) {
            return ((string)a).Contains((string)c);
        }
        /// <summary>
        /// The result of HelperString.LimparEspacos is returned as object without further checks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LimparEspacosTexto(object a) {
            return HelperString.LimparEspacos((string)a);
        }
        /// <summary>
        /// A null argument passes the cast but throws NullReferenceException when Length is read.
        /// An empty string yields 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int Tamanho(object a) {
            return ((string)a).Length;
        }
        /// <summary>
        /// Three-argument overload with the same null-as-empty rule, so ("a", null, "c") gives
        /// "ac".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Concatenar(object a, object c, object d) {
            return string.Concat((string)a, (string)c, (string)d);
        }
        /// <summary>
        /// Must be exactly List&lt;IEcfComprovanteNaoFiscal&gt;, for the same covariance reason as
        /// LimparAliquotas.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LimparComprovantesNaoFiscais(object a) {
            ((List<IEcfComprovanteNaoFiscal>)a).Clear();
        }
        /// <summary>
        /// The non-fiscal receipt setters cast to the concrete EcfComprovanteNaoFiscal class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirIdComprovanteNaoFiscal(object a, int value) {
            ((EcfComprovanteNaoFiscal)a).Id = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirIndiceComprovanteNaoFiscal(object a, object c) {
            ((EcfComprovanteNaoFiscal)a).Indice = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirDescricaoComprovanteNaoFiscal(object a, object c) {
            ((EcfComprovanteNaoFiscal)a).Descricao = (string)c;
        }
        /// <summary>
        /// Calls the instance method RetornarCon with indice unchanged. a must be an EcfDefault,
        /// which includes any ZpmBase.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ChamarRetornarCon(object a, int indice) {
            return ((EcfDefault)a).RetornarCon(indice);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirContadorComprovanteNaoFiscal(object a, int value) {
            ((EcfComprovanteNaoFiscal)a).Contador = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirValorComprovanteNaoFiscal(object a, decimal value) {
            ((EcfComprovanteNaoFiscal)a).Valor = value;
        }
        /// <summary>
        /// Must be exactly List&lt;IEcfEspeciePagamento&gt;, as with the other list-clearing
        /// helpers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LimparEspeciesPagamento(object a) {
            ((List<IEcfEspeciePagamento>)a).Clear();
        }
        /// <summary>
        /// Forwards to CriarEspeciePagamento and returns its result as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarMontarValorEspeciePagamento(int a, object c, decimal d) {
            return CriarEspeciePagamento(a, c, d);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirIdEspeciePagamento(object a, int value) {
            ((EcfEspeciePagamento)a).Id = value;
        }
        /// <summary>
        /// Forwards to ObterCodigoEspecie. Its parameter order is int then object, the reverse of
        /// ChamarRetornarIndiceAliquota.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarRetornarIndiceEspeciePagamento(int a, object c) {
            return ObterCodigoEspecie(a, c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirIndiceEspeciePagamento(object a, object c) {
            ((EcfEspeciePagamento)a).Indice = (string)c;
        }
        /// <summary>
        /// Replace swaps every occurrence of c for d and returns a new string, leaving the original
        /// as it was. For example, "1.50" with '.' and ',' gives "1,50".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Substituir(object a, char c, char d) {
            return ((string)a).Replace(c, d);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirDescricaoEspeciePagamento(object a, object c) {
            ((EcfEspeciePagamento)a).Descricao = (string)c;
        }
        /// <summary>
        /// PermiteVinculado is written through the concrete EcfEspeciePagamento class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirPermiteVinculado(object a, bool value) {
            ((EcfEspeciePagamento)a).PermiteVinculado = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirValorEspeciePagamento(object a, decimal value) {
            ((EcfEspeciePagamento)a).Valor = value;
        }
        /// <summary>
        /// ToLower uses the current thread culture, so results can differ by locale, as with the
        /// Turkish dotted I. The invariant culture is not applied here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ParaMinusculas(object a) {
            return ((string)a).ToLower();
        }
        /// <summary>
        /// The setters from here on write the printer's own identity fields on an EcfDefault
        /// instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirVersaoSoftwareBasico(object a, object c) {
            ((EcfDefault)a).VersaoSoftwareBasico = (string)c;
        }
        /// <summary>
        /// The integer goes to HelperString.CopiarTexto unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CopiarTextoHelper(object a, int c) {
            return HelperString.CopiarTexto((string)a, c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirModelo(object a, object c) {
            ((EcfDefault)a).Modelo = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirNumeroEcf(object a, int value) {
            ((EcfDefault)a).NumeroEcf = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirNumeroFabricacao(object a, object c) {
            ((EcfDefault)a).NumeroFabricacao = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirLetraMf(object a, object c) {
            ((EcfDefault)a).LetraMf = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirNumeroUsuario(object a, int value) {
            ((EcfDefault)a).NumeroUsuario = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirPermiteDescontoIss(object a, bool value) {
            ((EcfDefault)a).PermiteDescontoIss = value;
        }
        /// <summary>
        /// Must be exactly List&lt;IEcfRelatorioGerencial&gt;, as with the other list-clearing
        /// helpers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LimparRelatoriosGerenciais(object a) {
            ((List<IEcfRelatorioGerencial>)a).Clear();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirIdRelatorioGerencial(object a, int value) {
            ((EcfRelatorioGerencial)a).Id = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirIndiceRelatorioGerencial(object a, object c) {
            ((EcfRelatorioGerencial)a).Indice = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirDescricaoRelatorioGerencial(object a, object c) {
            ((EcfRelatorioGerencial)a).Descricao = (string)c;
        }
        /// <summary>
        /// Calls RetornarCer with sequencia unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ChamarRetornarCer(object a, int sequencia) {
            return ((EcfDefault)a).RetornarCer(sequencia);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirContadorRelatorioGerencial(object a, int value) {
            ((EcfRelatorioGerencial)a).Contador = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirTipo(object a, object c) {
            ((EcfDefault)a).Tipo = (string)c;
        }
        /// <summary>
        /// Because c is typed object, string.Format binds to its single-argument overload even when
        /// c is an array. Only placeholder {0} is therefore valid, and "{1}" throws
        /// FormatException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Formatar(object a, object c) {
            return string.Format((string)a, c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirDataHora(object a, DateTime value) {
            ((EcfDefault)a).DataHora = value;
        }
        /// <summary>
        /// Runs EmitirLeituraX on the instance passed in. Any exception it raises reaches the
        /// caller unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ChamarEmitirLeituraX(object a) {
            ((EcfDefault)a).EmitirLeituraX();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ChamarVerificarDataHora(object a) {
            ((EcfDefault)a).VerificarDataHora();
        }
        /// <summary>
        /// The getters return strings as object but value types as their own type, so the int and
        /// DateTime results aren't boxed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterNumeroFabricacao(object a) {
            return ((EcfDefault)a).NumeroFabricacao;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterLetraMf(object a) {
            return ((EcfDefault)a).LetraMf;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterModelo(object a) {
            return ((EcfDefault)a).Modelo;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime ObterDataHora(object a) {
            return ((EcfDefault)a).DataHora;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ObterCoo(object a) {
            return ((EcfDefault)a).Coo;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ObterNumeroUsuario(object a) {
            return ((EcfDefault)a).NumeroUsuario;
        }
        /// <summary>
        /// Unlike the EcfDefault calls, this one casts to ZpmBase, so an EcfDefault that isn't a
        /// ZpmBase throws. The event arguments must be EcfDepoisEmitirLeituraXEventArgs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ChamarOnEmitiuLeituraXAberturaJornadaFiscalEvent(object a, object c) {
            ((ZpmBase)a).OnEmitiuLeituraXAberturaJornadaFiscalEvent((EcfDepoisEmitirLeituraXEventArgs)c);
        }
        /// <summary>
        /// The amount reaches EmitirSuprimento unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ChamarEmitirSuprimento(object a, decimal valor) {
            ((EcfDefault)a).EmitirSuprimento(valor);
        }
        /// <summary>
        /// The consumer getters read through IEcfConsumidor, so any implementation works, unlike
        /// the setters above that need concrete classes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterDocumentoConsumidor(object a) {
            return ((IEcfConsumidor)a).Documento;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterNomeConsumidor(object a) {
            return ((IEcfConsumidor)a).Nome;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterEnderecoConsumidor(object a) {
            return ((IEcfConsumidor)a).Endereco;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterIndiceEspeciePagamento(object a) {
            return ((IEcfEspeciePagamento)a).Indice;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal ObterValorEspeciePagamento(object a) {
            return ((IEcfEspeciePagamento)a).Valor;
        }
        /// <summary>
        /// Encoding.ASCII decodes each byte above 0x7F as '?', so accented characters are lost.
        /// ObterEncodingPadrao returns the platform default instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterEncodingAscii() {
            return Encoding.ASCII;
        }
        /// <summary>
        /// c must be a byte[]. A null array throws ArgumentNullException from GetString.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterString(object a, object c) {
            return ((Encoding)a).GetString((byte[])c);
        }
        /// <summary>
        /// Encoding.Default is the system ANSI code page on .NET Framework and UTF-8 on .NET Core
        /// and later, so the same bytes can decode differently by runtime.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterEncodingPadrao() {
            return Encoding.Default;
        }
        /// <summary>
        /// Null elements count as empty strings, but a null array throws ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatenarArray(object a) {
            return string.Concat((string[])a);
        }
        /// <summary>
        /// The item discount getters read through the IEcfDescontoAcrescimoItem interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ObterNumeroItemDescontoAcrescimoItem(object a) {
            return ((IEcfDescontoAcrescimoItem)a).NumeroItem;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static EcfTipo.DescontoAcrescimo ObterTipoDescontoAcrescimoItem(object a) {
            return ((IEcfDescontoAcrescimoItem)a).Tipo;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal ObterValorDescontoAcrescimoItem(object a) {
            return ((IEcfDescontoAcrescimoItem)a).Valor;
        }
        /// <summary>
        /// Includes equality, so MenorOuIgual(5.00m, 5m) is true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MenorOuIgual(decimal a, decimal c) {
            return a <= c;
        }
        /// <summary>
        /// Decimal multiplication throws OverflowException beyond about 7.9e28 instead of wrapping,
        /// and 0.1m * 3 gives exactly 0.3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal Multiplicar(decimal a, decimal c) {
            return a * c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal ObterValorDescontoAcrescimo(object a) {
            return ((IEcfDescontoAcrescimo)a).Valor;
        }
        /// <summary>
        /// Decimal equality ignores scale, so 1.0m and 1.00m compare equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool Igual(decimal a, decimal c) {
            return a == c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static EcfTipo.DescontoAcrescimo ObterTipoDescontoAcrescimo(object a) {
            return ((IEcfDescontoAcrescimo)a).Tipo;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ChamarCancelarCupomFiscal(object a) {
            ((EcfDefault)a).CancelarCupomFiscal();
        }
        /// <summary>
        /// c must implement IEcfEspeciePagamento or the cast throws before
        /// EfetuarPagamentoCupomFiscal runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ChamarEfetuarPagamentoCupomFiscal(object a, object c) {
            ((EcfDefault)a).EfetuarPagamentoCupomFiscal((IEcfEspeciePagamento)c);
        }
        /// <summary>
        /// The non-fiscal item getters read through IEcfRegistrarItemComprovanteNaoFiscal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal ObterValorDescontoAcrescimoItemNaoFiscal(object a) {
            return ((IEcfRegistrarItemComprovanteNaoFiscal)a).ValorDescontoAcrescimo;
        }
        /// <summary>
        /// The comparison is strict, so Maior(0m, 0m) is false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool Maior(decimal a, decimal c) {
            return a > c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static EcfTipo.DescontoAcrescimo ObterDescontoAcrescimoItemNaoFiscal(object a) {
            return ((IEcfRegistrarItemComprovanteNaoFiscal)a).DescontoAcrescimo;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterDescricaoItemNaoFiscal(object a) {
            return ((IEcfRegistrarItemComprovanteNaoFiscal)a).Descricao;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal ObterValorItemNaoFiscal(object a) {
            return ((IEcfRegistrarItemComprovanteNaoFiscal)a).Valor;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterIndiceComprovanteNaoFiscal(object a) {
            return ((IEcfComprovanteNaoFiscal)a).Indice;
        }
        /// <summary>
        /// EspeciePagamento is returned untyped, so the caller casts it back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterEspeciePagamentoComprovanteCreditoDebito(object a) {
            return ((IEcfComprovanteCreditoDebito)a).EspeciePagamento;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ChamarProcessarDadosUltimaReducaoZ(object a) {
            ((EcfDefault)a).ProcessarDadosUltimaReducaoZ();
        }
        /// <summary>
        /// The reduction Z setters write through the IEcfDadosReducaoZ interface, so any
        /// implementation is accepted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirCooReducaoZ(object a, int value) {
            ((IEcfDadosReducaoZ)a).Coo = value;
        }
        /// <summary>
        /// Crz is read from the printer instance, not from the reduction data.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ObterCrz(object a) {
            return ((EcfDefault)a).Crz;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirCrzReducaoZ(object a, int value) {
            ((IEcfDadosReducaoZ)a).Crz = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ChamarSalvarDadosUltimaReducaoZ(object a) {
            ((EcfDefault)a).SalvarDadosUltimaReducaoZ();
        }
        /// <summary>
        /// The date getters need the concrete EcfLeituraMemoriaFiscalData class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime ObterDataFinal(object a) {
            return ((EcfLeituraMemoriaFiscalData)a).DataFinal;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime ObterDataInicial(object a) {
            return ((EcfLeituraMemoriaFiscalData)a).DataInicial;
        }
        /// <summary>
        /// Completa and Impressa cast to EcfLeituraMemoriaFiscal, a different target than the date
        /// getters, so each helper must receive the matching object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ObterCompleta(object a) {
            return ((EcfLeituraMemoriaFiscal)a).Completa;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ObterImpressa(object a) {
            return ((EcfLeituraMemoriaFiscal)a).Impressa;
        }
    }
}
