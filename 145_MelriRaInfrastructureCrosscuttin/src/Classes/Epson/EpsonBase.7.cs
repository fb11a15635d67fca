/*
 * Provides static helpers that the rest of EpsonBase calls with loosely typed object arguments.
 * Most helpers cast their inputs to a string, list, ECF entity or interface, then do one thing:
 * edit a string, read or write a property, or forward to an EcfDefault method. The result comes
 * back as object or as a value type. The helpers keep no state of their own, so any effect lands
 * on the object passed in, such as the printer instance, a rate entry or a shared list. A wrong
 * argument type raises InvalidCastException at the cast, and a null reference raises
 * NullReferenceException at the member access. NoInlining keeps every helper a separate call frame
 * rather than letting the JIT fold it into its caller.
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

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Epson
{
    using File = System.IO.File;
    public partial class EpsonBase : EcfDefault {
		/// <summary>
		/// Forwards to HelperString.PreencherComCaractere with the same direction, size and fill
		/// character; a non-string argument throws InvalidCastException before the helper runs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object PreencherComCaractere(object texto, Direcao direcao, int tamanho, char caractere)
		{
			return HelperString.PreencherComCaractere((string)texto, direcao, tamanho, caractere);
		}

		/// <summary>
		/// A null texto passes the cast but throws NullReferenceException on Length, so this cannot
		/// double as a null test.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ObterTamanho(object texto)
		{
			return ((string)texto).Length;
		}

		/// <summary>
		/// Insert builds a new string and leaves texto unchanged, e.g. "ABC" with posicao 1 and
		/// valor "X" gives "AXBC"; posicao must lie in 0..Length, so 3 appends while 4 throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InserirTexto(object texto, int posicao, object valor)
		{
			return ((string)texto).Insert(posicao, (string)valor);
		}

		/// <summary>
		/// Substring needs inicio + tamanho &lt;= Length: "ABCDEF" with inicio 2 and tamanho 3
		/// returns "CDE", while inicio 4 and tamanho 3 throws ArgumentOutOfRangeException instead
		/// of returning a shorter piece.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ObterSubstring(object texto, int inicio, int tamanho)
		{
			return ((string)texto).Substring(inicio, tamanho);
		}

		/// <summary>
		/// Replace matches ordinally and replaces every occurrence, so "1,50,00" with "," and "."
		/// yields "1.50.00"; an empty antigo throws ArgumentException and a null novo removes the
		/// matches.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object SubstituirTexto(object texto, object antigo, object novo)
		{
			return ((string)texto).Replace((string)antigo, (string)novo);
		}

		/// <summary>
		/// The cast is to EcfDefault, so this reads NumeroUltimoItem from any EcfDefault subclass,
		/// not only Epson ones.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ObterNumeroUltimoItem(object ecf)
		{
			return ((EcfDefault)ecf).NumeroUltimoItem;
		}

		/// <summary>
		/// No cast is made here, so any object, including null, can be handed to
		/// HelperObject.ToStringOrEmpty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConverterParaTextoOuVazio(object valor)
		{
			return HelperObject.ToStringOrEmpty(valor);
		}

		/// <summary>
		/// File.Exists does not throw: a null, empty or invalid path, or one the process may not
		/// read, yields false just like a missing file.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ArquivoExiste(object caminho)
		{
			return File.Exists((string)caminho);
		}

		/// <summary>
		/// Clear empties the list in place, so every holder of the same list reference sees it
		/// empty afterwards.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void LimparListaAliquotas(object lista)
		{
			((List<IEcfAliquota>)lista).Clear();
		}

		/// <summary>
		/// The aliquota setters cast to the concrete EcfAliquota class rather than the IEcfAliquota
		/// interface the list holds, so an item of another implementation throws
		/// InvalidCastException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirIdAliquota(object aliquota, int valor)
		{
			((EcfAliquota)aliquota).Id = valor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object LimparEspacos(object texto)
		{
			return HelperString.LimparEspacos((string)texto);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirIndiceAliquota(object aliquota, object indice)
		{
			((EcfAliquota)aliquota).Indice = (string)indice;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirTipoAliquota(object aliquota, Tributacao valor)
		{
			((EcfAliquota)aliquota).Tipo = valor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirPercentualAliquota(object aliquota, decimal valor)
		{
			((EcfAliquota)aliquota).Percentual = valor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirValorAliquota(object aliquota, decimal valor)
		{
			((EcfAliquota)aliquota).Valor = valor;
		}

		/// <summary>
		/// The instance Equals compares ordinally and case-sensitively: "abc" against "ABC" is
		/// false, a null texto throws NullReferenceException, and a null outro returns false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool TextoIgual(object texto, object outro)
		{
			return ((string)texto).Equals((string)outro);
		}

		/// <summary>
		/// Contains is ordinal and case-sensitive; an empty trecho returns true for any texto, and
		/// a null trecho throws ArgumentNullException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool TextoContem(object texto, object trecho)
		{
			return ((string)texto).Contains((string)trecho);
		}

		/// <summary>
		/// Hands the numeric return code to TratarRetornoDoComando on the instance; how each code
		/// is handled is decided there, not here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void TratarRetorno(object ecf, int codigoRetorno)
		{
			((EcfDefault)ecf).TratarRetornoDoComando(codigoRetorno);
		}

		/// <summary>
		/// ToArray copies the elements into a new array, so later Add or Clear calls on the list do
		/// not change the returned array.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConverterListaParaArray(object lista)
		{
			return ((List<string>)lista).ToArray();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void LimparListaComprovantesNaoFiscais(object lista)
		{
			((List<IEcfComprovanteNaoFiscal>)lista).Clear();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirIdComprovanteNaoFiscal(object comprovante, int valor)
		{
			((EcfComprovanteNaoFiscal)comprovante).Id = valor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirIndiceComprovanteNaoFiscal(object comprovante, object indice)
		{
			((EcfComprovanteNaoFiscal)comprovante).Indice = (string)indice;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirDescricaoComprovanteNaoFiscal(object comprovante, object descricao)
		{
			((EcfComprovanteNaoFiscal)comprovante).Descricao = (string)descricao;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirContadorComprovanteNaoFiscal(object comprovante, int valor)
		{
			((EcfComprovanteNaoFiscal)comprovante).Contador = valor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirValorComprovanteNaoFiscal(object comprovante, decimal valor)
		{
			((EcfComprovanteNaoFiscal)comprovante).Valor = valor;
		}

		/// <summary>
		/// A smaller Length truncates, so "ABCDEFGH" set to 4 becomes "ABCD"; a larger one pads
		/// with '\0' characters, and a negative value throws ArgumentOutOfRangeException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirTamanhoStringBuilder(object construtor, int tamanho)
		{
			((StringBuilder)construtor).Length = tamanho;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void LimparListaEspeciesPagamento(object lista)
		{
			((List<IEcfEspeciePagamento>)lista).Clear();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirIdEspeciePagamento(object especie, int valor)
		{
			((EcfEspeciePagamento)especie).Id = valor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirIndiceEspeciePagamento(object especie, object indice)
		{
			((EcfEspeciePagamento)especie).Indice = (string)indice;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirDescricaoEspeciePagamento(object especie, object descricao)
		{
			((EcfEspeciePagamento)especie).Descricao = (string)descricao;
		}

		/// <summary>
		/// Unlike TextoIgual, the == operator accepts null on either side: two nulls compare equal,
		/// and null against "" is false; the comparison is still ordinal.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool CompararTexto(object texto, object outro)
		{
			return (string)texto == (string)outro;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirPermiteVinculadoEspeciePagamento(object especie, bool valor)
		{
			((EcfEspeciePagamento)especie).PermiteVinculado = valor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirValorEspeciePagamento(object especie, decimal valor)
		{
			((EcfEspeciePagamento)especie).Valor = valor;
		}

		/// <summary>
		/// string.Format uses the current culture, e.g. "{0}-{1}" with "A" and 7 gives "A-7"; a
		/// placeholder such as {2} beyond the two arguments throws FormatException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FormatarTexto(object formato, object primeiro, object segundo)
		{
			return string.Format((string)formato, primeiro, segundo);
		}

		/// <summary>
		/// Writes straight onto the EcfDefault instance, so the value is seen by every later reader
		/// of that same instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirVersaoSoftwareBasico(object ecf, object versao)
		{
			((EcfDefault)ecf).VersaoSoftwareBasico = (string)versao;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirDataHoraSoftwareBasico(object ecf, DateTime valor)
		{
			((EcfDefault)ecf).DataHoraSoftwareBasico = valor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ObterModelo(object ecf)
		{
			return ((EcfDefault)ecf).Modelo;
		}

		/// <summary>
		/// IsNullOrWhiteSpace is true for null, "" and text made only of white space such as "   ",
		/// so raw fields need no trimming before this test.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool TextoVazio(object texto)
		{
			return string.IsNullOrWhiteSpace((string)texto);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirNumeroFabricacao(object ecf, object numero)
		{
			((EcfDefault)ecf).NumeroFabricacao = (string)numero;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirLetraMf(object ecf, object letra)
		{
			((EcfDefault)ecf).LetraMf = (string)letra;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirModelo(object ecf, object modelo)
		{
			((EcfDefault)ecf).Modelo = (string)modelo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirTipo(object ecf, object tipo)
		{
			((EcfDefault)ecf).Tipo = (string)tipo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirNumeroEcf(object ecf, int valor)
		{
			((EcfDefault)ecf).NumeroEcf = valor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ObterNumeroFabricacao(object ecf)
		{
			return ((EcfDefault)ecf).NumeroFabricacao;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirNumeroUsuario(object ecf, int valor)
		{
			((EcfDefault)ecf).NumeroUsuario = valor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirPermiteDescontoIss(object ecf, bool valor)
		{
			((EcfDefault)ecf).PermiteDescontoIss = valor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void LimparListaRelatoriosGerenciais(object lista)
		{
			((List<IEcfRelatorioGerencial>)lista).Clear();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirIdRelatorioGerencial(object relatorio, int valor)
		{
			((EcfRelatorioGerencial)relatorio).Id = valor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirIndiceRelatorioGerencial(object relatorio, object indice)
		{
			((EcfRelatorioGerencial)relatorio).Indice = (string)indice;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirDescricaoRelatorioGerencial(object relatorio, object descricao)
		{
			((EcfRelatorioGerencial)relatorio).Descricao = (string)descricao;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirContadorRelatorioGerencial(object relatorio, int valor)
		{
			((EcfRelatorioGerencial)relatorio).Contador = valor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ObterTipo(object ecf)
		{
			return ((EcfDefault)ecf).Tipo;
		}

		/// <summary>
		/// posicao must be in 0..Length-1, so for "ECF" only 0 to 2 are valid and 3 throws
		/// IndexOutOfRangeException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static char ObterCaractere(object texto, int posicao)
		{
			return ((string)texto)[posicao];
		}

		/// <summary>
		/// Reads the builder's current contents, which reflect any earlier truncation or '\0'
		/// padding from DefinirTamanhoStringBuilder; an index outside the current Length throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static char ObterCaractereStringBuilder(object construtor, int posicao)
		{
			return ((StringBuilder)construtor)[posicao];
		}

		/// <summary>
		/// Only stores the value; ChamarVerificarDataHora is a separate call, so setting DataHora
		/// does not by itself run the check.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirDataHora(object ecf, DateTime valor)
		{
			((EcfDefault)ecf).DataHora = valor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ChamarVerificarDataHora(object ecf)
		{
			((EcfDefault)ecf).VerificarDataHora();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ObterLetraMf(object ecf)
		{
			return ((EcfDefault)ecf).LetraMf;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DateTime ObterDataHora(object ecf)
		{
			return ((EcfDefault)ecf).DataHora;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ObterCoo(object ecf)
		{
			return ((EcfDefault)ecf).Coo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ObterNumeroUsuario(object ecf)
		{
			return ((EcfDefault)ecf).NumeroUsuario;
		}

		/// <summary>
		/// This is the only helper that casts to EpsonBase instead of EcfDefault, so it fails for
		/// other EcfDefault subclasses; the argument must be an EcfDepoisEmitirLeituraXEventArgs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DispararEmitiuLeituraX(object ecf, object argumentos)
		{
			((EpsonBase)ecf).OnEmitiuLeituraXAberturaJornadaFiscalEvent((EcfDepoisEmitirLeituraXEventArgs)argumentos);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ChamarEmitirSuprimento(object ecf, decimal valor)
		{
			((EcfDefault)ecf).EmitirSuprimento(valor);
		}

		/// <summary>
		/// The product getters read through the IEcfProdutoServico interface, so any implementation
		/// works, unlike the concrete-class casts used by the setters above.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ObterCodigoProduto(object produto)
		{
			return ((IEcfProdutoServico)produto).Codigo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CopiarTexto(object texto, int tamanho)
		{
			return HelperString.CopiarTexto((string)texto, tamanho);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ObterDescricaoProduto(object produto)
		{
			return ((IEcfProdutoServico)produto).Descricao;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static decimal ObterQuantidadeProduto(object produto)
		{
			return ((IEcfProdutoServico)produto).Quantidade;
		}

		/// <summary>
		/// All parameters are already typed, so nothing is cast; valor, the integer and decimal
		/// digit counts and the completar flag go unchanged to HelperDecimal.FormatarCampoValor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FormatarCampoValor(decimal valor, int inteiros, int decimais, bool completar)
		{
			return HelperDecimal.FormatarCampoValor(valor, inteiros, decimais, completar);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ObterUnidadeMedidaProduto(object produto)
		{
			return ((IEcfProdutoServico)produto).UnidadeMedida;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static decimal ObterPrecoUnitarioProduto(object produto)
		{
			return ((IEcfProdutoServico)produto).PrecoUnitario;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Tributacao ObterTipoTributacaoProduto(object produto)
		{
			return ((IEcfProdutoServico)produto).TipoTributacao;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static decimal ObterPercentualAliquotaProduto(object produto)
		{
			return ((IEcfProdutoServico)produto).PercentualAliquota;
		}

		/// <summary>
		/// Passes the product's tax type and rate straight to EncontrarAliquota and returns its
		/// result boxed as object without inspecting it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ChamarEncontrarAliquota(object ecf, Tributacao tipoTributacao, decimal percentualAliquota)
		{
			return ((EcfDefault)ecf).EncontrarAliquota(tipoTributacao, percentualAliquota);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ObterDescricaoEspeciePagamento(object especie)
		{
			return ((IEcfEspeciePagamento)especie).Descricao;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static decimal ObterValorEspeciePagamento(object especie)
		{
			return ((IEcfEspeciePagamento)especie).Valor;
		}

		/// <summary>
		/// string.Concat treats a null part as empty, so ("A", null, "B") gives "AB" rather than
		/// throwing; non-string arguments still fail at the cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatenarTexto(object primeiro, object segundo, object terceiro)
		{
			return string.Concat((string)primeiro, (string)segundo, (string)terceiro);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ObterNumeroItemDescontoAcrescimo(object item)
		{
			return ((IEcfDescontoAcrescimoItem)item).NumeroItem;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static EcfTipo.DescontoAcrescimo ObterTipoDescontoAcrescimoItem(object item)
		{
			return ((IEcfDescontoAcrescimoItem)item).Tipo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static decimal ObterValorDescontoAcrescimoItem(object item)
		{
			return ((IEcfDescontoAcrescimoItem)item).Valor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ObterDocumentoConsumidor(object consumidor)
		{
			return ((IEcfConsumidor)consumidor).Documento;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ObterNomeConsumidor(object consumidor)
		{
			return ((IEcfConsumidor)consumidor).Nome;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ObterEnderecoConsumidor(object consumidor)
		{
			return ((IEcfConsumidor)consumidor).Endereco;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static decimal ObterValorItemComprovanteNaoFiscal(object item)
		{
			return ((IEcfRegistrarItemComprovanteNaoFiscal)item).Valor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ObterDescricaoItemComprovanteNaoFiscal(object item)
		{
			return ((IEcfRegistrarItemComprovanteNaoFiscal)item).Descricao;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ObterIndiceComprovanteNaoFiscal(object comprovante)
		{
			return ((IEcfComprovanteNaoFiscal)comprovante).Indice;
		}

		/// <summary>
		/// Together with Descartar, this lets a caller walk and release a sequence through the
		/// untyped IEnumerator; once MoveNext returns false there is no current element.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool MoverProximo(object enumerador)
		{
			return ((IEnumerator)enumerador).MoveNext();
		}

		/// <summary>
		/// An object that does not implement IDisposable throws InvalidCastException rather than
		/// being skipped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Descartar(object objeto)
		{
			((IDisposable)objeto).Dispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static decimal ObterValorDescontoAcrescimo(object descontoAcrescimo)
		{
			return ((IEcfDescontoAcrescimo)descontoAcrescimo).Valor;
		}

		/// <summary>
		/// Decimal equality ignores trailing zeros, so 1.5m equals 1.50m; no rounding is applied,
		/// so 1.499m and 1.5m differ.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ValoresIguais(decimal valor, decimal outro)
		{
			return valor == outro;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static EcfTipo.DescontoAcrescimo ObterTipoDescontoAcrescimo(object descontoAcrescimo)
		{
			return ((IEcfDescontoAcrescimo)descontoAcrescimo).Tipo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ObterEspeciePagamentoComprovante(object comprovante)
		{
			return ((IEcfComprovanteCreditoDebito)comprovante).EspeciePagamento;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ObterNumeroParcelasComprovante(object comprovante)
		{
			return ((IEcfComprovanteCreditoDebito)comprovante).NumeroParcelas;
		}

		/// <summary>
		/// InvariantCulture formats 1234.5m as "1234.5" whatever the machine's regional settings
		/// are; callers must cast the returned object back to IFormatProvider or CultureInfo.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ObterCulturaInvariante()
		{
			return CultureInfo.InvariantCulture;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ChamarProcessarDadosUltimaReducaoZ(object ecf)
		{
			((EcfDefault)ecf).ProcessarDadosUltimaReducaoZ();
		}

		/// <summary>
		/// Writes the COO into the Reducao Z data through its interface; ObterCrz and
		/// DefinirCrzReducaoZ carry the CRZ counter the same way.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirCooReducaoZ(object dadosReducaoZ, int valor)
		{
			((IEcfDadosReducaoZ)dadosReducaoZ).Coo = valor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ObterCrz(object ecf)
		{
			return ((EcfDefault)ecf).Crz;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirCrzReducaoZ(object dadosReducaoZ, int valor)
		{
			((IEcfDadosReducaoZ)dadosReducaoZ).Crz = valor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ChamarSalvarDadosUltimaReducaoZ(object ecf)
		{
			((EcfDefault)ecf).SalvarDadosUltimaReducaoZ();
		}

		/// <summary>
		/// The date getters cast to EcfLeituraMemoriaFiscalData, while LeituraImpressa,
		/// LeituraCompleta and ObterNomeArquivoLeitura cast to EcfLeituraMemoriaFiscal, so only the
		/// Data type yields a date range.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DateTime ObterDataInicialLeitura(object leitura)
		{
			return ((EcfLeituraMemoriaFiscalData)leitura).DataInicial;
		}

		/// <summary>
		/// Forwards to HelperDate.FormatarData with the requested FormatoData and returns the text
		/// boxed as object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FormatarData(DateTime data, FormatoData formato)
		{
			return HelperDate.FormatarData(data, formato);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DateTime ObterDataFinalLeitura(object leitura)
		{
			return ((EcfLeituraMemoriaFiscalData)leitura).DataFinal;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool LeituraImpressa(object leitura)
		{
			return ((EcfLeituraMemoriaFiscal)leitura).Impressa;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool LeituraCompleta(object leitura)
		{
			return ((EcfLeituraMemoriaFiscal)leitura).Completa;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ObterNomeArquivoLeitura(object leitura)
		{
			return ((EcfLeituraMemoriaFiscal)leitura).NomeArquivo;
		}
    }
}
