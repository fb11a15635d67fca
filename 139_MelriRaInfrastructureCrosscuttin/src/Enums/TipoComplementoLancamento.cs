/*
 * Entry-complement type: 0 means none, and 1 identifies the entry's origin.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Enums
{
    public enum TipoComplementoLancamento
    {
        SemInformacaoComplementoLancamento = 0,
        IdentificacaoOrigemLancamento = 1,
    }
}
