/*
 * Gives BematechDefault a set of static one-step helpers. Each helper takes object-typed
 * arguments, casts them to a concrete string, list, ECF class or ECF interface, and performs
 * exactly one read, write, call, conversion or decimal operation. None of them keeps state of its
 * own: every value comes in as a parameter and every effect lands on the object passed. A wrong
 * runtime type raises InvalidCastException at the cast, and a null target raises
 * NullReferenceException at the member access. NoInlining keeps each helper as its own call frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Ecf.Events;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Bematech
{
    public partial class BematechDefault : EcfDefault
    {
        /// <summary>
        /// Delegates to HelperString.CopiarTexto, so the slicing, padding and bounds rules for
        /// inicio, tamanho and completar are the helper's; the result comes back boxed as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CopiarTexto(object texto, int inicio, int tamanho, bool completar)
        {
            return HelperString.CopiarTexto((string)texto, inicio, tamanho, completar);
        }

        /// <summary>
        /// Joins three strings with string.Concat, which treats a null argument as empty, so ("AB",
        /// null, "C") yields "ABC" instead of throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Concatenar(object primeiro, object segundo, object terceiro)
        {
            return string.Concat((string)primeiro, (string)segundo, (string)terceiro);
        }

        /// <summary>
        /// Ordinal, case-sensitive substring test; an empty valor always matches, and a null valor
        /// makes Contains throw ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool Contem(object texto, object valor)
        {
            return ((string)texto).Contains((string)valor);
        }

        /// <summary>
        /// Reads one character by zero-based position; an indice below zero or at or past the
        /// length throws IndexOutOfRangeException, so callers must check the length first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static char ObterCaractere(object texto, int indice)
        {
            return ((string)texto)[indice];
        }

        /// <summary>
        /// Passes a raw command return code to the instance's own TratarRetornoDoComando, so all
        /// return-code interpretation stays in one place on EcfDefault.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void TratarRetorno(object ecfDefault, int codigoRetorno)
        {
            ((EcfDefault)ecfDefault).TratarRetornoDoComando(codigoRetorno);
        }

        /// <summary>
        /// The argument must be an actual List&lt;IEcfComprovanteNaoFiscal&gt;, not just another
        /// IList, or the cast fails; Clear empties the caller's own list in place.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LimparComprovantesNaoFiscais(object lista)
        {
            ((List<IEcfComprovanteNaoFiscal>)lista).Clear();
        }

        /// <summary>
        /// Returns true for null, for an empty string and for text made only of whitespace, so "
        /// " counts as empty here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool EstaVazio(object texto)
        {
            return string.IsNullOrWhiteSpace((string)texto);
        }

        /// <summary>
        /// The setters below for non-fiscal receipts cast to the concrete EcfComprovanteNaoFiscal,
        /// so an object that only implements IEcfComprovanteNaoFiscal fails the cast even though
        /// the getter further down accepts it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirIdComprovanteNaoFiscal(object comprovante, int value)
        {
            ((EcfComprovanteNaoFiscal)comprovante).Id = value;
        }

        /// <summary>
        /// Returns the invariant culture boxed as object, for formatting or parsing that must not
        /// change with the machine's regional settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterCulturaInvariante()
        {
            return System.Globalization.CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Delegates padding to HelperString.PreencherComCaractere; direcao picks the side, tamanho
        /// the target width and caractere the fill, as that helper defines them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PreencherComCaractere(object texto, Direcao direcao, int tamanho, char caractere)
        {
            return HelperString.PreencherComCaractere((string)texto, direcao, tamanho, caractere);
        }

        /// <summary>
        /// Stores the index text as given, with no trimming or validation.
        /// </summary>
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

        /// <summary>
        /// Sets the receipt counter; the value is stored exactly as passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirContadorComprovanteNaoFiscal(object comprovante, int value)
        {
            ((EcfComprovanteNaoFiscal)comprovante).Contador = value;
        }

        /// <summary>
        /// Stores the decimal amount without rounding, so any scale the caller supplies is kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirValorComprovanteNaoFiscal(object comprovante, decimal value)
        {
            ((EcfComprovanteNaoFiscal)comprovante).Valor = value;
        }

        /// <summary>
        /// Same in-place Clear as for non-fiscal receipts, but the argument must be a
        /// List&lt;IEcfEspeciePagamento&gt;.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LimparEspeciesPagamento(object lista)
        {
            ((List<IEcfEspeciePagamento>)lista).Clear();
        }

        /// <summary>
        /// Like the receipt setters, the payment-type setters need the concrete
        /// EcfEspeciePagamento, not only the interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirIdEspeciePagamento(object especie, int value)
        {
            ((EcfEspeciePagamento)especie).Id = value;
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
        /// Records whether the payment type accepts a linked voucher, as a plain boolean on the
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirPermiteVinculado(object especie, bool value)
        {
            ((EcfEspeciePagamento)especie).PermiteVinculado = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirValorEspeciePagamento(object especie, decimal value)
        {
            ((EcfEspeciePagamento)especie).Valor = value;
        }

        /// <summary>
        /// Writes the firmware version text onto the EcfDefault instance; later readers of
        /// VersaoSoftwareBasico see this value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirVersaoSoftwareBasico(object ecfDefault, object versao)
        {
            ((EcfDefault)ecfDefault).VersaoSoftwareBasico = (string)versao;
        }

        /// <summary>
        /// Convert.ToDateTime parses with the current culture, so "01/02/2020" can mean January or
        /// February depending on the machine; a null string yields DateTime.MinValue, and malformed
        /// text throws FormatException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime ConverterParaData(object texto)
        {
            return System.Convert.ToDateTime((string)texto);
        }

        /// <summary>
        /// Sets the firmware date and time; no conversion or validation happens here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirDataHoraSoftwareBasico(object ecfDefault, DateTime value)
        {
            ((EcfDefault)ecfDefault).DataHoraSoftwareBasico = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirModelo(object ecfDefault, object modelo)
        {
            ((EcfDefault)ecfDefault).Modelo = (string)modelo;
        }

        /// <summary>
        /// Stores the ECF number as an int; any parsing from printer text must happen before this
        /// call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirNumeroEcf(object ecfDefault, int value)
        {
            ((EcfDefault)ecfDefault).NumeroEcf = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirNumeroFabricacao(object ecfDefault, object numeroFabricacao)
        {
            ((EcfDefault)ecfDefault).NumeroFabricacao = (string)numeroFabricacao;
        }

        /// <summary>
        /// Stores the memory-fiscal letter as text; ObterLetraMf below reads back the same
        /// property.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirLetraMf(object ecfDefault, object letraMf)
        {
            ((EcfDefault)ecfDefault).LetraMf = (string)letraMf;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirNumeroUsuario(object ecfDefault, int value)
        {
            ((EcfDefault)ecfDefault).NumeroUsuario = value;
        }

        /// <summary>
        /// Trim removes leading and trailing whitespace only, so " 12 3 " becomes "12 3"; a null
        /// argument throws NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RemoverEspacos(object texto)
        {
            return ((string)texto).Trim();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirPermiteDescontoIss(object ecfDefault, bool value)
        {
            ((EcfDefault)ecfDefault).PermiteDescontoIss = value;
        }

        /// <summary>
        /// In-place Clear of the managerial-report list, which must be a
        /// List&lt;IEcfRelatorioGerencial&gt;.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LimparRelatoriosGerenciais(object lista)
        {
            ((List<IEcfRelatorioGerencial>)lista).Clear();
        }

        /// <summary>
        /// The managerial-report setters cast to the concrete EcfRelatorioGerencial.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirIdRelatorioGerencial(object relatorio, int value)
        {
            ((EcfRelatorioGerencial)relatorio).Id = value;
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
        internal static void DefinirContadorRelatorioGerencial(object relatorio, int value)
        {
            ((EcfRelatorioGerencial)relatorio).Contador = value;
        }

        /// <summary>
        /// Returns the current AppDomain boxed, for use with ObterDiretorioBase to locate files
        /// next to the application.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterDominioAtual()
        {
            return AppDomain.CurrentDomain;
        }

        /// <summary>
        /// Reads the AppDomain's base directory, the folder the application loads from, not the
        /// process working directory.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterDiretorioBase(object dominio)
        {
            return ((AppDomain)dominio).BaseDirectory;
        }

        /// <summary>
        /// Path.Combine inserts a separator when needed, and if complemento is itself rooted the
        /// result is just complemento; a null argument throws ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CombinarCaminho(object caminho, object complemento)
        {
            return Path.Combine((string)caminho, (string)complemento);
        }

        /// <summary>
        /// Writes one key under one section of the INI file; how the file is created or flushed is
        /// up to IniFile.Write.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void GravarIni(object iniFile, object secao, object chave, object valor)
        {
            ((IniFile)iniFile).Write((string)secao, (string)chave, (string)valor);
        }

        /// <summary>
        /// Releases the object through IDisposable; it must not be used afterwards, and an object
        /// that does not implement IDisposable fails the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Descartar(object objeto)
        {
            ((IDisposable)objeto).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirTipo(object ecfDefault, object tipo)
        {
            ((EcfDefault)ecfDefault).Tipo = (string)tipo;
        }

        /// <summary>
        /// Reads one key from one section through IniFile.Read and returns the result boxed; what
        /// comes back for a missing key is up to IniFile.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LerIni(object iniFile, object secao, object chave)
        {
            return ((IniFile)iniFile).Read((string)secao, (string)chave);
        }

        /// <summary>
        /// Returns the application id stored on the EcfDefault instance, boxed as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterIdAplicativo(object ecfDefault)
        {
            return ((EcfDefault)ecfDefault).IdAplicativo;
        }

        /// <summary>
        /// ToLower uses the current culture, so the result for some letters can differ between
        /// machines; a null argument throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ParaMinusculas(object texto)
        {
            return ((string)texto).ToLower();
        }

        /// <summary>
        /// Hands the port name to ConfigurarPortaEcf on the instance; opening or validating the
        /// port is done there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConfigurarPorta(object ecfDefault, object porta)
        {
            ((EcfDefault)ecfDefault).ConfigurarPortaEcf((string)porta);
        }

        /// <summary>
        /// DateTime inequality compares ticks only and ignores Kind, so a Utc value and a Local
        /// value with the same ticks count as equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DatasDiferentes(DateTime primeira, DateTime segunda)
        {
            return primeira != segunda;
        }

        /// <summary>
        /// Composite format with exactly two arguments, so "{0}-{1}" with 5 and 7 gives "5-7"; a
        /// placeholder such as {2} throws FormatException and a null format throws
        /// ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Formatar(object formato, object primeiro, object segundo)
        {
            return string.Format((string)formato, primeiro, segundo);
        }

        /// <summary>
        /// Sets the ECF date and time kept on the instance; VerificarDataHora below runs
        /// separately, so this setter alone triggers no check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirDataHora(object ecfDefault, DateTime value)
        {
            ((EcfDefault)ecfDefault).DataHora = value;
        }

        /// <summary>
        /// Runs the instance's date and time check; what is compared and how a mismatch is handled
        /// lives in VerificarDataHora.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VerificarDataHoraEcf(object ecfDefault)
        {
            ((EcfDefault)ecfDefault).VerificarDataHora();
        }

        /// <summary>
        /// The getters below read back what the setters above stored on EcfDefault; the
        /// reference-type values return boxed as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterNumeroFabricacao(object ecfDefault)
        {
            return ((EcfDefault)ecfDefault).NumeroFabricacao;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterLetraMf(object ecfDefault)
        {
            return ((EcfDefault)ecfDefault).LetraMf;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterModelo(object ecfDefault)
        {
            return ((EcfDefault)ecfDefault).Modelo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime ObterDataHora(object ecfDefault)
        {
            return ((EcfDefault)ecfDefault).DataHora;
        }

        /// <summary>
        /// Returns the current COO counter from the instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ObterCoo(object ecfDefault)
        {
            return ((EcfDefault)ecfDefault).Coo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ObterNumeroUsuario(object ecfDefault)
        {
            return ((EcfDefault)ecfDefault).NumeroUsuario;
        }

        /// <summary>
        /// The object must be a BematechDefault, not just any EcfDefault, because the X-reading
        /// event raiser is declared on this class; the arguments must be
        /// EcfDepoisEmitirLeituraXEventArgs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NotificarLeituraXAberturaJornadaFiscal(object ecfDefault, object argumentos)
        {
            ((BematechDefault)ecfDefault).OnEmitiuLeituraXAberturaJornadaFiscalEvent((EcfDepoisEmitirLeituraXEventArgs)argumentos);
        }

        /// <summary>
        /// Passes the supply amount to EmitirSuprimento on the instance, which sends the command;
        /// the value is not checked here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EmitirSuprimentoEcf(object ecfDefault, decimal valor)
        {
            ((EcfDefault)ecfDefault).EmitirSuprimento(valor);
        }

        /// <summary>
        /// Consumer getters accept any IEcfConsumidor, unlike the setters above, which need
        /// concrete classes.
        /// </summary>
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
        /// Delegates to HelperDecimal.FormatarCampoValor; inteiros and decimais give the field's
        /// digit counts and separador whether a separator is written, under that helper's rules.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatarCampoValor(decimal valor, int inteiros, int decimais, bool separador)
        {
            return HelperDecimal.FormatarCampoValor(valor, inteiros, decimais, separador);
        }

        /// <summary>
        /// Encoding.Default is the system ANSI code page on .NET Framework but UTF-8 on .NET Core
        /// and later, so decoded bytes can differ by runtime.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterCodificacaoPadrao()
        {
            return Encoding.Default;
        }

        /// <summary>
        /// Decodes the whole byte array with the given encoding; a null array throws
        /// ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterTexto(object codificacao, object bytes)
        {
            return ((Encoding)codificacao).GetString((byte[])bytes);
        }

        /// <summary>
        /// Joins every element of a string array in order, with null elements treated as empty; the
        /// argument must be a string[].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatenarTextos(object textos)
        {
            return string.Concat((string[])textos);
        }

        /// <summary>
        /// The item discount or surcharge getters read through IEcfDescontoAcrescimoItem: the item
        /// number, then the type and the value below.
        /// </summary>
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

        /// <summary>
        /// Decimal arithmetic is exact for decimal fractions: 2.5 * 4 gives 10.0, and a result
        /// outside the decimal range throws OverflowException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal Multiplicar(decimal primeiro, decimal segundo)
        {
            return primeiro * segundo;
        }

        /// <summary>
        /// A zero divisor throws DivideByZeroException; otherwise the quotient is rounded to
        /// decimal precision, so 10 / 3 gives 3.3333333333333333333333333333.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal Dividir(decimal dividendo, decimal divisor)
        {
            return dividendo / divisor;
        }

        /// <summary>
        /// Plain decimal subtraction; the operands' scales carry into the result, so 5.00 - 1 gives
        /// 4.00.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal Subtrair(decimal primeiro, decimal segundo)
        {
            return primeiro - segundo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal Somar(decimal primeiro, decimal segundo)
        {
            return primeiro + segundo;
        }

        /// <summary>
        /// Same type and value reads as the item version, but for a whole-document discount or
        /// surcharge through IEcfDescontoAcrescimo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static EcfTipo.DescontoAcrescimo ObterTipoDescontoAcrescimo(object descontoAcrescimo)
        {
            return ((IEcfDescontoAcrescimo)descontoAcrescimo).Tipo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal ObterValorDescontoAcrescimo(object descontoAcrescimo)
        {
            return ((IEcfDescontoAcrescimo)descontoAcrescimo).Valor;
        }

        /// <summary>
        /// Needs a BematechDefault and an IEcfProdutoServico; the actual sale command is built
        /// inside VenderItem.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VenderItemEcf(object bematech, object produtoServico)
        {
            ((BematechDefault)bematech).VenderItem((IEcfProdutoServico)produtoServico);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal ObterPrecoUnitario(object produtoServico)
        {
            return ((IEcfProdutoServico)produtoServico).PrecoUnitario;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterCodigoProduto(object produtoServico)
        {
            return ((IEcfProdutoServico)produtoServico).Codigo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterDescricaoProduto(object produtoServico)
        {
            return ((IEcfProdutoServico)produtoServico).Descricao;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Tributacao ObterTipoTributacao(object produtoServico)
        {
            return ((IEcfProdutoServico)produtoServico).TipoTributacao;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal ObterPercentualAliquota(object produtoServico)
        {
            return ((IEcfProdutoServico)produtoServico).PercentualAliquota;
        }

        /// <summary>
        /// Looks up the matching tax rate through EncontrarAliquota, using the product's tax type
        /// and rate percentage, and returns the match boxed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object EncontrarAliquotaEcf(object ecfDefault, Tributacao tipoTributacao, decimal percentualAliquota)
        {
            return ((EcfDefault)ecfDefault).EncontrarAliquota(tipoTributacao, percentualAliquota);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal ObterQuantidade(object produtoServico)
        {
            return ((IEcfProdutoServico)produtoServico).Quantidade;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterUnidadeMedida(object produtoServico)
        {
            return ((IEcfProdutoServico)produtoServico).UnidadeMedida;
        }

        /// <summary>
        /// Delegates to HelperString.RemoveCaracteresAlfanumerico; the characters it removes or
        /// keeps are that helper's rules.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RemoverCaracteresAlfanumericos(object texto)
        {
            return HelperString.RemoveCaracteresAlfanumerico((string)texto);
        }

        /// <summary>
        /// Non-fiscal item getters read through IEcfRegistrarItemComprovanteNaoFiscal: value,
        /// description, discount or surcharge amount and type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal ObterValorItemNaoFiscal(object item)
        {
            return ((IEcfRegistrarItemComprovanteNaoFiscal)item).Valor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterDescricaoItemNaoFiscal(object item)
        {
            return ((IEcfRegistrarItemComprovanteNaoFiscal)item).Descricao;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal ObterValorDescontoAcrescimoItemNaoFiscal(object item)
        {
            return ((IEcfRegistrarItemComprovanteNaoFiscal)item).ValorDescontoAcrescimo;
        }

        /// <summary>
        /// Decimal comparison ignores scale, so 1.0 and 1.00 are equal and MenorOuIgual(1.0m,
        /// 1.00m) is true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MenorOuIgual(decimal primeiro, decimal segundo)
        {
            return primeiro <= segundo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static EcfTipo.DescontoAcrescimo ObterDescontoAcrescimoItemNaoFiscal(object item)
        {
            return ((IEcfRegistrarItemComprovanteNaoFiscal)item).DescontoAcrescimo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterIndiceComprovanteNaoFiscal(object comprovante)
        {
            return ((IEcfComprovanteNaoFiscal)comprovante).Indice;
        }

        /// <summary>
        /// Strict comparison: equal values, including 1.0 against 1.00, return false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool Maior(decimal primeiro, decimal segundo)
        {
            return primeiro > segundo;
        }

        /// <summary>
        /// Returns the payment-type property of a credit or debit voucher, boxed as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterEspeciesPagamento(object comprovante)
        {
            return ((IEcfComprovanteCreditoDebito)comprovante).EspeciePagamento;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ObterDocumentoComprovante(object comprovante)
        {
            return ((IEcfComprovanteCreditoDebito)comprovante).Documento;
        }

        /// <summary>
        /// Environment.NewLine is "\r\n" on Windows and "\n" on Unix-like systems.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterNovaLinha()
        {
            return Environment.NewLine;
        }

        /// <summary>
        /// Runs ProcessarDadosUltimaReducaoZ on the instance; the helpers below can then set Coo
        /// and Crz on a IEcfDadosReducaoZ and call SalvarDadosReducaoZ to save.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ProcessarDadosReducaoZ(object ecfDefault)
        {
            ((EcfDefault)ecfDefault).ProcessarDadosUltimaReducaoZ();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirCooReducaoZ(object dadosReducaoZ, int value)
        {
            ((IEcfDadosReducaoZ)dadosReducaoZ).Coo = value;
        }

        /// <summary>
        /// Returns the CRZ counter from the instance, for example to copy into the Z-reduction data
        /// through DefinirCrzReducaoZ.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ObterCrz(object ecfDefault)
        {
            return ((EcfDefault)ecfDefault).Crz;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirCrzReducaoZ(object dadosReducaoZ, int value)
        {
            ((IEcfDadosReducaoZ)dadosReducaoZ).Crz = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SalvarDadosReducaoZ(object ecfDefault)
        {
            ((EcfDefault)ecfDefault).SalvarDadosUltimaReducaoZ();
        }

        /// <summary>
        /// Reads the start date of a fiscal-memory reading by date; the argument must be the
        /// concrete EcfLeituraMemoriaFiscalData.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime ObterDataInicial(object dados)
        {
            return ((EcfLeituraMemoriaFiscalData)dados).DataInicial;
        }

        /// <summary>
        /// Delegates to HelperDate.FormatarData; the text layout for each FormatoData value is set
        /// there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatarData(DateTime data, FormatoData formato)
        {
            return HelperDate.FormatarData(data, formato);
        }

        /// <summary>
        /// Reads the end date of the same fiscal-memory reading; with ObterDataInicial it gives the
        /// date range to format.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime ObterDataFinal(object dados)
        {
            return ((EcfLeituraMemoriaFiscalData)dados).DataFinal;
        }
    }
}
