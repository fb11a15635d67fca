/*
 * TM-T900F variant that inherits everything from EpsonTmt800F and overrides only the payment on a
 * non-fiscal receipt, formatting the value and description before the Epson payment call.
 */
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Runtime.CompilerServices;
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Epson
{
    public class EpsonTmt900F
        : EpsonTmt800F
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EfetuarPagamentoComprovanteNaoFiscal(IEcfEspeciePagamento especiePagamento)
        {
            // The value is formatted with 2 decimals in a 13-character field, and any commas are
            // stripped from the result.
            var valorTexto = (HelperDecimal.FormatarCampoValor(especiePagamento.Valor, 2, 13, false).Replace(",",""));
            // The description has its spaces cleaned and is then cut to at most 20 characters.
            var descricaoTexto = (HelperString.CopiarTexto(HelperString.LimparEspacos(especiePagamento.Descricao), 20));
            ExecutarComando(() => EpsonDeclaracoes.EPSON_NaoFiscal_Pagamento(descricaoTexto, valorTexto, 2, "", ""));
        }
    }
}
