/*
 * Specialises the default Epson fiscal printer driver for a model that can print cheques. It
 * formats the cheque fields and passes them to the vendor library, reads printer status to flag
 * paper waiting to be removed, and applies discounts or surcharges to single items. Every vendor
 * return code is handled through the base class's TratarRetornoDoComando or ExecutarComando.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Ecf.Types;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Epson
{
    public class EpsonTmh6000Fbiii : EpsonDefault
    {
        public override bool SuportaCheque
        {
            get { return true; }
        }

        public override void ImprimirCheque(IEcfCheque cheque)
        {
            // Fields are fitted to fixed widths first: bank code to 3 zero-filled characters, and
            // payee and city cut to 40 and 30 characters after space cleanup.
            var codigoBanco = cheque.CodigoBanco.ToStringLeftZero(3);
            var valorCheque = cheque.Valor.FormatarCampoValor(2, 13, true);
            var nomeFavorecido = cheque.Favorecido.LimparEspacos().CopiarTexto(40);
            var cidade = cheque.Cidade.LimparEspacos().CopiarTexto(30);
            var data = cheque.Data.FormatarData(FormatoData.Padrao);

            // The currency's singular and plural names are set again on every call, just before
            // the cheque is printed.
            EpsonDeclaracoes.EPSON_Cheque_Configurar_Moeda("REAL", "REAIS");
            var retorno = EpsonDeclaracoes.EPSON_Cheque_ImprimirEX(codigoBanco, valorCheque, 2, nomeFavorecido, cidade, data, string.Empty);

            TratarRetornoDoComando(retorno);
        }

        public override void VerificarRetiradaDoPapel()
        {
            var sessaoImpressora = new StringBuilder(17);
            var leituraX = new StringBuilder(17);
            var totDiario = new StringBuilder(5);
            var resposta = new StringBuilder(101);

            var retorno = EpsonDeclaracoes.EPSON_Obter_Estado_ImpressoraEX(sessaoImpressora, leituraX, totDiario, resposta);

            // The flag is taken from character 7 of the session status before the return code is
            // checked.
            AguardandoRetiradaDoPapel = (sessaoImpressora.ToString()[7] == '1');

            TratarRetornoDoComando(retorno);
        }

        public override void LancarDescontoAcrescimoItemCupomFiscal(IEcfDescontoAcrescimoItem descontoAcrescimoItem)
        {
            string numeroItemTexto;
            string valorTexto;
            bool ehDesconto, ehPercentual;

            numeroItemTexto = descontoAcrescimoItem.NumeroItem.ToString(System.Globalization.CultureInfo.InvariantCulture);
            // Converts the item's type into discount and percentage flags and its value into text,
            // which the call below needs.
            TratarTipoEValorDescontoAcrescimo(descontoAcrescimoItem.Tipo, descontoAcrescimoItem.Valor, out ehDesconto, out ehPercentual, out valorTexto);

            ExecutarComando(() => EpsonDeclaracoes.EPSON_Fiscal_Desconto_Acrescimo_ItemEX(
                                    numeroItemTexto,
                                    valorTexto,
                                    2,
                                    ehDesconto,
                                    ehPercentual));
        }
    }
}
