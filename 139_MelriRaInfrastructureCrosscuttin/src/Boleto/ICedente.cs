/*
 * Contract exposing a settable Nome plus read-only CpfCnpjFormatado and EnderecoToText strings.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Boleto;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto
{
    public interface ICedente
    {
        string CpfCnpjFormatado { get; }

        string Nome { get; set; }

        string EnderecoToText { get; }
    }
}
