/*
 * EpsonDefault variant for the TM-T81 FBIII. It overrides how an item discount or surcharge is
 * sent to the printer, and it sends a management report to the non-fiscal print call in blocks of
 * lines rather than all at once.
 */
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Epson
{
    public class EpsonTmt81Fbiii
        : EpsonDefault
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void LancarDescontoAcrescimoItemCupomFiscal(IEcfDescontoAcrescimoItem descontoAcrescimoItem)
        {
            // The item number is formatted with invariant culture so that the text does not depend
            // on the machine's regional settings.
            var numeroItemTexto = descontoAcrescimoItem.NumeroItem.ToString(CultureInfo.InvariantCulture);
            bool ehDesconto;
            bool ehPercentual;
            string valorTexto;
            // The shared helper turns Tipo and Valor into the two flags and the value text that
            // the Epson call expects.
            TratarTipoEValorDescontoAcrescimo(descontoAcrescimoItem.Tipo, descontoAcrescimoItem.Valor, out ehDesconto, out ehPercentual, out valorTexto);
            // The driver call is wrapped in a lambda and passed to ExecutarComando, unlike the
            // report method below, which hands each return code to TratarRetornoDoComando itself.
            ExecutarComando(() => EpsonDeclaracoes.EPSON_Fiscal_Desconto_Acrescimo_ItemEX(numeroItemTexto, valorTexto, 2, ehDesconto, ehPercentual));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ImprimirRelatorioGerencial(IList<string> linhas)
        {
            // cont counts lines in the current block, and a block is sent when it reaches 4.
            // Because cont is reset to 0 and then incremented to 1, the first block holds 5 lines
            // and later blocks hold 4. With 12 lines, that gives sends of 5, 4 and 3 lines.
            var cont = 0;
            var textoImprimir = string.Empty;

            foreach (var linha in linhas)
            {
                if (cont <= 4)
                {
                    textoImprimir += linha + Environment.NewLine;
                }

                if (cont == 4)
                {
                    var retorno = EpsonDeclaracoes.EPSON_NaoFiscal_Imprimir_LinhaEX(textoImprimir);
                    TratarRetornoDoComando(retorno);

                    cont = 0;
                    textoImprimir = string.Empty;
                }

                cont++;
            }

            // An empty list, or one that ends exactly on a block boundary, leaves nothing pending
            // and skips the final send.
            if (string.IsNullOrEmpty(textoImprimir))
            {
                return;
            }

            var retornoRelatorioGerencial = EpsonDeclaracoes.EPSON_NaoFiscal_Imprimir_LinhaEX(textoImprimir);
            TratarRetornoDoComando(retornoRelatorioGerencial);
        }
    }
}
