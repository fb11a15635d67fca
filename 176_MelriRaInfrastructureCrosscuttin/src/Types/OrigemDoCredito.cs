/*
 * Credit origin: domestic market operation (0) or import operation (1).
 */
namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types
{
    public enum OrigemDoCredito
    {
        OperacaoNoMercadoInterno = 0,
        OperacaoDeImportacao = 1
    }
}
