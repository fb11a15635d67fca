using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Sweda
{
    /// <summary>
    /// Representa uma impressora Sweda.
    /// </summary>
    public partial class SwedaDefault : EcfDefault
    {
        private Dictionary<int, String> _Totalizadores;
        private Dictionary<int, String> _SintegraTotalizadores;
        private decimal _ValorLiquidoItem;

        #region Propriedades

        /// <summary>
        /// Retorna o número do último cupom fiscal.
        /// </summary>
        public override int Ccf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {

                StringBuilder bufferRetorno = new StringBuilder();
                bufferRetorno.Capacity = 6;

                SwedaDeclaracoes.ECF_ContadorCupomFiscalMFD(bufferRetorno);

                // Convert.ToInt32 throws FormatException if the printer leaves the buffer empty or
                // non-numeric. The same applies to every counter property below.
                return Convert.ToInt32(bufferRetorno.ToString());
            }
        }

        /// <summary>
        /// Retorna/define o número do último comprovante de crédito.
        /// </summary>
        public override int Ccd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {

                StringBuilder bufferRetorno = new StringBuilder();
                bufferRetorno.Capacity = 4;

                SwedaDeclaracoes.ECF_ContadorComprovantesCreditoMFD(bufferRetorno);

                return Convert.ToInt32(bufferRetorno.ToString());
            }
        }

        /// <summary>
        /// Retorna/define o número do último cupom fiscal ou comprovante de crédito ou comercial fiscal.
        /// </summary>
        public override int Coo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {

                StringBuilder bufferRetorno = new StringBuilder();
                bufferRetorno.Capacity = 6;

                SwedaDeclaracoes.ECF_NumeroCupom(bufferRetorno);

                return Convert.ToInt32(bufferRetorno.ToString());
            }
        }

        /// <summary>
        /// Retorna/define o número de intervenções técnicas realizadas pelo ECF.
        /// </summary>
        public override int Cro
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {

                StringBuilder bufferRetorno = new StringBuilder();
                bufferRetorno.Capacity = 4;

                SwedaDeclaracoes.ECF_NumeroIntervencoes(bufferRetorno);

                return Convert.ToInt32(bufferRetorno.ToString());
            }
        }

        /// <summary>
        /// Retorna/define o número da Redução do ECF atual.
        /// </summary>
        public override int Crz
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {

                StringBuilder bufferRetorno = new StringBuilder();
                bufferRetorno.Capacity = 4;

                SwedaDeclaracoes.ECF_NumeroReducoes(bufferRetorno);

                return Convert.ToInt32(bufferRetorno.ToString());
            }
        }

        /// <summary>
        /// Retorna/define a data da última venda.
        /// </summary>
        public override DateTime DataMovimento
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {

                StringBuilder bufferRetorno = new StringBuilder();
                bufferRetorno.Capacity = 6;

                SwedaDeclaracoes.ECF_DataMovimento(bufferRetorno);

                DateTime dataRecuperada;
                // A reply that does not match ddMMyy leaves dataRecuperada at its default, so this
                // property then returns DateTime.MinValue instead of throwing. The null provider
                // means the current culture is used.
                DateTime.TryParseExact(bufferRetorno.ToString(), "ddMMyy", null, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out dataRecuperada);

                return dataRecuperada;
            }
        }

        /// <summary>
        /// Retorna/define o valor do Grandetotal.
        /// </summary>
        public override decimal GrandeTotal
        {
            // The printer returns the total as digits with two implied decimal places, so a comma
            // is inserted before the last two. For example "000000000000123456" becomes
            // "0000000000001234,56", which is 1234.56. Convert.ToDecimal uses the current culture,
            // so this parse depends on a culture whose decimal separator is a comma.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string grandeTotal;

                StringBuilder bufferRetorno = new StringBuilder();
                bufferRetorno.Capacity = 18;

                SwedaDeclaracoes.ECF_GrandeTotal(bufferRetorno);

                grandeTotal = bufferRetorno.ToString();

                // An empty reply is replaced by eighteen zeros so that it yields 0,00. Without
                // this, Insert would get index -2 and throw.
                if (grandeTotal.Length == 0)
                    grandeTotal = "000000000000000000";

                return Convert.ToDecimal(grandeTotal.Insert(grandeTotal.Length - 2, ","));
            }
        }

        /// <summary>
        /// Retorna o número de operações não fiscais, efetuadas durante o dia.
        /// </summary>
        public override int Gnf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {

                StringBuilder bufferRetorno = new StringBuilder();
                bufferRetorno.Capacity = 6;

                SwedaDeclaracoes.ECF_NumeroOperacoesNaoFiscais(bufferRetorno);

                return Convert.ToInt32(bufferRetorno.ToString());
            }
        }

        /// <summary>
        /// Retorna/define o número do último Relatório Gerencial atual.
        /// </summary>
        public override int Grg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {

                StringBuilder bufferRetorno = new StringBuilder();
                bufferRetorno.Capacity = 6;

                SwedaDeclaracoes.ECF_ContadorRelatoriosGerenciaisMFD(bufferRetorno);

                return Convert.ToInt32(bufferRetorno.ToString());
            }
        }

        /// <summary>
        /// Retorna o número do último item vendido.
        /// </summary>
        public override int NumeroUltimoItem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {

                StringBuilder bufferRetorno = new StringBuilder();
                bufferRetorno.Capacity = 4;

                SwedaDeclaracoes.ECF_UltimoItemVendido(bufferRetorno);

                return Convert.ToInt32(bufferRetorno.ToString());
            }
        }

        /// <summary>
        /// Retorna/define o saldo a ser pago do documento atual.
        /// Sweda não possui este comando, sendo assim retorna 0.
        /// </summary>
        public override decimal Saldo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This property always returns 0, whatever the state of the current document.
                return 0.00m;
            }
        }

        /// <summary>
        /// Retorna o valor do Subtotal da cupom atual.
        /// </summary>
        public override decimal Subtotal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {

                StringBuilder subTotal = new StringBuilder();
                subTotal.Capacity = 14;

                SwedaDeclaracoes.ECF_SubTotal(subTotal);

                // The subtotal arrives with two implied decimals, so a comma is inserted before
                // the last two digits. An empty reply makes the index negative and throws.
                return Convert.ToDecimal(subTotal.Insert(subTotal.Length - 2, ",").ToString());
            }
        }

        /// <summary>
        /// Retorna o valor do troco no cupom fiscal atual.
        /// Impressoras FS-2873 (Sweda não trata o meio de pagamento troco, sendo assim retorna 0.
        /// </summary>
        public override decimal TrocoDocumentoAtual
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This property always returns zero.
                return 0.00m;
            }
        }

        /// <summary>
        /// Retorna o valor do campo "Incra" dos Totalizadores parciais (se houver) suportado pela referida Impressora
        /// </summary>
        public override decimal ValorAcrescimosIcms
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {

                // Recuperando Sintegra.
                StringBuilder bufferRetorno = new StringBuilder();
                // The capacity sets how much room the native call can write into. The
                // partial-totalizer reply is read into 889 characters.
                bufferRetorno.Capacity = 889;

                SwedaDeclaracoes.ECF_VerificaTotalizadoresParciaisMFD(bufferRetorno);

                string[] retornoIcms = bufferRetorno.ToString().Split(','); // Recupermaos o campo do acresciomo do ICMS.

                // Field 8 of the comma-separated partial-totalizer reply is the ICMS surcharge
                // total. The other getters read field 7 for ICMS discounts, 9 for ICMS
                // cancellations, 10 to 12 for ISS discounts, surcharges and cancellations, and 14
                // to 16 for non-fiscal discounts, surcharges and cancellations. Each field has two
                // implied decimals.
                return Convert.ToDecimal(retornoIcms[8].Insert(retornoIcms[8].Length - 2, ","));
            }
        }

        /// <summary>
        /// Retorna o valor do campo "Iss" dos Totalizadores parciais (se houver) suportado pela referida Impressora
        /// </summary>
        public override decimal ValorAcrescimosIss
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {

                // Recuperando Sintegra.
                StringBuilder bufferRetorno = new StringBuilder();
                bufferRetorno.Capacity = 889;

                SwedaDeclaracoes.ECF_VerificaTotalizadoresParciaisMFD(bufferRetorno);

                string[] retornoIss = bufferRetorno.ToString().Split(','); // Recuperamos o campo do acréscimo do ISS.

                return Convert.ToDecimal(retornoIss[11].Insert(retornoIss[11].Length - 2, ","));
            }
        }

        /// <summary>
        /// Retorna o valor do campo "Inn" dos Totalizadores parciais (se houver) suportado pela referida Impressora
        /// </summary>
        public override decimal ValorAcrescimosNf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {

                // Recuperando Sintegra.
                StringBuilder bufferRetorno = new StringBuilder();
                bufferRetorno.Capacity = 889;

                SwedaDeclaracoes.ECF_VerificaTotalizadoresParciaisMFD(bufferRetorno);

                string[] retornoInn = bufferRetorno.ToString().Split(','); // Recuperamos o campo do acréscimo não fiscal.

                return Convert.ToDecimal(retornoInn[15].Insert(retornoInn[15].Length - 2, ","));
            }
        }

        /// <summary>
        /// Retorna o valor do campo "Rci" dos Totalizadores parciais (se houver) suportado pela referida Impressora
        /// </summary>
        public override decimal ValorCancelamentosIcms
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {

                // Recuperando Sintegra.
                StringBuilder bufferRetorno = new StringBuilder();
                bufferRetorno.Capacity = 889;

                SwedaDeclaracoes.ECF_VerificaTotalizadoresParciaisMFD(bufferRetorno);

                string[] retornoIcms = bufferRetorno.ToString().Split(','); // Recuperamos o campo do cancelamento do ICMS.

                return Convert.ToDecimal(retornoIcms[9].Insert(retornoIcms[9].Length - 2, ","));
            }
        }

        /// <summary>
        /// Retorna o valor dos cancelamentos de ISS dos Totalizadores parciais suportado pela referida Impressora
        /// </summary>
        public override decimal ValorCancelamentosIss
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {

                // Recuperando Sintegra.
                StringBuilder bufferRetorno = new StringBuilder();
                bufferRetorno.Capacity = 889;

                SwedaDeclaracoes.ECF_VerificaTotalizadoresParciaisMFD(bufferRetorno);

                string[] retornoIss = bufferRetorno.ToString().Split(','); // Recuperamos o campo do cancelamento do ISS.

                return Convert.ToDecimal(retornoIss[12].Insert(retornoIss[12].Length - 2, ","));
            }
        }

        /// <summary>
        /// Retorna o valor dos cancelamentos não fiscais dos Totalizadores parciais suportado pela referida Impressora
        /// </summary>
        public override decimal ValorCancelamentosNf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {

                // Recuperando Sintegra.
                StringBuilder bufferRetorno = new StringBuilder();
                bufferRetorno.Capacity = 889;

                SwedaDeclaracoes.ECF_VerificaTotalizadoresParciaisMFD(bufferRetorno);

                string[] retornoInn = bufferRetorno.ToString().Split(','); // Recuperamos o campo do cancelamento não fiscal.

                return Convert.ToDecimal(retornoInn[16].Insert(retornoInn[16].Length - 2, ","));
            }
        }

        /// <summary>
        /// Retorna o valor dos descontos de ICMS dos Totalizadores parciais suportado pela referida Impressora
        /// </summary>
        public override decimal ValorDescontosIcms
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {

                // Recuperando Sintegra.
                StringBuilder bufferRetorno = new StringBuilder();
                bufferRetorno.Capacity = 889;

                SwedaDeclaracoes.ECF_VerificaTotalizadoresParciaisMFD(bufferRetorno);

                string[] retornoIcms = bufferRetorno.ToString().Split(','); // Recuperamos o campo do desconto do ICMS.

                return Convert.ToDecimal(retornoIcms[7].Insert(retornoIcms[7].Length - 2, ","));
            }
        }

        /// <summary>
        /// Retorna o valor dos descontos de ISS dos Totalizadores parciais suportado pela referida Impressora
        /// </summary>
        public override decimal ValorDescontosIss
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {

                // Recuperando Sintegra.
                StringBuilder bufferRetorno = new StringBuilder();
                bufferRetorno.Capacity = 889;

                SwedaDeclaracoes.ECF_VerificaTotalizadoresParciaisMFD(bufferRetorno);

                string[] retornoIss = bufferRetorno.ToString().Split(','); // Recuperamos o campo do desconto do ISS.

                return Convert.ToDecimal(retornoIss[10].Insert(retornoIss[10].Length - 2, ","));
            }
        }

        /// <summary>
        /// Retorna o valor dos descontos não fiscais dos Totalizadores parciais suportado pela referida Impressora
        /// </summary>
        public override decimal ValorDescontosNf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {

                // Recuperando Sintegra.
                StringBuilder bufferRetorno = new StringBuilder();
                bufferRetorno.Capacity = 889;

                SwedaDeclaracoes.ECF_VerificaTotalizadoresParciaisMFD(bufferRetorno);

                string[] retornoInn = bufferRetorno.ToString().Split(','); // Recuperamos o campo do desconto não fiscal.

                return Convert.ToDecimal(retornoInn[14].Insert(retornoInn[14].Length - 2, ","));
            }
        }

        /// <summary>
        /// Retorna o valor unitario do ultimo item vendido.
        /// </summary>
        public override decimal ValorLiquidoItem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This returns the value last stored in _ValorLiquidoItem and does not query the
                // printer.
                return _ValorLiquidoItem;
            }
        }

        /// <summary>
        /// Retorna o valor do campo "VendaBruta Diaria" do ECF.
        /// </summary>
        public override decimal VendaBruta
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                StringBuilder bufferRetorno = new StringBuilder();

                bufferRetorno.Capacity = 18;

                StringBuilder totalVendaBruta = bufferRetorno;

                SwedaDeclaracoes.ECF_VendaBruta(totalVendaBruta);

                // The gross sale has two implied decimals, so "000000000000010050" becomes 100,50.
                return Convert.ToDecimal(totalVendaBruta.ToString().Insert(totalVendaBruta.Length - 2, ","));
            }
        }

        /// <summary>
        /// retorna verdadeiro se o Fabricante possuir suas dlls instaladas na pasta de execução da aplicação utilizadora da ECF Factory.
        /// </summary>
        public override bool DllsInstaladas
        {

            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Only CONVECF.dll is checked to decide whether the manufacturer library is
                // present.
                return VerificarDllInstalada("CONVECF.dll");
            }

        }

        public string NumeroSerieMemoriaMfd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                StringBuilder bufferRetorno = new StringBuilder();
                bufferRetorno.Capacity = 20;

                SwedaDeclaracoes.ECF_NumeroSerieMemoriaMFD(bufferRetorno);

                return (string)(Convert.ToString(bufferRetorno));
            }
        }

        #endregion Propriedades

        #region Métodos

        /// <summary>
        /// Método que recupera do ECF as aliquotas configuradas na memória de trabalho do ECF.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CarregarAliquotas()
        {
            string[] retorno;
            string[] retornoSintegra;

            decimal[] baseCalculos;
            decimal valorBaseCalculo;

            int l;
            int h;
            int j;

            retorno = RecuperarAliquotasIcms();

            // Recuperando os totalizadores parciais e as bases de calculos.
            retornoSintegra = RecuperarBaseCalculo();
            // Field 0 of the partial-totalizer reply holds the ICMS/ISSQN calculation bases as one
            // concatenated run of digits.
            baseCalculos = RecuperarBaseCalculoISSQN(retornoSintegra[0]);

            l = retorno.Count();

            // The list is rebuilt from scratch on every call, so earlier entries never survive a
            // reload.
            Aliquotas.Clear();

            // Iniciando o carregamento das aliquotas do ECF com suas bases de calculo.
            for (h = 0; h < l; h++)
            {
                // Each rate takes the base at the same position in baseCalculos. That array always
                // has 16 slots, so more than 16 rates would go past its end.
                Aliquotas.Add(getAliquota(h, retorno[h], baseCalculos[h]));
            }

            // Carregando os totalizadores de ICMS e ISS isentos, não tributados e de substituição tributária.
            j = 1;
            // l starts at the number of configured rates and is incremented before use, so the
            // first fixed totalizer gets index count+1. With 16 rates, TI1 gets 17 and SFS1 gets
            // 22, and index 16 is not assigned.
            l++;
            // The fields after the rate bases in the partial-totalizer reply are read in a fixed
            // order. Field 1 is TI1, 2 is TN1, 3 is TF1, 4 is SIS1, 5 is SNS1 and 6 is SFS1.
            // Changing the order of these blocks would attach the wrong base to each code.
            valorBaseCalculo = Convert.ToDecimal(retornoSintegra[j].Insert(retornoSintegra[j].Length - 2, ","));
            Aliquotas.Add(getAliquota(l, "TI1", valorBaseCalculo));

            j++;
            l++;
            valorBaseCalculo = Convert.ToDecimal(retornoSintegra[j].Insert(retornoSintegra[j].Length - 2, ","));
            Aliquotas.Add(getAliquota(l, "TN1", valorBaseCalculo));

            j++;
            l++;
            valorBaseCalculo = Convert.ToDecimal(retornoSintegra[j].Insert(retornoSintegra[j].Length - 2, ","));
            Aliquotas.Add(getAliquota(l, "TF1", valorBaseCalculo));

            j++;
            l++;
            valorBaseCalculo = Convert.ToDecimal(retornoSintegra[j].Insert(retornoSintegra[j].Length - 2, ","));
            Aliquotas.Add(getAliquota(l, "SIS1", valorBaseCalculo));

            j++;
            l++;
            valorBaseCalculo = Convert.ToDecimal(retornoSintegra[j].Insert(retornoSintegra[j].Length - 2, ","));
            Aliquotas.Add(getAliquota(l, "SNS1", valorBaseCalculo));

            j++;
            l++;
            valorBaseCalculo = Convert.ToDecimal(retornoSintegra[j].Insert(retornoSintegra[j].Length - 2, ","));
            Aliquotas.Add(getAliquota(l, "SFS1", valorBaseCalculo));
        }

        /// <summary>
        /// Recupera a alíquotas de ICMS.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string[] RecuperarAliquotasIcms()
        {
            // The buffer is created holding "COMPLETO" before it is passed to
            // ECF_RetornoAliquotas, so the call receives that text as its input content.
            StringBuilder texto = new StringBuilder("COMPLETO");

            texto.Capacity = 300;

            int funcao = SwedaDeclaracoes.ECF_RetornoAliquotas(texto);

            // The status code of the printer call is handed to TratarRetornoDoComandoEx
            // before the buffer is parsed.
            TratarRetornoDoComandoEx(funcao);

            // The first 150 characters of the reply are the comma-separated rates. Character 150
            // is skipped, and the rest holds one entry per rate whose first character tells the
            // tax type.
            string[] retorno = texto.ToString().Substring(0, 150).Split(FieldsSeparator().ToString()[0]).ToArray<string>();

            string[] retorno2 = texto.ToString().Substring(151, (texto.Length - 151)).Split(FieldsSeparator().ToString()[0]).ToArray<string>();

            for (int i = 0; i < retorno.Count(); i++)
            {
                // A leading "0" in the matching entry marks the rate as ICMS and gets prefix "T".
                // Anything else gets "S". retorno2 must therefore have at least as many entries as
                // retorno.
                retorno[i] = (retorno2[i].Substring(0, 1) == "0" ? "T" : "S") + retorno[i];
            }

            return retorno;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private char FieldsSeparator()
        {
            // The separator is kept in one place so that every split of a printer reply uses the
            // same character.
            return ',';
        }

        /// <summary>
        /// Recupera o sintegra conforme o Emulador
        /// </summary>
        /// <returns>Sintegra</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string[] RecuperarBaseCalculo()
        {

            StringBuilder bufferRetorno = new StringBuilder();

            // The partial-totalizer reply is split on commas. Field 0 holds the rate bases and the
            // following fields hold the fixed totalizers used by CarregarAliquotas.
            bufferRetorno.Capacity = 889; // Tamanho do buffer conforme esta no manual.

            int funcao = SwedaDeclaracoes.ECF_VerificaTotalizadoresParciaisMFD(bufferRetorno);

            TratarRetornoDoComandoEx(funcao);

            string[] retornoSintegra = bufferRetorno.ToString().Split(FieldsSeparator().ToString()[0]).ToArray<string>();

            return retornoSintegra;
        }

        /// <summary>
        /// Recupera as bases de calculos de ICMS conforme a linha da Impressora
        /// </summary>
        /// <returns>Array de Aliaquotas</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private decimal[] RecuperarBaseCalculoISSQN(string aliquota)
        {
            int z;
            int ultimaposicao;
            decimal[] baseCalculos;
            string aliquotaTemp;

            baseCalculos = new decimal[16];

            z = 0;
            ultimaposicao = 0;
            aliquotaTemp = string.Empty;

            int i;

            // The first 224 characters are read as 16 fixed fields of 14 digits, each with two
            // implied decimals. For example "00000000012345" becomes 123.45. A shorter string
            // throws when indexing aliquota[i].
            for (i = 0; i < 224; i++)
            {
                aliquotaTemp += Convert.ToString(aliquota[i]);
                z++;

                // Once 14 characters are collected, the field is converted and the accumulator is
                // reset for the next field.
                if (z == 14)
                {
                    baseCalculos[ultimaposicao] = Convert.ToDecimal(aliquotaTemp.Insert(aliquotaTemp.Length - 2, ","));

                    ultimaposicao++;
                    aliquotaTemp = string.Empty;
                    z = 0;
                }
            }

            return baseCalculos;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Classes.EcfAliquota getAliquota(int codigo, string aliquota, decimal valorBaseCalculo)
        {
            Classes.EcfAliquota resultado = new Classes.EcfAliquota();
            resultado.Id = codigo;
            resultado.Indice = AliquotaCodigo(aliquota);
            resultado.Tipo = AliquotasClasse(aliquota);
            resultado.Percentual = ConvertValorMonetario(aliquota);
            resultado.Valor = valorBaseCalculo;
            return resultado;
        }

        /// <summary>
        /// The taxation of a rate as CarregarAliquotas names it: a programmed rate, "T" or "S" and
        /// its four digits, is ICMS or ISSQN; a fixed totalizer such as "TI1" or "SFS1" is the kind
        /// its code after the first letter names.
        /// </summary>
        private Tributacao AliquotasClasse(string aliquota)
        {
            if (aliquota.Length == 5 && aliquota.Substring(1).All(char.IsDigit))
                return aliquota[0] == 'S' ? Tributacao.ISSQN : Tributacao.ICMS;

            return ConvertTributacao(aliquota.Substring(1));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string AliquotaCodigo(string indiceAliquota)
        {
            // The code is taken from the five characters starting at position 3, so the input must
            // be at least 8 characters long. If the first of them is neither blank nor "0", only
            // that single character is the code. Otherwise all five characters are returned.
            if (Convert.ToString(indiceAliquota.Substring(3, 5)[0]).Trim() != "" && Convert.ToString(indiceAliquota.Substring(3, 5)[0]) != "0")
            {
                return Convert.ToString(indiceAliquota.Substring(3, 5)[0]);
            }
            else
            {
                return Convert.ToString(indiceAliquota.Substring(3, 5));
            }
        }
        #endregion Métodos
    }
}
