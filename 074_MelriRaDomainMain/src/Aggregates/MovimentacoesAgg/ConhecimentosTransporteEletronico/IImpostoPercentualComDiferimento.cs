/*
 * Contract carrying deferral percentages and deferral amounts for Ibs, Ibs municipio and Cbs;
 * unlike the other interfaces in this folder, every property here is settable as well as readable.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public interface IImpostoPercentualComDiferimento
    {

        decimal PercentualDiferimentoIbs { get; set; }
        decimal PercentualDiferimentoIbsMunicipio { get; set; }
        decimal PercentualDiferimentoCbs { get; set; }
        decimal ValorDiferimentoIbs { get; set; }
        decimal ValorDiferimentoIbsMunicipio { get; set; }
        decimal ValorDiferimentoCbs { get; set; }



    }
}
