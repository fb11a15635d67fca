/*
 * Exposes a settable Nome plus a read-only formatted CPF/CNPJ and read-only address text.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Sacado
{
    public interface ISacado
    {
        string CpfCnpjFormatado { get; }

        string Nome { get; set; }

        string EnderecoToText { get; }
    }
}
