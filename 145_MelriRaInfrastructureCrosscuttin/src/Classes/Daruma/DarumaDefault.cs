/*
 * Reads the fiscal printer's counters, totals, date, tax rates and non-fiscal totalizers through
 * native DarumaDeclaracoes calls and the RetornarInformacao(code, length) helper, which fetches
 * fixed-width fields by numeric code. Integer counters come back as digit strings, and money
 * values come back as digit strings whose last two digits are cents; a comma is inserted before
 * those digits before parsing. CarregarAliquotas and CarregarTotalizadoresNaoFiscais pair a
 * separator-delimited list of names with a block of 13-character value fields, matched by
 * position. Both methods clear their target collection before refilling it.
 */
using System;
using System.Linq;
using System.Text;

using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Daruma
{
    public partial class DarumaDefault : EcfDefault
    {
        public override int Ccf
        {
            get
            {
                // If the field is not a valid integer, int.TryParse sets ret to 0, so an
                // unreadable counter reads as 0 rather than throwing. The other integer counters
                // below work the same way.
                int ret = 0;
                int.TryParse(RetornarInformacao("30", 6), out ret);
                return ret;
            }
        }

        public override int Ccd
        {
            get
            {
                int ret = 0;
                int.TryParse(RetornarInformacao("45", 4), out ret);
                return ret;
            }
        }

        public override int Coo
        {
            get
            {
                int ret = 0;
                int.TryParse(RetornarInformacao("26", 6), out ret);
                return ret;
            }
        }

        public override int Cro
        {
            get
            {
                int ret = 0;
                int.TryParse(RetornarInformacao("23", 3), out ret);
                return ret;
            }
        }

        public override int Crz
        {
            get
            {
                int ret = 0;
                int.TryParse(RetornarInformacao("24", 4), out ret);
                return ret;
            }
        }

        public override DateTime DataMovimento
        {
            get
            {
                // The 8-character field is laid out as day (chars 0-1), month (2-3) and year
                // (4-7). Convert.ToInt32 and the DateTime constructor throw if the field is
                // non-numeric or is not a real date.
                var data = RetornarInformacao("70", 8);
                return new DateTime(Convert.ToInt32(data.Substring(4, 4)), Convert.ToInt32(data.Substring(2, 2)), Convert.ToInt32(data.Substring(0, 2)));
            }
        }

        public override decimal GrandeTotal
        {
            get
            {
                string retorno = RetornarInformacao("1", 18);

                // Without this, an empty reply would pass index -2 to Insert and throw. Eighteen
                // zeros parse to 0 instead.
                if (retorno.Length == 0)
                    retorno = "000000000000000000";

                // Puts the separator before the last two digits, e.g. "000000000000012345" becomes
                // "0000000000000123,45" and parses to 123.45.
                retorno = retorno.Insert(retorno.Length - 2, ",");

                decimal numero;
                decimal.TryParse(retorno, out numero);

                // Rounded to the 2 decimal places the printer keeps.
                return numero.Arredondar(2);
            }
        }

        public override int Gnf
        {
            get
            {
                int ret = 0;
                int.TryParse(RetornarInformacao("28", 6), out ret);
                return ret;
            }
        }

        public override int Grg
        {
            get
            {
                int ret = 0;
                int.TryParse(RetornarInformacao("33", 6), out ret);
                return ret;
            }
        }

        public override int NumeroUltimoItem
        {
            get
            {
                int ret = 0;
                int.TryParse(RetornarInformacao("58", 3), out ret);
                return ret;
            }
        }

        /// <summary>
        /// Retorna o saldo do cupom atual
        /// </summary>
        public override decimal Saldo
        {
            get
            {
                // Setting Length to 12 pre-sizes the buffer the native call writes the balance
                // into. Unlike the RetornarInformacao fields, this value comes straight from the
                // native function.
                var retBuffer = new StringBuilder { Length = 12 };
                DarumaDeclaracoes.rCFSaldoAPagar_ECF_Daruma(retBuffer);

                string retorno = retBuffer.ToString().Trim();

                decimal valor;
                // Same cents conversion as GrandeTotal but with no empty-string guard, so the
                // trimmed reply needs at least two characters for Insert to accept the index.
                decimal.TryParse(retorno.Insert(retorno.Length - 2, ","), out valor);

                return valor.Arredondar(2);
            }
        }

        /// <summary>
        /// Retorna o subtotal do cupom atual
        /// </summary>
        public override decimal Subtotal
        {
            get
            {
                var retBuffer = new StringBuilder { Length = 12 };
                DarumaDeclaracoes.rCFSubTotal_ECF_Daruma(retBuffer);

                string retorno = retBuffer.ToString().Trim();

                decimal valor;
                decimal.TryParse(retorno.Insert(retorno.Length - 2, ","), out valor);

                return valor.Arredondar(2);
            }
        }

        /// <summary>
        /// Retorna o valor do troco do documento atual
        /// </summary>
        public override decimal TrocoDocumentoAtual
        {
            get
            {
                // Field 63 is 12 digits with implied cents. For example, "000000000550" becomes
                // "0000000005,50", which is 5.50.
                string retorno = RetornarInformacao("63", 12);

                decimal valor;
                decimal.TryParse(retorno.Insert(retorno.Length - 2, ","), out valor);

                return valor.Arredondar(2);
            }
        }

        public override decimal ValorAcrescimosIcms
        {
            get
            {
                // The acrescimo, cancelamento and desconto totals for ICMS, ISS and NF below all
                // read a 13-digit field with the last two digits as cents. Only the field code
                // changes: 11-13 for ICMS, 14-16 for ISS and 17-19 for NF.
                string retorno = RetornarInformacao("12", 13);

                decimal valor;
                decimal.TryParse(retorno.Insert(retorno.Length - 2, ","), out valor);

                return valor.Arredondar(2);
            }
        }

        public override decimal ValorAcrescimosIss
        {
            get
            {
                string retorno = RetornarInformacao("15", 13);

                decimal valor;
                decimal.TryParse(retorno.Insert(retorno.Length - 2, ","), out valor);

                return valor.Arredondar(2);
            }
        }

        public override decimal ValorAcrescimosNf
        {
            get
            {
                string retorno = RetornarInformacao("18", 13);

                decimal valor;
                decimal.TryParse(retorno.Insert(retorno.Length - 2, ","), out valor);

                return valor.Arredondar(2);
            }
        }

        public override decimal ValorCancelamentosIcms
        {
            get
            {
                string retorno = RetornarInformacao("13", 13);

                decimal valor;
                decimal.TryParse(retorno.Insert(retorno.Length - 2, ","), out valor);

                return valor.Arredondar(2);
            }
        }

        public override decimal ValorCancelamentosIss
        {
            get
            {
                string retorno = RetornarInformacao("16", 13);

                decimal valor;
                decimal.TryParse(retorno.Insert(retorno.Length - 2, ","), out valor);

                return valor.Arredondar(2);
            }
        }

        public override decimal ValorCancelamentosNf
        {
            get
            {
                string retorno = RetornarInformacao("19", 13);

                decimal valor;
                decimal.TryParse(retorno.Insert(retorno.Length - 2, ","), out valor);

                return valor.Arredondar(2);
            }
        }

        public override decimal ValorDescontosIcms
        {
            get
            {
                string retorno = RetornarInformacao("11", 13);

                decimal valor;
                decimal.TryParse(retorno.Insert(retorno.Length - 2, ","), out valor);

                return valor.Arredondar(2);
            }
        }

        public override decimal ValorDescontosIss
        {
            get
            {
                string retorno = RetornarInformacao("14", 13);

                decimal valor;
                decimal.TryParse(retorno.Insert(retorno.Length - 2, ","), out valor);

                return valor.Arredondar(2);
            }
        }

        public override decimal ValorDescontosNf
        {
            get
            {
                string retorno = RetornarInformacao("17", 13);

                decimal valor;
                decimal.TryParse(retorno.Insert(retorno.Length - 2, ","), out valor);

                return valor.Arredondar(2);
            }
        }

        public override decimal ValorLiquidoItem
        {
            get
            {
                // Field 62 is 11 digits, so the value has nine integer digits and two decimals.
                string retorno = RetornarInformacao("62", 11);

                decimal valor;
                decimal.TryParse(retorno.Insert(retorno.Length - 2, ","), out valor);

                return valor.Arredondar(2);
            }
        }

        public override decimal VendaBruta
        {
            get
            {
                // The gross sales figure uses an 18-character buffer, matching the 18-digit width
                // of the grand total field.
                var retBuffer = new StringBuilder { Length = 18 };
                DarumaDeclaracoes.rRetornarVendaBruta_ECF_Daruma(retBuffer);

                string retorno = retBuffer.ToString().Trim();

                decimal valor;
                decimal.TryParse(retorno.Insert(retorno.Length - 2, ","), out valor);

                return valor.Arredondar(2);
            }
        }


        public override bool DllsInstaladas
        {
            get
            {
                return VerificarDllInstalada("DarumaFrameWork.dll");
            }
        }

        public override void CarregarAliquotas()
        {
            // Names and values are matched by index i. The names list comes from the native rate
            // list, and the values come from field 3, which holds 28 slots.
            string[] strAliquotas = Aliquotas_NaoFiscais();

            decimal[] status_Aliquotas = StatusAliquotasECFDaruma();

            int count = strAliquotas.Count();

            // Clearing first makes repeated loads replace the list instead of appending
            // duplicates.
            Aliquotas.Clear();

            // The loop count is taken from the names, so the split must yield no more than the 28
            // entries StatusAliquotasECFDaruma returns. A larger count would index past the value
            // array.
            for (int i = 0; i < count; i++)
            {
                Aliquotas.Add(MontarAliquota(i, strAliquotas[i], status_Aliquotas[i]));
            }
        }

        private string[] Aliquotas_NaoFiscais()
        {
            var buffer = new StringBuilder { Length = 150 };
            // The native call fills up to 150 characters with the rate entries. Its return code is
            // passed to TratarRetornoDoComando before the buffer is split.
            int ret = DarumaDeclaracoes.rLerAliquotas_ECF_Daruma(buffer);
            TratarRetornoDoComando(ret);

            // The delimiter is read from the DarumaFramework configuration on each call, so the
            // split follows whatever character is configured there.
            string[] itens = buffer.ToString().Split(RetornaSeparadorRegDarumaFrameWork().ToCharArray()).ToArray();

            return itens;
        }

        private string RetornaSeparadorRegDarumaFrameWork()
        {
            // One character of space is reserved for the configured separator value under key
            // ECF/CaracterSeparador.
            var texto = new StringBuilder { Length = 1 };
            DarumaDeclaracoes.regRetornaValorChave_DarumaFramework("ECF", "CaracterSeparador", texto);
            return texto.ToString();
        }

        private decimal[] StatusAliquotasECFDaruma()
        {
            // 364 characters is 28 fields of 13 characters. Each field has 11 integer digits
            // followed by 2 decimal digits.
            string texto = RetornarInformacao("3", 364);
            decimal[] valores = new decimal[28];

            for (int i = 0; i < 28; i++)
            {
                // For example, the field "0000001234500" becomes "00000012345,00", which is
                // 12345.00. An unparsable field leaves that slot at 0.
                decimal.TryParse(texto.Substring(0, 11) + "," + texto.Substring(11, 2), out valores[i]);
                texto = texto.Substring(13, texto.Length - 13); //tira a ultima posicao lida
            }

            return valores;
        }

        private EcfAliquota MontarAliquota(int pNumeroIndice, string pStrAliquota, decimal pStatusAliquota)
        {
            // Id is the position in the native list. Indice, Tipo and Percentual are all derived
            // from the same raw entry string.
            var aliquotaTotalizada = new EcfAliquota
            {
                Id = pNumeroIndice,
                Indice = RetornarDescricaoE1Diferente(pStrAliquota),
                Tipo = RetornarDescricaoEnum(pStrAliquota),
                Percentual = RetornarDescricaoAliquota(pStrAliquota),
                Valor = pStatusAliquota
            };

            return aliquotaTotalizada;
        }

        private string RetornarDescricaoE1Diferente(string pStrAliquota)
        {
            // Keeps everything from character 5 on, so the entry needs at least six characters for
            // the following Substring(0, 1).
            string descricao = pStrAliquota.Substring(5);

            // If the first kept character is one of 1-4, the whole tail is returned. Otherwise
            // only that single character is returned, e.g. a tail "F1" yields "F".
            if (!"1234".Contains(descricao.Substring(0, 1)))
                return descricao.Substring(0, 1);
            else
                return descricao;
        }

        private Enum.Tributacao RetornarDescricaoEnum(string pIdExtraido)
        {
            Enum.Tributacao itemRetorno;

            // The prefix is matched against the start of the full entry, not the tail used for
            // Indice. The test order matters because the bare "S" check is last and catches any
            // S-prefixed entry not matched earlier.
            if (pIdExtraido.StartsWith("F1"))
                itemRetorno = Enum.Tributacao.Tributação_ICMS_F1_Reducao;
            else if (pIdExtraido.StartsWith("F2"))
                itemRetorno = Enum.Tributacao.Tributação_ICMS_F2_Reducao;
            else if (pIdExtraido.StartsWith("I1"))
                itemRetorno = Enum.Tributacao.Sub_Tributacao_ICMS_I1;
            else if (pIdExtraido.StartsWith("I2"))
                itemRetorno = Enum.Tributacao.Sub_Tributacao_ICMS_I2;
            else if (pIdExtraido.StartsWith("N1"))
                itemRetorno = Enum.Tributacao.Sub_Tributacao_ICMS_N1;
            else if (pIdExtraido.StartsWith("N2"))
                itemRetorno = Enum.Tributacao.Sub_Tributacao_ICMS_N2;
            else if (pIdExtraido.StartsWith("FS1"))
                itemRetorno = Enum.Tributacao.Sub_Tributado_ICMS_FS1_Reducao;
            else if (pIdExtraido.StartsWith("FS2"))
                itemRetorno = Enum.Tributacao.Sub_Tributado_ICMS_FS2_FS_Reducao;
            else if (pIdExtraido.StartsWith("IS1"))
                itemRetorno = Enum.Tributacao.Sub_Tributacao_ICMS_IS1;
            else if (pIdExtraido.StartsWith("IS2"))
                itemRetorno = Enum.Tributacao.Sub_Tributacao_ICMS_IS2;
            else if (pIdExtraido.StartsWith("NS1"))
                itemRetorno = Enum.Tributacao.Sub_Tributacao_ICMS_NS1;
            else if (pIdExtraido.StartsWith("NS2"))
                itemRetorno = Enum.Tributacao.Sub_Tributacao_ICMS_NS2;
            else if (pIdExtraido.StartsWith("S"))
                itemRetorno = Enum.Tributacao.Sub_Tributado_ICMS_S1;
            else
                itemRetorno = Enum.Tributacao.Nenhum;

            return itemRetorno;
        }

        private decimal RetornarDescricaoAliquota(string pIdExtraido)
        {
            string id = pIdExtraido.Trim();
            string dado = "0,00";

            // Only a trimmed entry of exactly five characters yields a rate. Characters 1-2 are
            // the integer part and 3-4 are the decimals, so "X1800" gives 18,00, which is 18. Any
            // other length keeps the 0,00 default.
            if (id.Length == 5)
                dado = id.Substring(1, 2) + "," + id.Substring(3, 2);

            decimal aliquota;
            decimal.TryParse(dado, out aliquota);

            return aliquota;
        }

        public override void CarregarTotalizadoresNaoFiscais()
        {
            // Same name/value pairing as CarregarAliquotas. Here the value array has 20 slots, so
            // the name split must not yield more than 20 entries.
            string[] strTotalizadoresNFiscais = TotalizadoresNFiscais_CNF();
            decimal[] valores = TotalizadoresNFiscais();
            int count = strTotalizadoresNFiscais.Count();

            TotalizadoresNaoFiscais.Clear();

            for (int i = 0; i < count; i++)
            {
                TotalizadoresNaoFiscais.Add(CriarComprovanteNaoFiscal(i, strTotalizadoresNFiscais[i],  valores[i]));
            }
        }

        private string[] TotalizadoresNFiscais_CNF()
        {
            var buffer = new StringBuilder { Length = 360 };
            // Up to 360 characters of non-fiscal totalizer names are returned, separated by the
            // configured delimiter.
            int ret = DarumaDeclaracoes.rLerCNF_ECF_Daruma(buffer);
            TratarRetornoDoComando(ret);

            string[] itens = buffer.ToString().Split(RetornaSeparadorRegDarumaFrameWork().ToCharArray()).ToArray();

            return itens;
        }

        private decimal[] TotalizadoresNFiscais()
        {
            decimal[] valores = new decimal[20];
            decimal valor;
            // Slot 0 comes from its own 13-character field 8. The remaining 19 slots come from
            // field 9.
            string texto = RetornarInformacao("8", 13);
            decimal.TryParse(texto.Substring(0, 11) + "," + texto.Substring(11, 2), out valor);
            valores.SetValue(valor, 0);

            // 247 characters is 19 fields of 13 characters each, filling slots 1 through 19.
            texto = RetornarInformacao("9", 247);

            for (int i = 0; i < 19; i++)
            {
                decimal.TryParse(texto.Substring(0, 11) + "," + texto.Substring(11, 2), out valor);
 
                // The offset i+1 keeps slot 0 for the field 8 value read above.
                valores.SetValue(valor, i+1);
                texto = texto.Substring(13, texto.Length - 13); //tira a ultima posicao lida
            }

            return valores;

        }
    }
}
