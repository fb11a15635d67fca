/*
 * Exposes an Epson fiscal printer through the EcfDefault contract: each overridden property makes
 * a fresh EpsonDeclaracoes call into a StringBuilder buffer and parses fixed positions of the
 * returned text. Money comes back as digits with two implied decimals, so most readers insert a
 * comma before the last two characters and convert with ToDecimal(2). Many readers catch any
 * exception and report 0.00 rather than failing. The only state kept between calls is the
 * inherited Aliquotas list, which CarregarAliquotas rebuilds from the rate table via
 * ObterTabelaAliquotas, CriarAliquota and VerificarTributacao.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Epson
{
    using File = System.IO.File;
    public partial class EpsonBase : EcfDefault
    {
        /// <summary>
        /// The counters are 6-character fields at distinct offsets passed to ObterContador: Coo 0,
        /// Crz 6, Cro 12, Gnf 18, Ccd 24, Grg 36 and Ccf 42 here.
        /// </summary>
        public override int Ccf
        {
            get
            {
                return Convert.ToInt32(ObterContador(42, 6));
            }
        }
        public override int Ccd
        {
            get
            {
                return Convert.ToInt32(ObterContador(24, 6));
            }
        }
        public override int Coo
        {
            get
            {
                return Convert.ToInt32(ObterContador(0, 6));
            }
        }
        public override int Cro
        {
            get
            {
                return Convert.ToInt32(ObterContador(12, 6));
            }
        }
        public override int Crz
        {
            get
            {
                return Convert.ToInt32(ObterContador(6, 6));
            }
        }
        public override DateTime DataMovimento
        {
            get
            {
                // Only the first 8 characters are used, read as ddMMyyyy. If parsing fails,
                // TryParseExact leaves dataMovimento at default(DateTime) and that is what gets
                // returned.
                var sb = new StringBuilder(15);
                EpsonDeclaracoes.EPSON_Obter_Data_Hora_Jornada(sb);
                DateTime.TryParseExact(sb.ToString().Substring(0, 8), "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out var dataMovimento);
                return dataMovimento;
            }
        }
        public override decimal GrandeTotal
        {
            get
            {
                // Unlike the other readers, this call runs through ExecutarComando. The digits
                // carry two implied decimals: "12345" becomes "123,45" and then 123.45.
                var szGt = new StringBuilder(19);
                ExecutarComando(() => EpsonDeclaracoes.EPSON_Obter_GrandeTotal(szGt));
                return szGt.ToString().Insert(szGt.Length - 2, ",").ToDecimal(2);
            }
        }
        public override int Gnf
        {
            get
            {
                return Convert.ToInt32(ObterContador(18, 6));
            }
        }
        public override int Grg
        {
            get
            {
                return Convert.ToInt32(ObterContador(36, 6));
            }
        }
        public override int NumeroUltimoItem
        {
            get
            {
                // The whole buffer is converted with Convert.ToInt32, so a non-numeric answer
                // throws here. ValorLiquidoItem depends on this value.
                var numeroUltimoItem = new StringBuilder(4);
                EpsonDeclaracoes.EPSON_Obter_Numero_Ultimo_Item(numeroUltimoItem);
                return Convert.ToInt32(numeroUltimoItem.ToString());
            }
        }
        public override decimal Saldo
        {
            get
            {
                // Always reports zero; no printer call is made.
                return 0.00m;
            }
        }
        public override decimal Subtotal
        {
            get
            {
                // The raw subtotal is first padded on the left with '0' to 13 characters. The
                // comma then goes before the last two characters, as in the other readers.
                var subTotal = new StringBuilder(20);
                EpsonDeclaracoes.EPSON_Fiscal_Obter_SubTotal(subTotal);
                var final = subTotal.ToString().PreencherComCaractere(Direcao.Esquerda, 13, '0');
                return final.ToString().Insert(final.Length - 2, ",").ToDecimal(2);
            }
        }
        public override decimal TrocoDocumentoAtual
        {
            get
            {
                // The change value sits at offset 188, 12 characters long. Any commas in it are
                // stripped before the decimal comma is re-inserted. A shorter answer or an
                // unparsable value falls into the catch and returns 0.00.
                var listaValorCupom = new StringBuilder(280);
                EpsonDeclaracoes.EPSON_Obter_Valores_Cupom(listaValorCupom);

                try
                {
                    var valor = listaValorCupom.ToString().Substring(188, 12).Replace(",", "");
                    return valor.Insert(valor.Length - 2, ",").ToDecimal(2);
                }
                catch (Exception)
                {
                    return 0.00m;
                }
            }
        }
        public override decimal ValorAcrescimosIcms
        {
            get
            {
                // The 52-character answer holds three 17-character fields: ICMS at 0, ISS at 17
                // and NF at 34. The cancellation and discount readers below use the same layout.
                var totalAcrescimos = new StringBuilder(52);
                EpsonDeclaracoes.EPSON_Obter_Total_Acrescimos(totalAcrescimos);

                try
                {
                    var valor = totalAcrescimos.ToString().Substring(0, 17).Replace(",", "");
                    return valor.Insert(valor.Length - 2, ",").ToDecimal(2);
                }
                catch (Exception)
                {
                    return 0.00m;
                }
            }
        }
        public override decimal ValorAcrescimosIss
        {
            get
            {
                // Same totals call as the ICMS reader, reading the second 17-character field.
                var totalAcrescimos = new StringBuilder(52);
                EpsonDeclaracoes.EPSON_Obter_Total_Acrescimos(totalAcrescimos);

                try
                {
                    var valor = totalAcrescimos.ToString().Substring(17, 17).Replace(",", "");
                    return valor.Insert(valor.Length - 2, ",").ToDecimal(2);
                }
                catch (Exception)
                {
                    return 0.00m;
                }
            }
        }

        public override decimal ValorAcrescimosNf
        {
            get
            {
                // Third field, starting at offset 34.
                var totalAcrescimos = new StringBuilder(52);
                EpsonDeclaracoes.EPSON_Obter_Total_Acrescimos(totalAcrescimos);

                try
                {
                    var valor = totalAcrescimos.ToString().Substring(34, 17).Replace(",", "");
                    return valor.Insert(valor.Length - 2, ",").ToDecimal(2);
                }
                catch (Exception)
                {
                    return 0.00m;
                }
            }
        }
        public override decimal ValorCancelamentosIcms
        {
            get
            {
                // Each cancellation reader repeats the printer call and takes its own 17-character
                // slice, so the three values come from three separate reads.
                var totalCancelamentos = new StringBuilder(52);
                EpsonDeclaracoes.EPSON_Obter_Total_Cancelado(totalCancelamentos);

                try
                {
                    var valor = totalCancelamentos.ToString().Substring(0, 17).Replace(",", "");
                    return valor.Insert(valor.Length - 2, ",").ToDecimal(2);
                }
                catch (Exception)
                {
                    return 0.00m;
                }
            }
        }
        public override decimal ValorCancelamentosIss
        {
            get
            {
                var totalCancelamentos = new StringBuilder(52);
                EpsonDeclaracoes.EPSON_Obter_Total_Cancelado(totalCancelamentos);

                try
                {
                    var valor = totalCancelamentos.ToString().Substring(17, 17).Replace(",", "");
                    return valor.Insert(valor.Length - 2, ",").ToDecimal(2);
                }
                catch (Exception)
                {
                    return 0.00m;
                }
            }
        }
        public override decimal ValorCancelamentosNf
        {
            get
            {
                var totalCancelamentos = new StringBuilder(52);
                EpsonDeclaracoes.EPSON_Obter_Total_Cancelado(totalCancelamentos);

                try
                {
                    var valor = totalCancelamentos.ToString().Substring(34, 17).Replace(",", "");
                    return valor.Insert(valor.Length - 2, ",").ToDecimal(2);
                }
                catch (Exception)
                {
                    return 0.00m;
                }
            }
        }
        public override decimal ValorDescontosIcms
        {
            get
            {
                // Discounts use the 0/17/34 layout too; any parse failure returns 0.00.
                var totalDescontos = new StringBuilder(52);
                EpsonDeclaracoes.EPSON_Obter_Total_Descontos(totalDescontos);

                try
                {
                    var valor = totalDescontos.ToString().Substring(0, 17).Replace(",", "");
                    return valor.Insert(valor.Length - 2, ",").ToDecimal(2);
                }
                catch (Exception)
                {
                    return 0.00m;
                }
            }
        }
        public override decimal ValorDescontosIss
        {
            get
            {
                var totalDescontos = new StringBuilder(52);
                EpsonDeclaracoes.EPSON_Obter_Total_Descontos(totalDescontos);

                try
                {
                    var valor = totalDescontos.ToString().Substring(17, 17).Replace(",", "");
                    return valor.Insert(valor.Length - 2, ",").ToDecimal(2);
                }
                catch (Exception)
                {
                    return 0.00m;
                }
            }
        }
        public override decimal ValorDescontosNf
        {
            get
            {
                var totalDescontos = new StringBuilder(52);
                EpsonDeclaracoes.EPSON_Obter_Total_Descontos(totalDescontos);

                try
                {
                    var valor = totalDescontos.ToString().Substring(34, 17).Replace(",", "");
                    return valor.Insert(valor.Length - 2, ",").ToDecimal(2);
                }
                catch (Exception)
                {
                    return 0.00m;
                }
            }
        }
        public override decimal ValorLiquidoItem
        {
            get
            {
                // Reading NumeroUltimoItem makes a separate printer call first. A failure there,
                // or in the item query, is caught here and also yields 0.00.
                var sb = new StringBuilder(76);
                try
                {
                    EpsonDeclaracoes.EPSON_Obter_Informacao_Item(NumeroUltimoItem.ToString(), sb);
                    // The item's net value is read from offset 39, 12 characters long, in the
                    // information returned for the last item sold.
                    var valor = sb.ToString().Substring(39, 12).Replace(",", "");
                    return valor.Insert(valor.Length - 2, ",").ToDecimal(2);
                }
                catch (Exception)
                {
                    return 0.00m;
                }
            }
        }
        public override decimal VendaBruta
        {
            get
            {
                // Only the first buffer is converted. The comma-insert position is taken from that
                // buffer's original length.
                var sb = new StringBuilder(15);
                var sb2 = new StringBuilder(15);
                EpsonDeclaracoes.EPSON_Obter_Venda_Bruta(sb, sb2);

                try
                {
                    return sb.ToString().Replace(",", "").Insert(sb.Length - 2, ",").ToDecimal(2);
                }
                catch (Exception)
                {
                    return 0.00m;
                }
            }
        }
        public override bool DllsInstaladas
        {
            get
            {
                // The relative name is resolved against the process's current working directory,
                // not the application folder.
                return File.Exists("InterfaceEpson.dll");
            }
        }

        /// <summary>
        /// Each rate record is split into fixed fields: characters 0–1 are the type code, 2–5 the
        /// percentage and 6–22 the accumulated value. Id is the record's position in the table.
        /// </summary>
        public override void CarregarAliquotas()
        {
            Aliquotas.Clear();
            var aliquotas = ObterTabelaAliquotas();
            var count = aliquotas.Count();
            Aliquotas.Clear();
            for (var i = 0; i < count; i++)
            {
                Aliquotas.Add(CriarAliquota(i, aliquotas[i].Substring(0, 2), aliquotas[i].Substring(2, 4), aliquotas[i].Substring(6, 17)));
            }
        }

        /// <summary>
        /// Two implied decimals apply to both numbers, e.g. percentual "1800" becomes "18,00" and
        /// then 18.00. Indice keeps the trimmed type code unchanged.
        /// </summary>
        private EcfAliquota CriarAliquota(int indice, string tipo, string percentual, string valor)
        {
            var aliquota = new EcfAliquota();
            aliquota.Id = indice;
            aliquota.Indice = tipo.Trim();
            aliquota.Tipo = VerificarTributacao(tipo.Trim());
            aliquota.Percentual = percentual.Insert(percentual.Length - 2, ",").ToDecimal(2);
            aliquota.Valor = valor.Insert(valor.Length - 2, ",").ToDecimal(2);
            return aliquota;
        }

        /// <summary>
        /// Order matters because the checks use Contains. The two-letter ISS codes must be tested
        /// before the single letters, or "FS" would match "F" and "IS" would match "I". Only an
        /// exact "S" maps to Iss. Any code matching none of the tests, such as "T", is Tributado.
        /// </summary>
        private Tributacao VerificarTributacao(string Tipo)
        {
            if (Tipo.Contains("FS"))
            {
                return Tributacao.SubstituicaoTributariaIss;
            }

            if (Tipo.Contains("IS"))
            {
                return Tributacao.IsentoIss;
            }

            if (Tipo.Contains("NS"))
            {
                return Tributacao.NaoTributadoIss;
            }

            if (Tipo.Contains("F"))
            {
                return Tributacao.SubstituicaoTributaria;
            }

            if (Tipo.Contains("I"))
            {
                return Tributacao.Isento;
            }

            if (Tipo.Contains("N"))
            {
                return Tributacao.NaoTributado;
            }

            if (Tipo == "S")
            {
                return Tributacao.Iss;
            }

            return Tributacao.Tributado;
        }

        /// <summary>
        /// Splits the rate table into 23-character records and throws through TratarRetornoDoComando when
        /// the printer call fails.
        /// </summary>
        private string[] ObterTabelaAliquotas()
        {
            // The printer's return value goes to TratarRetornoDoComando before the buffer is
            // split.
            var sbCota = new StringBuilder(553);
            TratarRetornoDoComando(EpsonDeclaracoes.EPSON_Obter_Tabela_Aliquotas(sbCota));
            var aliquotas = new List<string>();
            // A 46-character answer yields two records, at offsets 0 and 23. Substring requires
            // each 23-character step to lie fully inside the text.
            for (var i = 0; i < sbCota.ToString().Length; i += 23)
            {
                aliquotas.Add(sbCota.ToString().Substring(i, 23));
            }

            return aliquotas.ToArray();
        }
    }
}
