/*
 * Read-only contract giving, for each of Ibs, Ibs municipio and Cbs, a rate-reduction percentage
 * alongside an effective percentage; the contract does not state how the two relate.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public interface IImpostoReducaoBaseCalculoIbsCbs
    {

        decimal PercentualReducaoAliquotaIbs { get; }
        decimal PercentualReducaoAliquotaIbsMunicipio { get; }
        decimal PercentualReducaoAliquotaCbs { get; }
        decimal PercentualEfetivoIbs { get; }
        decimal PercentualEfetivoIbsMunicipio { get; }
        decimal PercentualEfetivoCbs { get; }
    }
}
