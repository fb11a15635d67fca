/*
 * Tells whether the establishment contracted (0) or provided (1) the service.
 */
namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types
{
    public enum IndicadorOperacaoDeServico
    {
        ServicoContratadoPeloEstabelecimento = 0,
        ServicoPrestadoPeloEstabelecimento = 1,
    }
}
