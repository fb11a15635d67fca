/*
 * Declares three settable values, the RecebimentoParcelado flag, NumeroParcelas and
 * DiasRecebimento, and no rule that ties them together.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas
{
    public interface IRecebimentoParcelado
    {
        int NumeroParcelas { get; set; }
        bool RecebimentoParcelado { get; set; }
        int DiasRecebimento { get; set; }
    }
}
