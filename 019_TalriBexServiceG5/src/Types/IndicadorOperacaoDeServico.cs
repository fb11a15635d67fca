/*
 * The service is contracted by the establishment (0) or provided by it (1).
 */
namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorOperacaoDeServico
    {
        ServicoContratadoPeloEstabelecimento = 0,
        ServicoPrestadoPeloEstabelecimento = 1
    }
}
