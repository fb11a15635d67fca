/*
 * Maps the Elgin fiscal printer's native calls onto the EcfDefault members. Most properties create
 * a StringBuilder, pass it to an ElginDeclaracoes function that fills it, and convert the text to
 * an int, decimal or date. Nothing is cached, so every property read queries the device again. The
 * discount, surcharge and cancellation properties each fetch the whole partial-totalizer report,
 * split it with CaracterSeparacao() and take one field by its position. CarregarAliquotas rebuilds
 * the inherited Aliquotas list from the rate codes, the ISS index list and the totalizer reports,
 * and helper methods derive each entry's tax type, percentage, index and value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Resources;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Elgin
{
    public partial class ElginDefault : EcfDefault
    {
        private Dictionary<int, string> armazenadorListaAliquotas;

        /// <summary>
        /// Backing value for ValorLiquidoItem, which returns it without querying the printer.
        /// </summary>
        private decimal valorLiquidoItem;

        //*********************COMANDOS IMPRESSORAS*************************

        public override int Ccf
        {
            get
            {
                var retorno = new StringBuilder(6);
                ElginDeclaracoes.Elgin_ContadorCupomFiscalMFD(retorno);
                // This counter is converted with ConverterStringToInt, while the other counters
                // use DefaultStringToInt.
                return ConverterStringToInt(retorno.ToString());
            }
        }

        public override int Ccd
        {
            get
            {
                var retorno = new StringBuilder(4);
                ElginDeclaracoes.Elgin_ContadorComprovantesCreditoMFD(retorno);
                return DefaultStringToInt(retorno);
            }
        }

        public override int Coo
        {
            get
            {
                var retorno = new StringBuilder(6);
                ElginDeclaracoes.Elgin_NumeroCupom(retorno);
                return DefaultStringToInt(retorno);
            }
        }

        public override int Cro
        {
            get
            {
                var retorno = new StringBuilder(4);
                ElginDeclaracoes.Elgin_NumeroIntervencoes(retorno);
                return DefaultStringToInt(retorno);
            }
        }

        public override int Crz
        {
            get
            {
                var retorno = new StringBuilder(4);
                ElginDeclaracoes.Elgin_NumeroReducoes(retorno);
                return DefaultStringToInt(retorno);
            }
        }

        public override DateTime DataMovimento
        {
            get
            {
                var retorno = new StringBuilder(6);
                ElginDeclaracoes.Elgin_DataMovimento(retorno);
                // If the text does not match ddMMyy, TryParseExact leaves resultado at
                // default(DateTime), so a failed read returns DateTime.MinValue instead of
                // throwing. The null provider means the current culture is used.
                DateTime.TryParseExact(retorno.ToString(), "ddMMyy", null, DateTimeStyles.AllowWhiteSpaces, out DateTime resultado);
                return resultado;
            }
        }

        public override Decimal GrandeTotal
        {
            get
            {
                var retorno = new StringBuilder(18);
                ElginDeclaracoes.Elgin_GrandeTotal(retorno);
                return DefaultStringToDecimal(retorno.ToString(), 0);
            }
        }

        public override int Gnf
        {
            get
            {
                var retorno = new StringBuilder(6);
                ElginDeclaracoes.Elgin_NumeroOperacoesNaoFiscais(retorno);
                return DefaultStringToInt(retorno);
            }
        }

        public override int Grg
        {
            get
            {
                var retorno = new StringBuilder(6);
                ElginDeclaracoes.Elgin_ContadorRelatoriosGerenciaisMFD(retorno);
                return DefaultStringToInt(retorno);
            }
        }

        public override int NumeroUltimoItem
        {
            get
            {
                var retorno = new StringBuilder(4);
                ElginDeclaracoes.Elgin_UltimoItemVendido(retorno);
                return DefaultStringToInt(retorno);
            }
        }

        /// <summary>
        /// Always 0, with no device query.
        /// </summary>
        public override Decimal Saldo => 0;

        public override Decimal Subtotal
        {
            get
            {
                var retorno = new StringBuilder(14);
                ElginDeclaracoes.Elgin_SubTotal(retorno);
                return DefaultStringToDecimal(retorno.ToString(), 0);
            }
        }

        public override decimal TrocoDocumentoAtual
        {
            get
            {
                var retorno = new StringBuilder(14);
                ElginDeclaracoes.Elgin_TotalDocTroco(retorno);
                return DefaultStringToDecimal(retorno.ToString(), 0);
            }
        }

        public override decimal ValorAcrescimosIcms
        {
            get
            {
                // The buffer receives the whole partial-totalizer report. This and the next eight
                // properties read fields 7 to 12 and 14 to 16: the ICMS, ISS and non-fiscal
                // groups, each in the order discount, surcharge, cancellation. Each property
                // re-reads the report, so reading all nine makes nine device calls.
                var retorno = new StringBuilder(889);
                ElginDeclaracoes.Elgin_VerificaTotalizadoresParciaisMFD(retorno);
                var resultado = retorno.ToString().Split(CaracterSeparacao());
                return DefaultStringToDecimal(resultado[8], 14);
            }
        }

        public override decimal ValorAcrescimosIss
        {
            get
            {
                var retorno = new StringBuilder(889);
                ElginDeclaracoes.Elgin_VerificaTotalizadoresParciaisMFD(retorno);
                var resultado = retorno.ToString().Split(CaracterSeparacao());
                return DefaultStringToDecimal(resultado[11], 14);
            }
        }

        public override decimal ValorAcrescimosNf
        {
            get
            {
                var retorno = new StringBuilder(889);
                ElginDeclaracoes.Elgin_VerificaTotalizadoresParciaisMFD(retorno);
                var resultado = retorno.ToString().Split(CaracterSeparacao());
                return DefaultStringToDecimal(resultado[15], 14);
            }
        }

        public override decimal ValorCancelamentosIcms
        {
            get
            {
                var retorno = new StringBuilder(889);
                ElginDeclaracoes.Elgin_VerificaTotalizadoresParciaisMFD(retorno);
                var resultado = retorno.ToString().Split(CaracterSeparacao());
                return DefaultStringToDecimal(resultado[9], 14);
            }
        }

        public override decimal ValorCancelamentosIss
        {
            get
            {
                var retorno = new StringBuilder(889);
                ElginDeclaracoes.Elgin_VerificaTotalizadoresParciaisMFD(retorno);
                var resultado = retorno.ToString().Split(CaracterSeparacao());
                return DefaultStringToDecimal(resultado[12], 14);
            }
        }

        public override decimal ValorCancelamentosNf
        {
            get
            {
                var retorno = new StringBuilder(889);
                ElginDeclaracoes.Elgin_VerificaTotalizadoresParciaisMFD(retorno);
                var resultado = retorno.ToString().Split(CaracterSeparacao());
                return DefaultStringToDecimal(resultado[16], 14);
            }
        }

        public override decimal ValorDescontosIcms
        {
            get
            {
                var retorno = new StringBuilder(889);
                ElginDeclaracoes.Elgin_VerificaTotalizadoresParciaisMFD(retorno);
                var resultado = retorno.ToString().Split(CaracterSeparacao());
                return DefaultStringToDecimal(resultado[7], 14);
            }
        }

        public override decimal ValorDescontosIss
        {
            get
            {
                var retorno = new StringBuilder(889);
                ElginDeclaracoes.Elgin_VerificaTotalizadoresParciaisMFD(retorno);
                var resultado = retorno.ToString().Split(CaracterSeparacao());
                return DefaultStringToDecimal(resultado[10], 14);
            }
        }

        public override decimal ValorDescontosNf
        {
            get
            {
                var retorno = new StringBuilder(889);
                ElginDeclaracoes.Elgin_VerificaTotalizadoresParciaisMFD(retorno);
                var resultado = retorno.ToString().Split(CaracterSeparacao());
                return DefaultStringToDecimal(resultado[14], 14);
            }
        }

        public override decimal ValorLiquidoItem => valorLiquidoItem;

        public override Decimal VendaBruta
        {
            get
            {
                var retorno = new StringBuilder(14);
                ElginDeclaracoes.Elgin_VendaBruta(retorno);
                return DefaultStringToDecimal(retorno.ToString(), 0);
            }
        }

        //***************Verificar Ecf Compatível*****************
        public override bool DllsInstaladas => VerificarDllInstalada("elgin.dll");

        #region Métodos sobrescritos

        public override void CarregarAliquotas()
        {
            // Cleared first so that repeated calls rebuild the list instead of appending duplicate
            // entries.
            Aliquotas.Clear();

            // All three device reads happen before either loop, so the list is built from a single
            // snapshot of rate codes, ISS positions and totalizer reports.
            var tipos = Elgin_RetornoAliquotas();
            var indicesAliquotasIss = Elgin_VerificaIndiceAliquotasIss();
            var relatoriosGerenciais = Elgin_VerificaTotalizadoresParciaisMFD();
            // Only report 0 is split into per-rate values here, giving 16 values. Reports 1 to 6
            // are read one at a time in the second loop.
            var valoresAliquotas = ConverterRetornoRelatorioGerencialParaArrayDecimal(relatoriosGerenciais[0]);
            var quantidadeAliquotas = tipos.Count();

            for (var i = 0; i < quantidadeAliquotas; i++)
            {
                // Position i is looked up in the ISS index list. ISS rates get the prefix S and
                // all others get T, and this prefix later decides both the tax type and the
                // percentage. For example, code 1800 at a non-ISS position becomes T1800.
                var indice = VerificarAliquotaIss(i, indicesAliquotasIss) ? "S" + tipos[i] : "T" + tipos[i];
                Aliquotas.Add(GerarAliquota(i, indice, valoresAliquotas[i]));
            }

            var totalizadores = new[] { "TII", "TNN", "TFF", "SISS", "SNSS", "SFSS" };
            // Starts at 1 because report 0 holds the rate values; reports 1 to 6 line up with the
            // six special totals in this order. Their Id values continue after the last
            // rate, from quantidadeAliquotas + 1.
            for (var j = 1; j <= totalizadores.Length; j++)
            {
                // relatoriosGerenciais must hold at least seven entries, because j reaches 6.
                var relatorio = relatoriosGerenciais[j];
                // A comma goes in before the last two characters, so the report's digits carry two
                // implied decimals. For example, 00000000012345 becomes 000000000123,45.
                var valor = relatorio.Insert(relatorio.Length - 2, ",").ToDecimal(2, 0);
                Aliquotas.Add(GerarAliquota(quantidadeAliquotas + j, totalizadores[j - 1], valor));
            }
        }

        //***************Métodos não padrões utilizados pelo Ecf Elgin*****************
        #region Métodos auxiliares

        private EcfAliquota GerarAliquota(int idAliquota, string indice, decimal baseCalculo)
        {
            var retorno = new EcfAliquota();
            retorno.Id = idAliquota;
            retorno.Tipo = RetornarTipoTributacao(indice);
            retorno.Percentual = RetornarAliquotaPercentual(indice);
            retorno.Valor = baseCalculo;

            // For the six special totals, the name is padded to five characters and its first
            // letter is removed. So TII becomes II followed by two spaces, and SISS becomes ISS
            // followed by one space, four characters each.
            if (indice == "TII" || indice == "TNN" || indice == "TFF" || indice == "SISS" || indice == "SNSS" || indice == "SFSS")
            {
                retorno.Indice = indice.PadRight(5).Remove(0, 1);
            }
            else
            {
                // Ordinary rates use the same two-digit form of the id that VerificarAliquotaIss
                // compares with the ISS index list.
                retorno.Indice = idAliquota.ToStringLeftZero(2);
            }

            return retorno;
        }

        private decimal RetornarAliquotaPercentual(string aliquotaStr)
        {
            string aliquota;
            string aliquotaFinal;
            decimal aliquotaPercentual;

            aliquota = aliquotaStr.Trim();
            aliquotaFinal = "0,00";

            // Only five-character codes produce a percentage: characters 1 and 2 are the integer
            // part and characters 3 and 4 the fraction, so T1800 gives 18,00. Special names such
            // as TII or SISS are shorter and stay at 0,00.
            if (aliquota.Length == 5)
            {
                aliquotaFinal = aliquota.Substring(1, 2) + "," + aliquota.Substring(3, 2);
            }

            // decimal.TryParse uses the current culture, so the comma is read as the decimal
            // separator only in cultures that use one. If parsing fails, the result is 0.
            decimal.TryParse(aliquotaFinal, out aliquotaPercentual);
            return aliquotaPercentual;
        }

        private Tributacao RetornarTipoTributacao(string aliquotaStr)
        {
            Tributacao aliquotaTipo = Tributacao.Icms;

            // Order matters: the specific names are tested before the bare S check. So SISS
            // matches ISS and becomes Iss, SFSS matches FSS and becomes Fss, and SNSS matches NSS
            // and becomes Nss, none of them Issqn. A numeric ISS code such as S0500 falls through
            // to Issqn, and T-prefixed numeric rates stay Icms.
            if (aliquotaStr.Contains("FF")) aliquotaTipo = Tributacao.Ff;
            else if (aliquotaStr.Contains("F2")) aliquotaTipo = Tributacao.F2;
            else if (aliquotaStr.Contains("II")) aliquotaTipo = Tributacao.Ii;
            else if (aliquotaStr.Contains("I2")) aliquotaTipo = Tributacao.I2;
            else if (aliquotaStr.Contains("NN")) aliquotaTipo = Tributacao.Nn;
            else if (aliquotaStr.Contains("N2")) aliquotaTipo = Tributacao.N2;
            else if (aliquotaStr.Contains("FSS")) aliquotaTipo = Tributacao.Fss;
            else if (aliquotaStr.Contains("FS2")) aliquotaTipo = Tributacao.Fs2;
            else if (aliquotaStr.Contains("ISS")) aliquotaTipo = Tributacao.Iss;
            else if (aliquotaStr.Contains("IS2")) aliquotaTipo = Tributacao.Is2;
            else if (aliquotaStr.Contains("NSS")) aliquotaTipo = Tributacao.Nss;
            else if (aliquotaStr.Contains("NS2")) aliquotaTipo = Tributacao.Ns2;
            else if (aliquotaStr.Contains("S")) aliquotaTipo = Tributacao.Issqn;

            return aliquotaTipo;
        }

        private bool VerificarAliquotaIss(int indiceAliquota, IEnumerable<string> listaIndicesAliquotasIss)
        {
            // Exact string match against the two-digit text of the position. Positions are
            // zero-based, as passed in by CarregarAliquotas.
            return listaIndicesAliquotasIss.Contains(indiceAliquota.ToStringLeftZero(2));
        }

        private decimal[] ConverterRetornoRelatorioGerencialParaArrayDecimal(string valor)
        {
            // The report is read as 16 fixed blocks of 14 characters, 224 in total. The input must
            // be at least 224 characters long or indexing throws, and anything after that is
            // ignored.
            var retorno = new decimal[16];
            var quantidadeCaracteres = 0;
            var cont = 0;
            var vetor = string.Empty;
            for (var i = 0; i < 224; i++)
            {
                vetor = vetor + valor[i].ToString();
                quantidadeCaracteres++;

                if (quantidadeCaracteres != 14)
                {
                    continue;
                }

                // Each full block gets a comma before its last two digits and is stored in the
                // next slot. For example, 00000000001850 becomes 000000000018,50, and the buffer
                // and counter then reset for the next block.
                retorno[cont] = vetor.Insert(vetor.Length - 2, ",").ToDecimal(2, 0);
                cont++;

                vetor = string.Empty;
                quantidadeCaracteres = 0;
            }

            return retorno;
        }

        #endregion Métodos auxiliares
        #endregion Métodos sobrescritos
    }
}
