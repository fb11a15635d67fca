/*
 * Reads the data of the last Z reduction from a Daruma fiscal printer and prints barcodes.
 * ObterDadosUltimaReducaoZ asks the native library for a single delimited text, splits it into
 * fields at fixed positions, and parses dates, counters and amounts out of them. It adds device
 * identity from this instance, writes one amount into each aliquota totalizer, and copies the
 * non-fiscal, report and payment lists. ConverterValor turns the 14-digit amount fields into
 * decimals, and ImprimirCodigoBarras sends a barcode and passes the result code to
 * TratarRetornoDoComando.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Daruma
{
    public partial class DarumaDefault : EcfDefault
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override IEcfDadosReducaoZ ObterDadosUltimaReducaoZ(IEcfDadosReducaoZ dadosReducaoZXml)
        {
            var dadosReducao = new EcfDadosRecuperadosReducaoZ();

            // The native call writes the reduction data into this buffer, so its capacity must
            // hold the whole reply.
            var tmpStr = new StringBuilder(1209);

            try
            {
                DarumaDeclaracoes.rRetornarDadosReducaoZ_ECF_Daruma(tmpStr);
            }
            catch
            {
                // If the native call throws, the caller gets a new result object with none of the
                // fields below filled in.
                return dadosReducao;
            }

            dadosReducao.NumeroUsuario = NumeroUsuario;

            dadosReducao.CNPJUsuario = CNPJUsuario ?? string.Empty;

            dadosReducao.Marca = this.Marca.ToString();

            dadosReducao.Modelo = Modelo;

            dadosReducao.NumeroFabricacao = NumeroFabricacao ?? string.Empty;

            dadosReducao.MfAdicional = LetraMf;

            // The reply is split on one separator character built from this constant expression,
            // and fields are then read by index from the array.
            var tmpReducao = tmpStr.ToString().Split(Convert.ToChar(((0x73 - 0x53) / (0xE2 - 0xE0))));

            // Field 0 starts with the movement date as ddMMyyyy: characters 0–1 give the day, 2–3
            // the month and 4–7 the year.
            dadosReducao.DataMovimento = (new DateTime(Convert.ToInt32(tmpReducao[0].Substring(4, 4)), Convert.ToInt32(tmpReducao[0].Substring(2, 2)), Convert.ToInt32(tmpReducao[0].Substring(0, 2))));

            // This value is parsed as ddMMyyyyHHmmss. When it is blank, DataHora keeps its
            // default.
            var tmpDataHora = RetornarInformacao("154", 14);

            if (!string.IsNullOrWhiteSpace(tmpDataHora))
            {
                dadosReducao.DataHora = (new DateTime(Convert.ToInt32(tmpDataHora.Substring(4, 4)), Convert.ToInt32(tmpDataHora.Substring(2, 2)), Convert.ToInt32(tmpDataHora.Substring(0, 2)), Convert.ToInt32(tmpDataHora.Substring(8, 2)), Convert.ToInt32(tmpDataHora.Substring(10, 2)), Convert.ToInt32(tmpDataHora.Substring(12, 2))));
            }

            // The counters come from fixed fields: CRZ is the first 4 digits of field 28, COO the
            // first 6 of field 30 and CRO the first 4 of field 27.
            dadosReducao.Crz = Convert.ToInt32(tmpReducao[28].Substring(0, 4));

            dadosReducao.Coo = Convert.ToInt32(tmpReducao[30].Substring(0, 6));

            dadosReducao.Cro = Convert.ToInt32(tmpReducao[27].Substring(0, 4));

            // Field 1 holds 16 integer digits and then 2 decimal digits. A comma goes between
            // them, so "000000000001234567" becomes "0000000000012345,67" before
            // HelperString.ToDecimal parses it.
            dadosReducao.GrandeTotal = (HelperString.ToDecimal(string.Concat(tmpReducao[1].Substring(0, 16), ",", tmpReducao[1].Substring(16, 2)), 2, 0));

            var tmpValor = HelperString.ToDecimal(string.Concat(tmpReducao[2].Substring(0, 16), ",", tmpReducao[2].Substring(16, 2)), 2, 0);

            // Field 2 is parsed the same way, and the gross sale is the grand total minus that
            // amount.
            dadosReducao.VendaBruta = dadosReducao.GrandeTotal - tmpValor;

            // Holds the offset into field 9 for the next taxed aliquota that has no fixed field of
            // its own.
            var tmpIndiceAliquota = 0;

            #region [ Totalizadores ]

            // The list is new, but its items are the same instances held in Aliquotas, so setting
            // Valor below also changes those objects.
            dadosReducao.Totalizadores = new List<IEcfAliquota>(this.Aliquotas);

            IEnumerator<IEcfAliquota> totalizadores = dadosReducao.Totalizadores.GetEnumerator();

            try
            {
                while (totalizadores.MoveNext())
                {
                    var totalizador = totalizadores.Current;

                    switch (totalizador.Tipo)
                    {
                        case Tributacao.ISENTO:
                            totalizador.Valor = this.ConverterValor(tmpReducao[10].Substring(0, 14));
                            break;
                        case Tributacao.NAO_INCIDENCIA:
                            totalizador.Valor = this.ConverterValor(tmpReducao[11].Substring(0, 14));
                            break;
                        case Tributacao.SUBSTITUICAO_TRIBUTARIA:
                            totalizador.Valor = this.ConverterValor(tmpReducao[12].Substring(0, 14));
                            break;
                        case Tributacao.ISENTO_ISS:
                            totalizador.Valor = this.ConverterValor(tmpReducao[13].Substring(0, 14));
                            break;
                        case Tributacao.NAO_INCIDENCIA_ISS:
                            totalizador.Valor = this.ConverterValor(tmpReducao[14].Substring(0, 14));
                            break;
                        case Tributacao.SUBSTITUICAO_TRIBUTARIA_DE_ISS:
                            totalizador.Valor = this.ConverterValor(tmpReducao[15].Substring(0, 14));
                            break;
                        case Tributacao.DESCONTOS_ICMS:
                            totalizador.Valor = this.ConverterValor(tmpReducao[16].Substring(0, 14));
                            break;
                        case Tributacao.DESCONTOS_ISS:
                            totalizador.Valor = this.ConverterValor(tmpReducao[17].Substring(0, 14));
                            break;
                        case Tributacao.ACRESCIMOS_ICMS:
                            totalizador.Valor = this.ConverterValor(tmpReducao[18].Substring(0, 14));
                            break;
                        case Tributacao.ACRESCIMOS_ISS:
                            totalizador.Valor = this.ConverterValor(tmpReducao[19].Substring(0, 14));
                            break;
                        case Tributacao.CANCELAMENTO_ICMS:
                            totalizador.Valor = this.ConverterValor(tmpReducao[20].Substring(0, 14));
                            break;
                        case Tributacao.CANCELAMENTO_ISS:
                            totalizador.Valor = this.ConverterValor(tmpReducao[21].Substring(0, 14));
                            break;
                        case Tributacao.ISS:
                        default:
                            // ISS and every type without its own case share field 9, which stores
                            // 14-character slots in the order the aliquotas are enumerated. The
                            // first such aliquota reads characters 0–13, the second 14–27 and the
                            // third 28–41.
                            totalizador.Valor = this.ConverterValor(tmpReducao[9].Substring(tmpIndiceAliquota, 14));
                            tmpIndiceAliquota += 14;
                            break;
                    }
                }
            }
            finally
            {
                // Disposing in finally releases the enumerator even when a Substring or a
                // conversion throws partway through the list.
                if (totalizadores != null) { totalizadores.Dispose(); }
            }

            #endregion
            #region [ TotalizadoresNaoFiscais ]

            // These lists are copied from this instance as they are; no values from the reduction
            // reply are written into them.
            dadosReducao.TotalizadoresNaoFiscais = new List<IEcfComprovanteNaoFiscal>(this.TotalizadoresNaoFiscais);

            #endregion
            #region [ RelatoriosGerenciais ]

            dadosReducao.RelatoriosGerenciais = new List<IEcfRelatorioGerencial>(this.RelatoriosGerenciais);

            #endregion
            #region [ EspeciesPagamento ]

            dadosReducao.EspeciesPagamento = new List<IEcfEspeciePagamento>(this.EspeciesPagamento);

            #endregion

            return dadosReducao;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private decimal ConverterValor(string valor)
        {
            // Expects at least 14 digits. The first 12 are the integer part and the next 2 the
            // cents, so "00000000123456" becomes "000000001234,56".
            return HelperString.ToDecimal(string.Concat(valor.Substring(0, 12), ",", valor.Substring(12, 2)), 2, 0);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void ImprimirCodigoBarras(string informacao)
        {
            // Sends the text with fixed barcode parameters; the returned code is checked by
            // TratarRetornoDoComando.
            var result = DarumaDeclaracoes.iImprimirCodigoBarras_ECF_Daruma("6", "2", "100", "0", informacao, "h", string.Empty);

            this.TratarRetornoDoComando(result);
        }
    }
}
