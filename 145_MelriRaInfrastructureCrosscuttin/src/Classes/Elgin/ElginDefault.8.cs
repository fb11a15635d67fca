/*
 * Reads the data of the last Z reduction from an Elgin fiscal printer through ElginDeclaracoes and
 * turns the printer's comma-separated reply into an EcfDadosRecuperadosReducaoZ, with its
 * counters, grand total, gross sale, tax totals and the lists held by the base class. The date and
 * time of the reduction come from a second native call, made only after the main reply has been
 * read. The owner's CNPJ is read from the printer each time the property is read. The rest of the
 * class is small static helpers that take object parameters and cast them to string, list, logger
 * or EcfDefault types before calling a single member.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Elgin
{
    using File = System.IO.File;
    /// <summary>
    /// The elgin default.
    /// </summary>
    public partial class ElginDefault : EcfDefault
    {
        /// <summary>
        /// The obter dados ultima reducao z.
        /// </summary>
        /// <param name="dadosReducaoZXml">
        /// The dados reducao z xml.
        /// </param>
        /// <returns>
        /// The <see cref="IEcfDadosReducaoZ"/>.
        /// </returns>
        protected override IEcfDadosReducaoZ ObterDadosUltimaReducaoZ(IEcfDadosReducaoZ dadosReducaoZXml)
        {
            // The result object is created before any printer call, so a failed read still returns
            // a non-null object with only its default values.
            var dadosRecuperados = new EcfDadosRecuperadosReducaoZ();
            // The native call writes its reply into this buffer.
            var data = new StringBuilder(1279);

            try
            {
                ElginDeclaracoes.Elgin_DadosUltimaReducaoMFD(data);
            }
            catch
            {
                // Any exception from the native call ends the method here, before the owner fields
                // below are filled in, so the caller gets an empty result.
                return dadosRecuperados;
            }

            dadosRecuperados.NumeroUsuario = NumeroUsuario;
            // Each read of CNPJUsuario queries the printer again; a null from a failed query is
            // stored as an empty string.
            dadosRecuperados.CNPJUsuario = CNPJUsuario ?? string.Empty;
            dadosRecuperados.Marca = Marca.ToString();
            dadosRecuperados.Modelo = Modelo;
            dadosRecuperados.NumeroFabricacao = NumeroFabricacao ?? string.Empty;
            dadosRecuperados.MfAdicional = LetraMf;

            // The separator is a comma (see CaracterSeparacao). Every field from here on is taken by its
            // position in this array. The reply must have at least 37 fields, and each field used
            // must be at least as long as its Substring reaches, or the method throws.
            var dados = data.ToString().Split(CaracterSeparacao());

            // Field 36 is read as ddMMyy, and the two-digit year is shifted into the 2000s. For
            // example, "150324" gives new DateTime(24, 3, 15).AddYears(2000), which is 15 March
            // 2024.
            dadosRecuperados.DataMovimento =
                new DateTime(HelperString.ToInt(dados[36].Substring(4, 2)), HelperString.ToInt(dados[36].Substring(2, 2)), HelperString.ToInt(dados[36].Substring(0, 2))).AddYears(2000);

            // A failure in this block is swallowed, and DataHora keeps its default value while the
            // rest of the data is still filled in.
            try
            {
                var r = new StringBuilder(6);
                var c = new StringBuilder(6);
                ElginDeclaracoes.Elgin_DataHoraReducao(r, c);
                // The first buffer holds the date as ddMMyy and the second holds the time as
                // HHmmss. For example, "150324" and "231045" give 15 March 2024 at 23:10:45.
                dadosRecuperados.DataHora =
                    new DateTime(HelperString.ToInt(r.ToString().Substring(4, 2)), HelperString.ToInt(r.ToString().Substring(2, 2)), HelperString.ToInt(r.ToString().Substring(0, 2)), HelperString.ToInt(c.ToString().Substring(0, 2)), HelperString.ToInt(c.ToString().Substring(2, 2)), HelperString.ToInt(c.ToString().Substring(4, 2))).AddYears(2000);
            }
            catch
            {
            }

            // Only a leading slice of each counter field is used: 4 characters for CRZ from field
            // 2, 6 for COO from field 3, and 4 for CRO from field 1.
            dadosRecuperados.Crz = HelperString.ToInt(dados[2].Substring(0, 4));
            dadosRecuperados.Coo = HelperString.ToInt(dados[3].Substring(0, 6));
            dadosRecuperados.Cro = HelperString.ToInt(dados[1].Substring(0, 4));
            // Field 15 must have at least 18 characters: 16 integer digits, then a comma, then the
            // last 2 as decimals. For example, "000000000012345678" becomes "0000000000123456,78"
            // before it is passed to ToDecimal.
            dadosRecuperados.GrandeTotal = HelperString.ToDecimal(dados[15].Substring(0, 16) + "," + dados[15].Substring(16, 2), 2, 0);
            // The gross sale is the growth of the grand total since the reduction data passed in,
            // so dadosReducaoZXml must not be null.
            dadosRecuperados.VendaBruta = dadosRecuperados.GrandeTotal - dadosReducaoZXml.GrandeTotal;

            // This offset walks through field 16, which holds the ICMS totals back to back, 14
            // characters each.
            var indiceIcms = 0;
            // The new list holds the same aliquota objects as Aliquotas, so each Valor set below
            // also shows through Aliquotas.
            dadosRecuperados.Totalizadores = new List<IEcfAliquota>(Aliquotas);
            foreach (var aliquotaEcf in dadosRecuperados.Totalizadores)
            {
                // Each tax type reads a fixed field of the reply. Types with no case here keep
                // whatever Valor they already had.
                switch (aliquotaEcf.Tipo)
                {
                    case Enum.Tributacao.ECF_T16:
                        aliquotaEcf.Valor = DOqVsOd8eW(dados[20].Substring(0, 14));
                        break;
                    // ECF_Tt and ECF_I1 both read field 18, so they get the same value.
                    case Enum.Tributacao.ECF_Tt:
                        aliquotaEcf.Valor = DOqVsOd8eW(dados[18].Substring(0, 14));
                        break;
                    case Enum.Tributacao.ECF_ICMS:
                        // ICMS rates take their slice in the order they appear in the list: the
                        // first reads characters 0 to 13, the second 14 to 27, and the third
                        // starts at 28. Field 16 must be long enough for every ICMS entry.
                        aliquotaEcf.Valor = DOqVsOd8eW(dados[16].Substring(indiceIcms, 14));
                        indiceIcms += 14;
                        break;
                    case Enum.Tributacao.ECF_F1:
                        aliquotaEcf.Valor = DOqVsOd8eW(dados[17].Substring(0, 14));
                        break;
                    case Enum.Tributacao.ECF_I1:
                        aliquotaEcf.Valor = DOqVsOd8eW(dados[18].Substring(0, 14));
                        break;
                    case Enum.Tributacao.ECF_N1:
                        aliquotaEcf.Valor = DOqVsOd8eW(dados[19].Substring(0, 14));
                        break;
                    // ISS entries are left unchanged.
                    case Enum.Tributacao.ISS:
                        break;
                    case Enum.Tributacao.ECF_ISS:
                        aliquotaEcf.Valor = DOqVsOd8eW(dados[21].Substring(0, 14));
                        break;
                }
            }

            // The non-fiscal totalizers, management reports and payment types are taken as they
            // stand in the base class, copied into new lists and not read from this reply.
            dadosRecuperados.TotalizadoresNaoFiscais = new List<IEcfComprovanteNaoFiscal>(TotalizadoresNaoFiscais);
            dadosRecuperados.RelatoriosGerenciais = new List<IEcfRelatorioGerencial>(RelatoriosGerenciais);
            dadosRecuperados.EspeciesPagamento = new List<IEcfEspeciePagamento>(EspeciesPagamento);
            return dadosRecuperados;
        }

        /// <summary>
        /// DOqVsOd8eW reads a 14-character printer amount with two implied decimals by joining the
        /// first 12 characters, a comma and the next 2. For example, "00000000123456" becomes
        /// "000000001234,56" and is passed to ePWvu8gK2OjZ0cPeoRq with 2 and 0. Text shorter than
        /// 14 characters makes Substring throw.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private decimal DOqVsOd8eW(string a)
        {
            return ePWvu8gK2OjZ0cPeoRq(WQFDQ8gBAOBcUlfSFRD(wlYTx3goDqYfiTXDcUq(a, 0, 12), ",", wlYTx3goDqYfiTXDcUq(a, 12, 2)), 2, 0);
        }

        /// <summary>
        /// The owner's CNPJ as the printer holds it, trimmed.
        /// </summary>
        protected override string CNPJUsuario
        {
            get
            {
                // The printer fills both buffers, but only the CNPJ is used.
                var cnpj = new StringBuilder(18);
                var inscricaoEstadual = new StringBuilder(15);
                // Any return code other than 1 gives null, not an empty string.
                return ElginDeclaracoes.Elgin_CGC_IE(cnpj, inscricaoEstadual) == 1 ? cnpj.ToString().Trim() : null;
            }
        }

        /// <summary>
        /// The messages for the printer's return codes, filled by CarregarRetornos when
        /// communication starts.
        /// </summary>
        private Dictionary<int, string> _tabelaRetornos;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private char CaracterSeparacao()
        {
            return ',';
        }

        /// <summary>
        /// kvqV1Prtyg puts a comma before the last two characters and passes c on as the last
        /// argument to ePWvu8gK2OjZ0cPeoRq. For example, "1234" becomes "12,34". The text must have
        /// at least two characters, or Insert gets a negative index.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private decimal kvqV1Prtyg(string a, int c = 0)
        {
            return ePWvu8gK2OjZ0cPeoRq(vZJDSKgVKvNbPuPBqIf(a, xS2vS4gIuvACDhbybEY(a) - 2, ","), 2, c);
        }

        /// <summary>
        /// A printer amount with two implied decimals, such as "000000001234", as a number
        /// (12.34); tamanho is the width of the printer's field. The text must have at least two
        /// characters.
        /// </summary>
        private static decimal DefaultStringToDecimal(string valor, int tamanho)
        {
            // Trimming comes before the comma is placed, so padding spaces do not move it. For
            // example, " 1234 " becomes "12,34" and not "123,4 ".
            var texto = valor.Trim();
            return texto.Insert(texto.Length - 2, ",").ToDecimal(2);
        }

        /// <summary>
        /// ConverterStringToInt casts its argument to string first, so any non-string object throws
        /// InvalidCastException; DefaultStringToInt below passes the object to HelperObject.ToInt
        /// without a cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ConverterStringToInt(object a)
        {
            return HelperString.ToInt((string)a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int DefaultStringToInt(object a)
        {
            return HelperObject.ToInt(a);
        }

        /// <summary>
        /// rmtuTDgkSeAgrdRiA4i splits the text on any of the characters in c, which must be a char
        /// array.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object rmtuTDgkSeAgrdRiA4i(object a, object c)
        {
            return ((string)a).Split((char[])c);
        }

        /// <summary>
        /// x1EXcrgOjc9QrNEWafY relies on File.Exists, which returns false rather than throwing for
        /// a null, empty or invalid path.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool x1EXcrgOjc9QrNEWafY(object a)
        {
            return File.Exists((string)a);
        }

        /// <summary>
        /// BcqHxtgW8L1DHv0PeLT sets the factory through the static LoggerFactory.SetCurrent, so it
        /// reaches every later caller of LoggerFactory. eSejZ1gD1T9OLrvcIIX creates its log from
        /// that class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void BcqHxtgW8L1DHv0PeLT(object a)
        {
            LoggerFactory.SetCurrent((ILoggerFactory)a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object eSejZ1gD1T9OLrvcIIX()
        {
            return LoggerFactory.CreateLog();
        }

        /// <summary>
        /// Q81Vq3gyM2OhL9gh1f2 passes the message and its argument array to LogInfo; a must be an
        /// ILogger and d an object array.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Q81Vq3gyM2OhL9gh1f2(object a, object c, object d)
        {
            ((ILogger)a).LogInfo((string)c, (object[])d);
        }

        /// <summary>
        /// Mp45ArgtKmBEvVHkH1t clears a List of IEcfAliquota; the same kind of helper for
        /// non-fiscal receipts and payment types appears further down.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Mp45ArgtKmBEvVHkH1t(object a)
        {
            ((List<IEcfAliquota>)a).Clear();
        }

        /// <summary>
        /// oQWAlZg6xsO81vK2uqV joins two strings; a null operand counts as empty in C#
        /// concatenation.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object oQWAlZg6xsO81vK2uqV(object a, object c)
        {
            return ((string)a) + ((string)c);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int xS2vS4gIuvACDhbybEY(object a)
        {
            return ((string)a).Length;
        }

        /// <summary>
        /// vZJDSKgVKvNbPuPBqIf inserts d at position c, which must lie between 0 and the length of
        /// the text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object vZJDSKgVKvNbPuPBqIf(object a, int c, object d)
        {
            return ((string)a).Insert(c, (string)d);
        }

        /// <summary>
        /// ePWvu8gK2OjZ0cPeoRq is the single path to HelperString.ToDecimal used by DOqVsOd8eW and
        /// kvqV1Prtyg.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal ePWvu8gK2OjZ0cPeoRq(object a, int c, int d)
        {
            return HelperString.ToDecimal((string)a, c, d);
        }

        /// <summary>
        /// This setter and the next three cast to the concrete EcfAliquota class, so an
        /// IEcfAliquota of any other class throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void nf9J1Dg5ei7nD9RF853(object a, int value)
        {
            ((EcfAliquota)a).Id = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void mZtI1ugncJLNQPrY5UC(object a, Enum.Tributacao value)
        {
            ((EcfAliquota)a).Tipo = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RRjRO3g9g10oYnuGrPa(object a, decimal value)
        {
            ((EcfAliquota)a).Percentual = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void P2rIcggMw41LSjYYsB1(object a, decimal value)
        {
            ((EcfAliquota)a).Valor = value;
        }

        /// <summary>
        /// UTYdGfgU4kOGS6opZ5d compares strings by content with the == operator, which is ordinal
        /// and case-sensitive; two nulls count as equal.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool UTYdGfgU4kOGS6opZ5d(object a, object c)
        {
            return (string)a == (string)c;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object lpJMeNgxVF1BPnsjE46(object a, int c)
        {
            return HelperString.CopiarTexto((string)a, c);
        }

        /// <summary>
        /// WheUR9glftJ1E1cH5bX removes d characters starting at c; the range must lie inside the
        /// text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object WheUR9glftJ1E1cH5bX(object a, int c, int d)
        {
            return ((string)a).Remove(c, d);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void LquKgkgaUd3K8p2B3H6(object a, object c)
        {
            ((EcfAliquota)a).Indice = (string)c;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object hRPbiJgJF0uD64ioM5v(int a, int c)
        {
            return HelperInteger.ToStringLeftZero(a, c);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PyU0lsgRCGstrpBrTIu(object a)
        {
            return HelperString.LimparEspacos((string)a);
        }

        /// <summary>
        /// wlYTx3goDqYfiTXDcUq is the Substring used by DOqVsOd8eW, and it throws when c plus d
        /// passes the end of the text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object wlYTx3goDqYfiTXDcUq(object a, int c, int d)
        {
            return ((string)a).Substring(c, d);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object WQFDQ8gBAOBcUlfSFRD(object a, object c, object d)
        {
            return ((string)a) + ((string)c) + ((string)d);
        }

        /// <summary>
        /// jBbwbig0MkpanwrxpFv uses string.Contains, which is ordinal and case-sensitive.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool jBbwbig0MkpanwrxpFv(object a, object c)
        {
            return ((string)a).Contains((string)c);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static char R38dlQg3PUwBKqMGqZZ(object a, int c)
        {
            return ((string)a)[c];
        }

        /// <summary>
        /// s5PiQkgrGQFIwyHFMSZ sets the builder's length: a smaller value cuts the content, and a
        /// larger value pads it with null characters.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void s5PiQkgrGQFIwyHFMSZ(object a, int c)
        {
            ((StringBuilder)a).Length = c;
        }

        /// <summary>
        /// MTSGc9gbuSRxmcddWNC formats with the current culture and exactly two arguments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object MTSGc9gbuSRxmcddWNC(object a, object c, object d)
        {
            return string.Format((string)a, c, d);
        }

        /// <summary>
        /// ytRAshgHLFjCawUd6j3 hands a printer return code to the base class's
        /// TratarRetornoDoComando.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ytRAshgHLFjCawUd6j3(object a, int codigoRetorno)
        {
            ((EcfDefault)a).TratarRetornoDoComando(codigoRetorno);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void aYTli8g8NhBlR694apV(object a)
        {
            ((List<IEcfComprovanteNaoFiscal>)a).Clear();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void UrBsj6gNXavEIVfumjL(object a, int value)
        {
            ((EcfComprovanteNaoFiscal)a).Id = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void H1hERlgumYEKc2mEYpP(object a, object c)
        {
            ((EcfComprovanteNaoFiscal)a).Indice = (string)c;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void iyBYPXgFXocT3nK8buU(object a, object c)
        {
            ((EcfComprovanteNaoFiscal)a).Descricao = (string)c;
        }

        /// <summary>
        /// CXOMAZgLKR9iI1WXvKv uses Convert.ToInt32 on a string, which returns 0 for null and
        /// throws FormatException for text that is not a number.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int CXOMAZgLKR9iI1WXvKv(object a)
        {
            return System.Convert.ToInt32((string)a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PiP308gAj9FIDVXoWnV(object a, int value)
        {
            ((EcfComprovanteNaoFiscal)a).Contador = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void EtaiRYgcvWTyffpfyEe(object a, decimal value)
        {
            ((EcfComprovanteNaoFiscal)a).Valor = value;
        }

        /// <summary>
        /// ArhWjvgmXM4KPAp9s8J treats null, empty and all-whitespace text alike.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ArhWjvgmXM4KPAp9s8J(object a)
        {
            return string.IsNullOrWhiteSpace((string)a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void owOml1gh29JMrm2CUjC(object a)
        {
            ((List<IEcfEspeciePagamento>)a).Clear();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void mVTq5LgGwZZ2vtKPPk9(object a, int value)
        {
            ((EcfEspeciePagamento)a).Id = value;
        }

        /// <summary>
        /// wgEA8IgzqFxnfYElkRy passes its arguments straight to RetornarIndicePagamento and returns
        /// its result unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object wgEA8IgzqFxnfYElkRy(int a, object c)
        {
            return RetornarIndicePagamento(a, c);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WNI4yU4ecaCH3xo0myq(object a, object c)
        {
            ((EcfEspeciePagamento)a).Indice = (string)c;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AV74sZ4i7K30NhmLytU(object a, object c)
        {
            ((EcfEspeciePagamento)a).Descricao = (string)c;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void S2nAdA4s7OlmZ3J1iTN(object a, bool value)
        {
            ((EcfEspeciePagamento)a).PermiteVinculado = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void eCqrHE4Zoe2An1NMwHM(object a, decimal value)
        {
            ((EcfEspeciePagamento)a).Valor = value;
        }

        /// <summary>
        /// u9Ja6o42DUM3O7BXq8a uses ToLower without a culture argument, so the result follows the
        /// current culture.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object u9Ja6o42DUM3O7BXq8a(object a)
        {
            return ((string)a).ToLower();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void NNXIfB4CplPeqVAPHlu(object a, object c)
        {
            ((EcfDefault)a).VersaoSoftwareBasico = (string)c;
        }

        /// <summary>
        /// V3sXqr4wvLcVjNrSsRR supplies the invariant culture that hKqLjB4fhIUopJ3HLJw can take as
        /// its provider. ParseExact throws FormatException when the text does not match the format
        /// exactly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object V3sXqr4wvLcVjNrSsRR()
        {
            return CultureInfo.InvariantCulture;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.DateTime hKqLjB4fhIUopJ3HLJw(object a, object c, object d)
        {
            return System.DateTime.ParseExact((string)a, (string)c, (IFormatProvider)d);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void lk1xgL4SwURFNhJGZcL(object a, DateTime value)
        {
            ((EcfDefault)a).DataHoraSoftwareBasico = value;
        }

        /// <summary>
        /// This setter and the other EcfDefault setters below cast a to EcfDefault and write one
        /// property of it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void BsUS4W4YqMShgA08E7D(object a, object c)
        {
            ((EcfDefault)a).Modelo = (string)c;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void grtM6F4qk3QbqqTLMcl(object a, int value)
        {
            ((EcfDefault)a).NumeroEcf = value;
        }

        /// <summary>
        /// jwsuxp4QUH505i27YcF passes its four arguments unchanged to the four-argument overload of
        /// HelperString.CopiarTexto.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object jwsuxp4QUH505i27YcF(object a, int c, int d, bool e)
        {
            return HelperString.CopiarTexto((string)a, c, d, e);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void iqyjQH4dEHqV7F1qmyV(object a, object c)
        {
            ((EcfDefault)a).NumeroFabricacao = (string)c;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void V8Dtx94XUGMeaPyhJFY(object a, object c)
        {
            ((EcfDefault)a).LetraMf = (string)c;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void MQ2BtA4TOpcB4IgdTJL(object a, int value)
        {
            ((EcfDefault)a).NumeroUsuario = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void rhBrSt4vegAKV0q0NTD(object a, bool value)
        {
            ((EcfDefault)a).PermiteDescontoIss = value;
        }
    }
}
