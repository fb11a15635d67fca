/*
 * Checks how the return code of an Elgin cheque printer command is handled: zero throws
 * ChequeErroImprimirException and one passes without error.
 */
using MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Classes;
using MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Classes.Elgin;
using MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Exceptions;
using Xunit;

namespace Suite.Tests.ImpressoraCheque
{
    public class ImpressoraChequeTests
    {
        [Fact]
        public void The_Elgin_cheque_printer_answer_zero_is_a_print_error_and_any_other_answer_passes()
        {
            var impressora = new ChequeFactory<Elgin>();

            Assert.Throws<ChequeErroImprimirException>(() => impressora.TratarRetornoDoComando(0));
            impressora.TratarRetornoDoComando(1);
        }
    }
}
