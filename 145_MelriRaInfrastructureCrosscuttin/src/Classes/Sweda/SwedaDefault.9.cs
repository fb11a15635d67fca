/*
 * Each helper in this file takes its inputs as object, casts them to the ECF type it expects, and
 * then does one thing: a property read or write, an instance-method call, a decimal operation, or
 * a single framework call. The helpers keep no state of their own. Everything they touch lives in
 * the objects passed in. Reference-type results come back as object, so callers must cast them
 * back, while int, decimal, bool, DateTime and enum results keep their types. Every helper is
 * static and marked NoInlining, so the JIT keeps each one as a separate call with its own stack
 * frame. A wrong runtime type fails with InvalidCastException inside the helper. A null receiver
 * passes the cast and then fails on the member access.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Sweda
{
    public partial class SwedaDefault : EcfDefault
    {
        /// <summary>
        /// Casts to the concrete EcfRelatorioGerencial class, not to IEcfRelatorioGerencial as
        /// LerIndiceRelatorioGerencial does further down, so any other implementation of that
        /// interface throws InvalidCastException here before Contador is written.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void GravarContadorRelatorioGerencial(object a, int value)
        {
            ((EcfRelatorioGerencial)a).Contador = value;
        }

        /// <summary>
        /// The new value goes through a (String) cast, so null is stored as null. A non-string,
        /// such as a boxed int, throws InvalidCastException before Tipo is touched.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void GravarTipo(object a, object c)
        {
            ((EcfDefault)a).Tipo = ((String)(c));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LerNovaLinha()
        {
            // Environment.NewLine depends on the platform: "\r\n" on Windows and "\n" on Unix-like
            // systems. Text built with it can therefore differ in length from one machine to
            // another.
            return Environment.NewLine;
        }

        /// <summary>
        /// Returns IdAplicativo as object. Like the other object-returning readers, it gives no
        /// typed result, so the caller casts it back before use.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LerIdAplicativo(object a)
        {
            return ((EcfDefault)(a)).IdAplicativo;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LerMd5(object a)
        {
            return ((EcfDefault)(a)).Md5;
        }

        /// <summary>
        /// DateTime inequality compares only Ticks and ignores Kind. A UTC value and a Local value
        /// with the same ticks count as equal, while two values one tick apart count as different.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool DatasSaoDiferentes(DateTime a, DateTime c)
        {
            return a != c;
        }

        /// <summary>
        /// A null format throws ArgumentNullException. Placeholders such as {2} throw
        /// FormatException because only two arguments are supplied. Example: "{0}-{1}" with 7 and
        /// "A" gives "7-A", and a null c or d renders as empty text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FormatarTexto(object a, object c, object d)
        {
            return String.Format(((String)(a)), c, d);
        }

        /// <summary>
        /// Assigns DataHora directly. No check runs here, so any validation VerificarDataHora
        /// performs happens only through a separate ExecutarVerificarDataHora call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void GravarDataHora(object a, DateTime value)
        {
            ((EcfDefault)a).DataHora = value;
        }

        /// <summary>
        /// Calls VerificarDataHora on the passed instance. The helper itself returns nothing, so
        /// the only effects are whatever that method does to the instance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ExecutarVerificarDataHora(object a)
        {
            ((EcfDefault)(a)).VerificarDataHora();
        }

        /// <summary>
        /// NumeroFabricacao, LetraMf and Modelo below are all read from the same EcfDefault
        /// instance and returned as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LerNumeroFabricacao(object a)
        {
            return ((EcfDefault)(a)).NumeroFabricacao;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LerLetraMf(object a)
        {
            return ((EcfDefault)(a)).LetraMf;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LerModelo(object a)
        {
            return ((EcfDefault)(a)).Modelo;
        }

        /// <summary>
        /// Returns the DateTime by value, so the caller gets a copy. Changing it does not alter the
        /// instance's DataHora, which only GravarDataHora writes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DateTime LerDataHora(object a)
        {
            return ((EcfDefault)(a)).DataHora;
        }

        /// <summary>
        /// Coo is returned as a plain int with no boxing, so it can be compared or passed on
        /// without a cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int LerCoo(object a)
        {
            return ((EcfDefault)(a)).Coo;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int LerNumeroUsuario(object a)
        {
            return ((EcfDefault)(a)).NumeroUsuario;
        }

        /// <summary>
        /// Casts to SwedaDefault rather than EcfDefault, so it needs a Sweda instance. The second
        /// argument must be an EcfDepoisEmitirLeituraXEventArgs, which is handed to
        /// OnEmitiuLeituraXAberturaJornadaFiscalEvent as is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ExecutarEmitiuLeituraXAberturaJornadaFiscal(object a, object c)
        {
            ((SwedaDefault)(a)).OnEmitiuLeituraXAberturaJornadaFiscalEvent(((MelriRa.Infrastructure.Crosscutting.Ecf.Events.EcfDepoisEmitirLeituraXEventArgs)(c)));
        }

        /// <summary>
        /// Passes valor through unchanged. Decimal keeps its scale, so 50.00m reaches
        /// EmitirSuprimento with two fractional digits intact.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ExecutarEmitirSuprimento(object a, decimal valor)
        {
            ((EcfDefault)(a)).EmitirSuprimento(valor);
        }

        /// <summary>
        /// Accepts any object that implements IEcfConsumidor, not one particular class. The name
        /// and address readers below follow the same rule.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LerDocumentoConsumidor(object a)
        {
            return ((IEcfConsumidor)(a)).Documento;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LerNomeConsumidor(object a)
        {
            return ((IEcfConsumidor)(a)).Nome;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LerEnderecoConsumidor(object a)
        {
            return ((IEcfConsumidor)(a)).Endereco;
        }

        /// <summary>
        /// Description and value both come from IEcfEspeciePagamento. The value stays a decimal, so
        /// no rounding is introduced by the read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LerDescricaoEspeciePagamento(object a)
        {
            return ((IEcfEspeciePagamento)(a)).Descricao;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal LerValorEspeciePagamento(object a)
        {
            return ((IEcfEspeciePagamento)(a)).Valor;
        }

        /// <summary>
        /// Forwards all four arguments, in the same order, to HelperDecimal.FormatarCampoValor and
        /// returns its result as object. The meaning of c, d and e is defined only by that helper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FormatarCampoValor(decimal a, int c, int d, bool e)
        {
            return MelriRa.Infrastructure.Crosscutting.Helper.HelperDecimal.FormatarCampoValor(a, c, d, e);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LerCodificacaoPadrao()
        {
            // Encoding.Default varies by runtime: it is the system's active code page on .NET
            // Framework and UTF-8 on .NET Core and later. Text decoded with it can therefore
            // differ between the two.
            return System.Text.Encoding.Default;
        }

        /// <summary>
        /// Decodes the bytes with whichever encoding is passed in a. The same bytes give different
        /// text under a different encoding, so it must match the one used to produce them. A null
        /// array throws ArgumentNullException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConverterBytesParaTexto(object a, object c)
        {
            return ((System.Text.Encoding)(a)).GetString(((byte[])(c)));
        }

        /// <summary>
        /// The argument must really be a string[]. An object[] holding strings fails the cast. Null
        /// elements count as empty, so {"A", null, "B"} gives "AB". A null array throws
        /// ArgumentNullException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatenarTextos(object a)
        {
            return string.Concat(((String[])(a)));
        }

        /// <summary>
        /// Item number, type and value come from IEcfDescontoAcrescimoItem. An object that
        /// implements only IEcfDescontoAcrescimo fails these casts.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int LerNumeroItemDescontoAcrescimo(object a)
        {
            return ((IEcfDescontoAcrescimoItem)(a)).NumeroItem;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static EcfTipo.DescontoAcrescimo LerTipoDescontoAcrescimoItem(object a)
        {
            return ((IEcfDescontoAcrescimoItem)(a)).Tipo;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal LerValorDescontoAcrescimoItem(object a)
        {
            return ((IEcfDescontoAcrescimoItem)(a)).Valor;
        }

        /// <summary>
        /// Decimal arithmetic is always checked: a product beyond about 7.9e28 throws
        /// OverflowException instead of wrapping. Scales add up, so 2.50m times 3m gives 7.50m.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal Multiplicar(decimal a, decimal c)
        {
            return a * c;
        }

        /// <summary>
        /// A zero divisor throws DivideByZeroException. The result is rounded to decimal precision:
        /// 10m / 3m gives 3.3333333333333333333333333333, and multiplying that by 3m gives
        /// 9.9999999999999999999999999999, not 10.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal Dividir(decimal a, decimal c)
        {
            return a / c;
        }

        /// <summary>
        /// Computes a minus c, so argument order matters: Subtrair(10m, 2.5m) gives 7.5m, while the
        /// reverse gives -7.5m. An out-of-range result throws OverflowException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal Subtrair(decimal a, decimal c)
        {
            return a - c;
        }

        /// <summary>
        /// Decimal addition is exact in base ten, so Somar(0.1m, 0.2m) gives exactly 0.3m, unlike
        /// double. A sum beyond the decimal range throws OverflowException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal Somar(decimal a, decimal c)
        {
            return a + c;
        }

        /// <summary>
        /// Reads from IEcfDescontoAcrescimo, a different interface from the item readers above. An
        /// object that implements only IEcfDescontoAcrescimoItem throws InvalidCastException here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static EcfTipo.DescontoAcrescimo LerTipoDescontoAcrescimo(object a)
        {
            return ((IEcfDescontoAcrescimo)(a)).Tipo;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal LerValorDescontoAcrescimo(object a)
        {
            return ((IEcfDescontoAcrescimo)(a)).Valor;
        }

        /// <summary>
        /// The product readers in this block all cast to IEcfProdutoServico. Price, quantity and
        /// rate keep the decimal type, while code, description and unit come back as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal LerPrecoUnitarioProduto(object a)
        {
            return ((IEcfProdutoServico)(a)).PrecoUnitario;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LerCodigoProduto(object a)
        {
            return ((IEcfProdutoServico)(a)).Codigo;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LerDescricaoProduto(object a)
        {
            return ((IEcfProdutoServico)(a)).Descricao;
        }

        /// <summary>
        /// TipoTributacao and PercentualAliquota are read separately. ExecutarEncontrarAliquota
        /// below takes exactly this pair of values.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static MelriRa.Infrastructure.Crosscutting.Enum.Tributacao LerTipoTributacaoProduto(object a)
        {
            return ((IEcfProdutoServico)(a)).TipoTributacao;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal LerPercentualAliquotaProduto(object a)
        {
            return ((IEcfProdutoServico)(a)).PercentualAliquota;
        }

        /// <summary>
        /// Forwards the tax type and percentage to EncontrarAliquota on the instance and returns
        /// its result untyped. What happens when nothing matches is decided by that method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ExecutarEncontrarAliquota(object a, MelriRa.Infrastructure.Crosscutting.Enum.Tributacao tipoTributacao, decimal percentualAliquota)
        {
            return ((EcfDefault)a).EncontrarAliquota(tipoTributacao, percentualAliquota);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal LerQuantidadeProduto(object a)
        {
            return ((IEcfProdutoServico)(a)).Quantidade;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LerUnidadeMedidaProduto(object a)
        {
            return ((IEcfProdutoServico)(a)).UnidadeMedida;
        }

        /// <summary>
        /// Tipo, Id and Indice are read from any IEcfAliquota implementation. Id stays an int,
        /// while Indice comes back as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static MelriRa.Infrastructure.Crosscutting.Enum.Tributacao LerTipoAliquota(object a)
        {
            return ((IEcfAliquota)(a)).Tipo;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int LerIdAliquota(object a)
        {
            return ((IEcfAliquota)(a)).Id;
        }

        /// <summary>
        /// Forwards both ints, in order, to HelperInteger.ToStringLeftZero and returns its result
        /// as object. The output format is defined by that helper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FormatarInteiroComZeros(int a, int c)
        {
            return MelriRa.Infrastructure.Crosscutting.Helper.HelperInteger.ToStringLeftZero(a, c);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LerIndiceAliquota(object a)
        {
            return ((IEcfAliquota)(a)).Indice;
        }

        /// <summary>
        /// The non-fiscal item readers all cast to IEcfRegistrarItemComprovanteNaoFiscal. Value and
        /// discount value stay decimal, and the discount kind comes back as its enum type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal LerValorItemNaoFiscal(object a)
        {
            return ((IEcfRegistrarItemComprovanteNaoFiscal)(a)).Valor;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LerDescricaoItemNaoFiscal(object a)
        {
            return ((IEcfRegistrarItemComprovanteNaoFiscal)(a)).Descricao;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal LerValorDescontoAcrescimoItemNaoFiscal(object a)
        {
            return ((IEcfRegistrarItemComprovanteNaoFiscal)(a)).ValorDescontoAcrescimo;
        }

        /// <summary>
        /// Decimal comparison uses numeric value, not scale, so MenorOuIgual(5m, 5.00m) is true, as
        /// is any case where a is smaller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool MenorOuIgual(decimal a, decimal c)
        {
            return a <= c;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static MelriRa.Infrastructure.Crosscutting.Ecf.Types.EcfTipo.DescontoAcrescimo LerDescontoAcrescimoItemNaoFiscal(object a)
        {
            return ((IEcfRegistrarItemComprovanteNaoFiscal)(a)).DescontoAcrescimo;
        }

        /// <summary>
        /// Indice here comes from IEcfComprovanteNaoFiscal, not from
        /// IEcfRegistrarItemComprovanteNaoFiscal like the item readers above.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LerIndiceComprovanteNaoFiscal(object a)
        {
            return ((IEcfComprovanteNaoFiscal)(a)).Indice;
        }

        /// <summary>
        /// Works on the non-generic IEnumerator. It returns false once the sequence is exhausted,
        /// and no helper here reads Current. An enumerator walked this way can then be released
        /// with Descartar.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AvancarEnumerador(object a)
        {
            return ((System.Collections.IEnumerator)(a)).MoveNext();
        }

        /// <summary>
        /// The object must implement IDisposable, or the cast throws InvalidCastException. Dispose
        /// is called once per call of this helper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Descartar(object a)
        {
            ((System.IDisposable)(a)).Dispose();
        }

        /// <summary>
        /// Strict comparison: Maior(5m, 5m) is false and Maior(5.01m, 5m) is true. Use MenorOuIgual
        /// for the complementary test.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool Maior(decimal a, decimal c)
        {
            return a > c;
        }

        /// <summary>
        /// EspeciePagamento comes back as object and Documento as int. Both are read from
        /// IEcfComprovanteCreditoDebito.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LerEspeciePagamentoComprovante(object a)
        {
            return ((IEcfComprovanteCreditoDebito)(a)).EspeciePagamento;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int LerDocumentoComprovante(object a)
        {
            return ((IEcfComprovanteCreditoDebito)(a)).Documento;
        }

        /// <summary>
        /// Calls ProcessarDadosUltimaReducaoZ on the instance and returns nothing. Its effects stay
        /// on the instance passed in.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ExecutarProcessarDadosUltimaReducaoZ(object a)
        {
            ((EcfDefault)(a)).ProcessarDadosUltimaReducaoZ();
        }

        /// <summary>
        /// Writes Coo onto any IEcfDadosReducaoZ object, whereas LerCoo reads it from an
        /// EcfDefault. Copying a value between the two takes one call of each.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void GravarCooReducaoZ(object a, int value)
        {
            ((IEcfDadosReducaoZ)(a)).Coo = value;
        }

        /// <summary>
        /// Crz is read from the EcfDefault instance. GravarCrzReducaoZ below writes the same kind
        /// of value onto an IEcfDadosReducaoZ.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int LerCrz(object a)
        {
            return ((EcfDefault)(a)).Crz;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void GravarCrzReducaoZ(object a, int value)
        {
            ((IEcfDadosReducaoZ)(a)).Crz = value;
        }

        /// <summary>
        /// Calls SalvarDadosUltimaReducaoZ on the instance. Nothing is returned, so failures show
        /// up only as exceptions from that method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ExecutarSalvarDadosUltimaReducaoZ(object a)
        {
            ((EcfDefault)(a)).SalvarDadosUltimaReducaoZ();
        }

        /// <summary>
        /// The date readers cast to EcfLeituraMemoriaFiscalData, and the CRZ readers further down
        /// cast to EcfLeituraMemoriaFiscalCrz. Passing one kind to the other's reader throws
        /// InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DateTime LerDataInicialLeituraMemoriaFiscal(object a)
        {
            return ((EcfLeituraMemoriaFiscalData)(a)).DataInicial;
        }

        /// <summary>
        /// Forwards the date and the FormatoData value to HelperDate.FormatarData and returns its
        /// result as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FormatarData(DateTime a, MelriRa.Infrastructure.Crosscutting.Enum.FormatoData c)
        {
            return MelriRa.Infrastructure.Crosscutting.Helper.HelperDate.FormatarData(a, c);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DateTime LerDataFinalLeituraMemoriaFiscal(object a)
        {
            return ((EcfLeituraMemoriaFiscalData)(a)).DataFinal;
        }

        /// <summary>
        /// Completa, Impressa and NomeArquivo are read through the EcfLeituraMemoriaFiscal type
        /// rather than one of its Data or Crz variants.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool LerCompletaLeituraMemoriaFiscal(object a)
        {
            return ((EcfLeituraMemoriaFiscal)(a)).Completa;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool LerImpressaLeituraMemoriaFiscal(object a)
        {
            return ((EcfLeituraMemoriaFiscal)(a)).Impressa;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LerNomeArquivoLeituraMemoriaFiscal(object a)
        {
            return ((EcfLeituraMemoriaFiscal)(a)).NomeArquivo;
        }

        /// <summary>
        /// If c is a rooted path, Path.Combine returns c alone and drops a. Example: "dir" and
        /// "a.txt" give "dir\a.txt" on Windows. A null part throws ArgumentNullException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CombinarCaminho(object a, object c)
        {
            return System.IO.Path.Combine(((String)(a)), ((String)(c)));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int LerCrzInicialLeituraMemoriaFiscal(object a)
        {
            return ((EcfLeituraMemoriaFiscalCrz)(a)).CrzInicial;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int LerCrzFinalLeituraMemoriaFiscal(object a)
        {
            return ((EcfLeituraMemoriaFiscalCrz)(a)).CrzFinal;
        }

        /// <summary>
        /// Append returns the same StringBuilder it was called on, so the result can be used for
        /// further appends. A null string appends nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AcrescentarTexto(object a, object c)
        {
            return ((System.Text.StringBuilder)(a)).Append(((String)(c)));
        }

        /// <summary>
        /// Same rules as CombinarCaminho: a rooted later part discards the earlier ones, so "a",
        /// "b", "c" gives "a\b\c" on Windows.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CombinarCaminhoTriplo(object a, object c, object d)
        {
            return System.IO.Path.Combine(((String)(a)), ((String)(c)), ((String)(d)));
        }

        /// <summary>
        /// The binary file name and the file name are read through IEcfArquivoMemoria, so any
        /// implementation is accepted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LerNomeArquivoBinarioMemoria(object a)
        {
            return ((MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces.IEcfArquivoMemoria)(a)).NomeArquivoBinario;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LerNomeArquivoMemoria(object a)
        {
            return ((MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces.IEcfArquivoMemoria)(a)).NomeArquivo;
        }

        /// <summary>
        /// These COO readers need EcfArquivoMemoriaFitaDetalheCoo, while the date readers further
        /// down need EcfArquivoMemoriaFitaDetalheData.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int LerCooInicialFitaDetalhe(object a)
        {
            return ((EcfArquivoMemoriaFitaDetalheCoo)(a)).CooInicial;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int LerCooFinalFitaDetalhe(object a)
        {
            return ((EcfArquivoMemoriaFitaDetalheCoo)(a)).CooFinal;
        }

        /// <summary>
        /// Deleting a file that does not exist does not throw. A null path throws
        /// ArgumentNullException, and a file that is in use or read-only raises an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ExcluirArquivo(object a)
        {
            System.IO.File.Delete(((String)(a)));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ExecutarCarregarNumeroUsuario(object a)
        {
            ((EcfDefault)(a)).CarregarNumeroUsuario();
        }

        /// <summary>
        /// Only the last extension is removed, along with the directory: "dados.tar.gz" gives
        /// "dados.tar", and "c:\x\mf.bin" gives "mf".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LerNomeArquivoSemExtensao(object a)
        {
            return System.IO.Path.GetFileNameWithoutExtension(((String)(a)));
        }

        /// <summary>
        /// This two-argument File.Move throws IOException if the destination already exists and
        /// FileNotFoundException if the source is absent. The source is left in place when the move
        /// fails.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void MoverArquivo(object a, object c)
        {
            System.IO.File.Move(((String)(a)), ((String)(c)));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DateTime LerDataInicialFitaDetalhe(object a)
        {
            return ((EcfArquivoMemoriaFitaDetalheData)(a)).DataInicial;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DateTime LerDataFinalFitaDetalhe(object a)
        {
            return ((EcfArquivoMemoriaFitaDetalheData)(a)).DataFinal;
        }

        /// <summary>
        /// Memory-fiscal file readers cast to EcfArquivoMemoriaFiscal for names,
        /// EcfArquivoMemoriaFiscalCrz for CRZ ranges, and EcfArquivoMemoriaFiscalData for date
        /// ranges.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LerNomeArquivoBinarioMemoriaFiscal(object a)
        {
            return ((EcfArquivoMemoriaFiscal)(a)).NomeArquivoBinario;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LerNomeArquivoMemoriaFiscal(object a)
        {
            return ((EcfArquivoMemoriaFiscal)(a)).NomeArquivo;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int LerCrzInicialMemoriaFiscal(object a)
        {
            return ((EcfArquivoMemoriaFiscalCrz)(a)).CrzInicial;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int LerCrzFinalMemoriaFiscal(object a)
        {
            return ((EcfArquivoMemoriaFiscalCrz)(a)).CrzFinal;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DateTime LerDataInicialMemoriaFiscal(object a)
        {
            return ((EcfArquivoMemoriaFiscalData)(a)).DataInicial;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DateTime LerDataFinalMemoriaFiscal(object a)
        {
            return ((EcfArquivoMemoriaFiscalData)(a)).DataFinal;
        }

        /// <summary>
        /// Total-memory ranges come from EcfArquivoMemoriaTotalCoo for COO numbers and
        /// EcfArquivoMemoriaTotalData for dates. Each reader accepts only its own type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int LerCooInicialMemoriaTotal(object a)
        {
            return ((EcfArquivoMemoriaTotalCoo)(a)).CooInicial;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int LerCooFinalMemoriaTotal(object a)
        {
            return ((EcfArquivoMemoriaTotalCoo)(a)).CooFinal;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DateTime LerDataInicialMemoriaTotal(object a)
        {
            return ((EcfArquivoMemoriaTotalData)(a)).DataInicial;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DateTime LerDataFinalMemoriaTotal(object a)
        {
            return ((EcfArquivoMemoriaTotalData)(a)).DataFinal;
        }

        /// <summary>
        /// The name is read through EcfArquivoEspelhoMemoriaFitaDetalhe, while the ranges below
        /// need its Coo or Data variant specifically.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LerNomeArquivoEspelho(object a)
        {
            return ((EcfArquivoEspelhoMemoriaFitaDetalhe)(a)).NomeArquivo;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int LerCooInicialEspelho(object a)
        {
            return ((EcfArquivoEspelhoMemoriaFitaDetalheCoo)(a)).CooInicial;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int LerCooFinalEspelho(object a)
        {
            return ((EcfArquivoEspelhoMemoriaFitaDetalheCoo)(a)).CooFinal;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DateTime LerDataInicialEspelho(object a)
        {
            return ((EcfArquivoEspelhoMemoriaFitaDetalheData)(a)).DataInicial;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DateTime LerDataFinalEspelho(object a)
        {
            return ((EcfArquivoEspelhoMemoriaFitaDetalheData)(a)).DataFinal;
        }

        /// <summary>
        /// Reads Indice through the IEcfRelatorioGerencial interface, so it accepts objects that
        /// GravarContadorRelatorioGerencial would reject.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LerIndiceRelatorioGerencial(object a)
        {
            return ((MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces.IEcfRelatorioGerencial)(a)).Indice;
        }

        /// <summary>
        /// Replaces every occurrence, with ordinal matching. A null or empty c throws an exception,
        /// and a null d removes the matches: "1,50" with "," and "." gives "1.50".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SubstituirTexto(object a, object c, object d)
        {
            return ((String)(a)).Replace(((String)(c)), ((String)(d)));
        }

        /// <summary>
        /// Calls CarregarRelatoriosGerenciais on the passed instance and returns nothing. The
        /// loaded data stays on that instance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ExecutarCarregarRelatoriosGerenciais(object a)
        {
            ((EcfDefault)(a)).CarregarRelatoriosGerenciais();
        }
    }
}
