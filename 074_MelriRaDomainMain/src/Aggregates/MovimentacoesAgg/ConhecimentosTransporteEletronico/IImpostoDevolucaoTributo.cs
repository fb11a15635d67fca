/*
 * Read-only contract exposing three devolution amounts, one each for Ibs, Ibs municipio and Cbs,
 * with no setters.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public interface IImpostoDevolucaoTributo
    {
            decimal ValorDevolucaoTributoIbs { get; }
             decimal ValorDevolucaoTributoIbsMunicipio { get; }
            decimal ValorDevolucaoTributoCbs { get; }
    }
}
