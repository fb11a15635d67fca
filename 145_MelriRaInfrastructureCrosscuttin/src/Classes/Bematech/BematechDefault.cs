/*
 * Reads the fiscal printer's counters, dates and money totals through the native calls declared in
 * BematechDeclaracoes, and turns their fixed-width text replies into numbers and dates. Each
 * property makes its own library call every time it is read, so two reads of related values can
 * come from different moments. Amounts arrive as digit strings with two implied decimals: a comma
 * is put in before the last two digits, and the result goes through ConverterValorImpressora.
 * CarregarAliquotas rebuilds the shared Aliquotas list from the programmed rates and the partial
 * totalizers, using TratarAliquota and TratarPercentualAliquota for each entry.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Bematech
{
    public partial class BematechDefault : EcfDefault
    {
        /// <summary>
        /// Maps the library's return codes (zero and negative values) to Portuguese messages that
        /// can be shown to the operator.
        /// </summary>
        readonly Dictionary<int, string> _recuperadorErrorMessage = new Dictionary<int, string>
        {
            {-1, "É retornado -1 para todas as funções de dados quando encontrado um erro no momento da execução da mesma. Utilize a função Bematech_FI_RetornoImpressora() para determinar qual o tipo de erro ocorreu."},
            {0, "Verifique se existem problemas com as cabeceiras de impressão ou emissão de cupom a menos de 128 bytes. Verifique se existem problemas com o cabeçalho da porta de comunicação - IP no caso de interface Ethernet ou a Porta TCP no caso da interface Ethernet."},
            {-2, "Parâmetro Inválido. Ocorre normalmente quando se faz referência a função de um parâmetro inválido. "},
            {-3, "Alíquota Não Programada. Ocorre normalmente quando se faz referência a uma alíquota não programada na Impressora. Passe para a função uma alíquota programada."},
            {-4, "O arquivo BEMAFI32.INI não foi encontrado no caminho especificado."},
            {-5, "Erro ao criar ou gravar no arquivo STATUS.TXT no caminho especificado."},
            {-6, "Erro ao abrir ou ler do arquivo RETORNO.TXT no caminho especificado."},
            {-7, "Codigo de Moeda invalido Codigo invalido"},
            {-20, "Função não executada. Não foi possível conectar a impressora. Verifique se esta está ligada e conectada ao computador (verificar cabo serial, paralelo ou USB). Verificar se o drive da Impressora Fiscal (porta USB) está corretamente instalado."},
            {-21, "Sem resposta da impressora. Você ativou e ela é requerida pela função em execução."},
            {-22, "Impressora fora de linha. Ative a chave para ON-LINE."},
            {-23, "Tipo de exceção da impressora: A impressora está indicando pouco papel."},
            {-24, "Erro mecânico na impressora"},
            {-25, "Cupom Fiscal Aberto: A função em execução não pode ser completada porque a impressora possui um Cupom Fiscal ou Não Fiscal Gerencial aberto."},
            {-26, "Cupom Fiscal Fechado: A função em execução não pode ser completada porque a impressora não possui um Cupom Fiscal ou Não Fiscal Gerencial aberto."},
            {-27, "Erro na gravação na memória fiscal."},
            {-28, "Erro na leitura da memória fiscal."},
            {-29, "Erro na comunicação com a impressora. Esta mensagem esta relacionada a função EnviaComando. Repita o comando enviado."},
            {-30, "Parâmetro menor do que permitido pela função ou pela impressora. "},
            {-31, "Parâmetro maior do que permitido pela função ou pela impressora. "},
            {-32, "Modelo de impressora incorreto ou não compatível com a função em execução ( por exemplo: executar uma função do MFD em uma Impressora que não possui este recurso)."},
            {-33, "Impressora em modo Vinculado e a função exige modelo Não Vinculado."},
            {-34, "Memória fiscal cheia: A Impressora não pode armazenar mais Reduções Z, ou seja, a MFD esta cheia. Somente via Assistência Técnica."},
            {-35, "Cmos Violada. Somente via Assistência Técnica."},
            {-36, "Intervenção técnica feita anteriormente. Somente via Assistência Técnica."},
            {-60, "Erro na execução da função. Verificar se existe algum aplicativo Windows rodando em primeiro plano (por exemplo, uma tela de proteção) que faz com que o aplicativo BEMAFI32.EXE seja tirado do primeiro plano. Se isto acontecer, feche o aplicativo Windows."},
            {-61, "Dll da Bematech não esta instalada ou não pode ser carregada."},
            {-62, "O aplicativo do usuário não faz parte da lista dos aplicativos autorizados a utilizar a DLL da Bematech. Desta forma apenas aplicativos que fazem parte da lista estão autorizados a utilizar esta DLL."}
        };

        /// <summary>
        /// Backs ValorLiquidoItem, which returns this field without calling the printer.
        /// </summary>
        private decimal _valorLiquidoItem;

        /// <summary>
        /// The consumer lines IdentificarConsumidor gathers, printed with the next coupon's footer.
        /// </summary>
        private string _dadosConsumidor;

        /// <summary>
        /// The library's messages for its negative return codes and the printer's extended error
        /// codes, filled by TabelaErrorCode when communication starts.
        /// </summary>
        private Dictionary<int, string> _tabelaErros;

        private string _retornoImpressora;

        /// <summary>
        /// Coupon counter: the library writes up to six digits into the builder. If the text does
        /// not parse, TryParse leaves the result at 0.
        /// </summary>
        public override int Ccf
        {
            get
            {
                var retorno = new StringBuilder();
                retorno.Capacity = 6;
                BematechDeclaracoes.Bematech_FI_ContadorCupomFiscalMFD(retorno);
                Int32.TryParse(retorno.ToString(), out var ccf);
                return ccf;
            }
        }

        public override int Ccd
        {
            get
            {
                // Passed in as four spaces. Text that does not parse as an integer, such as the
                // untouched spaces, gives 0.
                var retorno = new String(' ', 4);
                BematechDeclaracoes.Bematech_FI_ContadorComprovantesCreditoMFD(retorno);
                Int32.TryParse(retorno, out var ccd);
                return ccd;
            }
        }
        public override int Coo
        {
            get
            {
                string retorno = new String(' ', 6);
                int coo;

                // The library may replace the six-space string through the ref parameter.
                // TryParse's default integer style accepts leading and trailing blanks, so "
                // 123" still reads as 123.
                BematechDeclaracoes.Bematech_FI_NumeroCupom(ref retorno);

                Int32.TryParse(retorno, out coo);

                return coo;
            }
        }

        /// <summary>
        /// Intervention counter, read into a four-space string. A reply that does not parse gives
        /// 0.
        /// </summary>
        public override int Cro
        {
            get
            {
                string retorno = new String(' ', 4);
                int cro;

                BematechDeclaracoes.Bematech_FI_NumeroIntervencoes(ref retorno);

                Int32.TryParse(retorno, out cro);

                return cro;
            }
        }

        /// <summary>
        /// Reduction counter, read the same way as Cro. A reply that does not parse gives 0.
        /// </summary>
        public override int Crz
        {
            get
            {
                string retorno = new String(' ', 4);
                int crz;

                BematechDeclaracoes.Bematech_FI_NumeroReducoes(ref retorno);

                Int32.TryParse(retorno, out crz);

                return crz;
            }
        }
        public override DateTime DataMovimento
        {
            get
            {
                var retorno = new StringBuilder();
                retorno.Capacity = 6;
                BematechDeclaracoes.Bematech_FI_DataMovimento(retorno);
                // The reply is day, month and two-digit year with no separators. If it does not
                // match "ddMMyy", the out value stays at default(DateTime).
                DateTime.TryParseExact(retorno.ToString(), "ddMMyy", null, DateTimeStyles.AllowWhiteSpaces, out var date);
                return date;
            }
        }
        public override decimal GrandeTotal
        {
            get
            {
                var retorno = new String(' ', 18);
                BematechDeclaracoes.Bematech_FI_GrandeTotal(ref retorno);
                // Eighteen digits with two implied decimals. For example, "000000000000012345"
                // becomes "0000000000000123,45" before conversion.
                return ConverterValorImpressora(retorno.Insert(retorno.Length - 2, ","), 2, 18);
            }
        }
        /// <summary>
        /// Non-fiscal operations counter, read into a six-space string. A reply that does not parse
        /// gives 0.
        /// </summary>
        public override int Gnf
        {
            get
            {
                string retorno = new String(' ', 6);
                int gnf;

                BematechDeclaracoes.Bematech_FI_NumeroOperacoesNaoFiscais(ref retorno);

                Int32.TryParse(retorno, out gnf);

                return gnf;
            }
        }
        /// <summary>
        /// Managerial report counter, read into a builder with room for six characters. A reply
        /// that does not parse gives 0.
        /// </summary>
        public override int Grg
        {
            get
            {
                var retorno = new StringBuilder();
                retorno.Capacity = 6;
                BematechDeclaracoes.Bematech_FI_ContadorRelatoriosGerenciaisMFD(retorno);
                Int32.TryParse(retorno.ToString(), out var grg);
                return grg;
            }
        }

        /// <summary>
        /// Number of the last item sold. A reply that does not parse gives 0.
        /// </summary>
        public override int NumeroUltimoItem
        {
            get
            {
                string retorno = new String(' ', 4);
                int numUltimoItem;

                BematechDeclaracoes.Bematech_FI_UltimoItemVendido(ref retorno);

                Int32.TryParse(retorno, out numUltimoItem);

                return numUltimoItem;
            }
        }
        /// <summary>
        /// Returns a fixed zero and makes no call to the printer.
        /// </summary>
        public override decimal Saldo
        {
            get { return 0.00m; }
        }
        public override decimal Subtotal
        {
            get
            {
                var retorno = new String(' ', 14);
                BematechDeclaracoes.Bematech_FI_SubTotal(ref retorno);
                // Fourteen-character reply; the comma goes in before the last two digits, the same
                // way as for GrandeTotal.
                return ConverterValorImpressora(retorno.Insert(retorno.Length - 2, ","), 2, 0);
            }
        }
        public override decimal TrocoDocumentoAtual
        {
            get { return 0.00m; }
        }
        /// <summary>
        /// Each of the nine totalizer properties below fills an 889-character buffer and splits it
        /// on RetornarCaractereSeparador(). Only the field index changes: 7 to 9 for ICMS
        /// discounts, surcharges and cancellations, 10 to 12 for ISS, and 14 to 16 for non-fiscal.
        /// </summary>
        public override decimal ValorAcrescimosIcms
        {
            get
            {
                var retorno = new StringBuilder();
                retorno.Capacity = 889;
                BematechDeclaracoes.Bematech_FI_VerificaTotalizadoresParciaisMFD(retorno);
                var valores = retorno.ToString().Split(RetornarCaractereSeparador());
                // Field 8 is the ICMS surcharge total. If the reply has fewer than nine fields,
                // indexing throws IndexOutOfRangeException.
                return ConverterValorImpressora(valores[8].Insert(valores[8].Length - 2, ","), 2, 14);
            }
        }
        /// <summary>
        /// ISS surcharges come from field 11 of the same reply.
        /// </summary>
        public override decimal ValorAcrescimosIss
        {
            get
            {
                var retorno = new StringBuilder();
                retorno.Capacity = 889;
                BematechDeclaracoes.Bematech_FI_VerificaTotalizadoresParciaisMFD(retorno);
                var valores = retorno.ToString().Split(RetornarCaractereSeparador());
                return ConverterValorImpressora(valores[11].Insert(valores[11].Length - 2, ","), 2, 14);
            }
        }
        /// <summary>
        /// Non-fiscal surcharges come from field 15.
        /// </summary>
        public override decimal ValorAcrescimosNf
        {
            get
            {
                var retorno = new StringBuilder();
                retorno.Capacity = 889;
                BematechDeclaracoes.Bematech_FI_VerificaTotalizadoresParciaisMFD(retorno);
                var valores = retorno.ToString().Split(RetornarCaractereSeparador());
                return ConverterValorImpressora(valores[15].Insert(valores[15].Length - 2, ","), 2, 14);
            }
        }
        /// <summary>
        /// ICMS cancellations come from field 9.
        /// </summary>
        public override decimal ValorCancelamentosIcms
        {
            get
            {
                var retorno = new StringBuilder();
                retorno.Capacity = 889;
                BematechDeclaracoes.Bematech_FI_VerificaTotalizadoresParciaisMFD(retorno);
                var valores = retorno.ToString().Split(RetornarCaractereSeparador());
                return ConverterValorImpressora(valores[9].Insert(valores[9].Length - 2, ","), 2, 14);
            }
        }

        /// <summary>
        /// ISS cancellations come from field 12.
        /// </summary>
        public override decimal ValorCancelamentosIss
        {
            get
            {
                var retorno = new StringBuilder();
                retorno.Capacity = 889;
                BematechDeclaracoes.Bematech_FI_VerificaTotalizadoresParciaisMFD(retorno);
                var valores = retorno.ToString().Split(RetornarCaractereSeparador());
                return ConverterValorImpressora(valores[12].Insert(valores[12].Length - 2, ","), 2, 14);
            }
        }

        /// <summary>
        /// Non-fiscal cancellations come from field 16.
        /// </summary>
        public override decimal ValorCancelamentosNf
        {
            get
            {
                var retorno = new StringBuilder();
                retorno.Capacity = 889;
                BematechDeclaracoes.Bematech_FI_VerificaTotalizadoresParciaisMFD(retorno);
                var valores = retorno.ToString().Split(RetornarCaractereSeparador());
                return ConverterValorImpressora(valores[16].Insert(valores[16].Length - 2, ","), 2, 14);
            }
        }

        /// <summary>
        /// ICMS discounts come from field 7.
        /// </summary>
        public override decimal ValorDescontosIcms
        {
            get
            {
                var retorno = new StringBuilder();
                retorno.Capacity = 889;
                BematechDeclaracoes.Bematech_FI_VerificaTotalizadoresParciaisMFD(retorno);
                var valores = retorno.ToString().Split(RetornarCaractereSeparador());
                return ConverterValorImpressora(valores[7].Insert(valores[7].Length - 2, ","), 2, 14);
            }
        }

        /// <summary>
        /// ISS discounts come from field 10.
        /// </summary>
        public override decimal ValorDescontosIss
        {
            get
            {
                var retorno = new StringBuilder();
                retorno.Capacity = 889;
                BematechDeclaracoes.Bematech_FI_VerificaTotalizadoresParciaisMFD(retorno);
                var valores = retorno.ToString().Split(RetornarCaractereSeparador());
                return ConverterValorImpressora(valores[10].Insert(valores[10].Length - 2, ","), 2, 14);
            }
        }

        /// <summary>
        /// Non-fiscal discounts come from field 14.
        /// </summary>
        public override decimal ValorDescontosNf
        {
            get
            {
                var retorno = new StringBuilder();
                retorno.Capacity = 889;
                BematechDeclaracoes.Bematech_FI_VerificaTotalizadoresParciaisMFD(retorno);
                var valores = retorno.ToString().Split(RetornarCaractereSeparador());
                return ConverterValorImpressora(valores[14].Insert(valores[14].Length - 2, ","), 2, 14);
            }
        }
        public override decimal ValorLiquidoItem
        {
            get { return _valorLiquidoItem; }
        }
        public override decimal VendaBruta
        {
            get
            {
                var retorno = new StringBuilder();
                retorno.Capacity = 18;

                BematechDeclaracoes.Bematech_FI_VendaBruta(retorno);
                // retorno.Length is the length of the text the library wrote. An empty reply makes
                // Insert get a position of -2, which throws ArgumentOutOfRangeException.
                return ConverterValorImpressora(retorno.ToString().Insert(retorno.Length - 2, ","), 2, 18);
            }
        }
        /// <summary>
        /// True when VerificarDllInstalada finds the library that every BematechDeclaracoes call
        /// depends on.
        /// </summary>
        public override bool DllsInstaladas
        {
            get { return VerificarDllInstalada("BemaFI32.dll"); }
        }
        /// <summary>
        /// Entries from totalizadores[0] are matched to programmed rates by position, and
        /// totalizadores[1] to [6] hold the amounts for the six special totalizers in the order of
        /// especiais.
        /// </summary>
        public override void CarregarAliquotas()
        {
            var aliquotas = VerificarAliquotas();
            var iIss = RetornarIndiceAliquotasIss();
            var totalizadores = RetornarTotalizadoresParciais();
            var valores = TratarRetornoAliquotas(totalizadores[0]);
            var qtdAliquotas = aliquotas.Count();

            // The list is cleared first, so calling this again replaces the entries instead of
            // adding to them.
            Aliquotas.Clear();

            for (var i = 0; i < qtdAliquotas; i++)
            {
                // A rate whose 1-based position VerificarAliquotaDeIss accepts against the ISS
                // indices gets the "S" prefix; every other rate gets "T".
                var aliquota = VerificarAliquotaDeIss(i + 1, iIss) ? "S" + aliquotas[i] : "T" + aliquotas[i];
                Aliquotas.Add(TratarAliquota(i, aliquota, valores[i]));
            }

            // Exemption, non-incidence and tax substitution, first for ICMS ("T") and then for ISS
            // ("S").
            var especiais = new[] { "TII", "TNN", "TFF", "SISS", "SNSS", "SFSS" };

            for (var i = 0; i < especiais.Length; i++)
            {
                var totalizador = totalizadores[i + 1];
                // Same two-implied-decimal handling as the other totals; a totalizer shorter than
                // two characters makes Insert throw.
                var valor = ConverterValorImpressora(totalizador.Insert(totalizador.Length - 2, ","), 2, 0);
                // These Ids continue after the regular rates. For example, with three rates the
                // regular entries get Ids 0 to 2, and TII gets 4.
                Aliquotas.Add(TratarAliquota(qtdAliquotas + i + 1, especiais[i], valor));
            }
        }

        /// <summary>
        /// Builds one list entry: Id is the given sequence, and the type and percentage are derived
        /// from the prefixed rate code.
        /// </summary>
        protected virtual EcfAliquota TratarAliquota(int sequencia, string aliquota, decimal valor)
        {
            var result = new EcfAliquota
            {
                Id = sequencia,
                Tipo = TratarTipoAliquota(aliquota),
                Percentual = TratarPercentualAliquota(aliquota),
                Valor = valor
            };

            // Special totalizers take their code from their own name; regular rates are numbered
            // by position.
            if (aliquota.Contains("TII") || aliquota.Contains("TNN") || aliquota.Contains("TFF") ||
                aliquota.Contains("SISS") || aliquota.Contains("SNSS") || aliquota.Contains("SFSS"))
            {
                // The code is padded to five characters, then its first letter is dropped. "TII"
                // becomes "II" plus two spaces, and "SISS" becomes "ISS" plus one space.
                result.Indice = aliquota.PadRight(5).Remove(0, 1);
            }
            else
            {
                // The code is the 1-based position in two digits. For example, sequence 0 gives
                // "01".
                result.Indice = (sequencia + 1).ToStringLeftZero(2);
            }
            return result;
        }

        /// <summary>
        /// Only a five-character code, a type letter followed by four digits, has a percentage.
        /// "T1800" gives "18,00", while "TII" or "SISS" give "0,00".
        /// </summary>
        protected decimal TratarPercentualAliquota(string aliquota)
        {
            var item = aliquota.Trim();

            var s = item.Length == 5 ? item.Substring(1, 2) + "," + item.Substring(3, 2) : "0,00";

            // Parsed with the current culture, so the comma is read as the decimal separator only
            // where that culture uses one. A value that does not parse gives 0.
            decimal.TryParse(s, out var sRetorno);

            return sRetorno;
        }

        /// <summary>
        /// A printer amount whose comma is already in place, such as "0000000000000123,45", as a
        /// number with casasDecimais places; tamanho is the width of the printer's field.
        /// </summary>
        private static decimal ConverterValorImpressora(string valor, int casasDecimais, int tamanho)
        {
            return valor.ToDecimal(casasDecimais);
        }
    }
}
