/*
 * Reads the last Z reduction from a Sweda fiscal printer. The driver fills a buffer with the
 * reduction data for the current Crz as one comma-separated string. Identity fields are copied
 * from the printer object, and counters, totals and tax-rate values are then cut out of
 * fixed-width fields of that string by position. Aliquotas and the other instance lists must
 * already be loaded, because the result gets new lists built from them. Money fields go through
 * ObterValorComRegex, which inserts a decimal comma before the last two digits.
 */
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Sweda
{
    public partial class SwedaDefault : EcfDefault
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override IEcfDadosReducaoZ ObterDadosUltimaReducaoZ(IEcfDadosReducaoZ dadosReducaoZXml)
        {
            var dados = new EcfDadosRecuperadosReducaoZ();
            // The buffer starts with "COMPLETO", has a capacity of 3000, and is passed to the
            // driver to be filled with the reduction data.
            var sw = new StringBuilder("COMPLETO", 3000);
            try
            {
                SwedaDeclaracoes.ECF_DadosReducaoMFD(this.Crz.ToString(), sw);
            }
            catch
            {
                // If the driver call throws, an empty result object is returned with none of the
                // fields below set.
                return dados;
            }
            dados.NumeroFabricacao = this.NumeroFabricacao;
            dados.MfAdicional = this.LetraMf ?? string.Empty;
            dados.Marca = Marca.ToStringOrEmpty();
            dados.Modelo = this.Modelo;
            dados.Cro = this.Cro;
            dados.Crz = this.Crz;
            // Every later field is picked by its index after the split. Example: field 56 "150324"
            // yields day 15, month 3 and year 24, and AddYears(2000) makes that 15/03/2024.
            var conteudos = sw.ToString().Split(',');
            dados.DataMovimento = new DateTime(conteudos[56].Substring(4, 2).ToInt(), conteudos[56].Substring(2, 2).ToInt(), conteudos[56].Substring(0, 2).ToInt()).AddYears(2000);
            try
            {
                StringBuilder data = new StringBuilder(6);
                var hora = new StringBuilder(6);
                SwedaDeclaracoes.ECF_DataHoraReducao(data, hora);
                // Date and time come back as DDMMYY and HHMMSS; any failure reading or parsing
                // them leaves DataHora unset instead of aborting the whole read.
                dados.DataHora = new DateTime(
                  data.ToString().Substring(4, 2).ToInt(),
                  data.ToString().Substring(2, 2).ToInt(),
                  data.ToString().Substring(0, 2).ToInt(),
                  hora.ToString().Substring(0, 2).ToInt(),
                  hora.ToString().Substring(2, 2).ToInt(),
                  hora.ToString().Substring(4, 2).ToInt()).AddYears(2000);
            }
            catch { }
            // The counters are read as integers from the leading digits of their fields. Cro is
            // read again from field 10, replacing the value copied from the instance above.
            dados.GrandeTotal = conteudos[11].Substring(0, 4).ToInt();
            dados.Coo = conteudos[13].Substring(0, 6).ToInt();
            dados.Cro = conteudos[10].Substring(0, 4).ToInt();
            // Field 22 holds 16 integer digits followed by 2 decimals. Example:
            // "000000000000012345" parses to 123.45.
            dados.IssRetidoFonte = (conteudos[22].Substring(0, 16) + "," + conteudos[22].Substring(16, 2)).ToDecimal(2, 0);
            dados.VendaBruta = ObterValorComRegex(conteudos[40].Substring(0, 14));
            // i is the offset into field 23, which holds one 14-character value per ICMS rate in
            // list order. Example: the third ICMS rate reads characters 28 to 41. If field 23 is
            // too short for the number of ICMS rates, Substring throws.
            var i = 0;
            dados.Totalizadores = new List<IEcfAliquota>(this.Aliquotas);
            foreach (var aliquota in dados.Totalizadores)
            {
                if (aliquota.Tipo == Tributacao.ICMS)
                {
                    aliquota.Valor = ObterValorComRegex(conteudos[23].Substring(i, 14));
                    i += 14;
                    continue;
                }
                // Each other tax type reads a single fixed field. Types not listed here keep their
                // existing Valor.
                switch (aliquota.Tipo)
                {
                    case Tributacao.Cancelamento_ICMS:
                        {
                            aliquota.Valor = ObterValorComRegex(conteudos[28].Substring(0, 14));
                            break;
                        }
                    case Tributacao.Desconto_ICMS:
                        {
                            aliquota.Valor = ObterValorComRegex(conteudos[26].Substring(0, 14));
                            break;
                        }
                    case Tributacao.ISSQN:
                        {
                            aliquota.Valor = ObterValorComRegex(conteudos[24].Substring(0, 14));
                            break;
                        }
                    case Tributacao.Cancelamento_ISS:
                        {
                            aliquota.Valor = ObterValorComRegex(conteudos[29].Substring(0, 14));
                            break;
                        }
                    case Tributacao.Desconto_ISS:
                        {
                            aliquota.Valor = ObterValorComRegex(conteudos[25].Substring(0, 14));
                            break;
                        }
                    case Tributacao.Tributado_ICMS:
                        {
                            aliquota.Valor = ObterValorComRegex(conteudos[27].Substring(0, 14));
                            break;
                        }
                    default:
                        break;
                }
            }
            dados.TotalizadoresNaoFiscais = new List<IEcfComprovanteNaoFiscal>(this.TotalizadoresNaoFiscais);
            dados.RelatoriosGerenciais = new List<IEcfRelatorioGerencial>(this.RelatoriosGerenciais);
            dados.EspeciesPagamento = new List<IEcfEspeciePagamento>(this.EspeciesPagamento);
            return dados;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private decimal ObterValorComRegex(string input)
        {
            // Expects at least 14 digits and uses the first 14. Example: "00000000123456" becomes
            // "000000001234,56", which parses to 1234.56. Shorter input throws.
            return (input.Substring(0, 12) + "," + input.Substring(12, 2)).ToDecimal(2, 0);
        }
    }
}
