/*
 * Which product or service field changed: Descricao (0) or CodigoInterno (1).
 */
namespace TalriBex.ServiceG5.Types
{
    public enum CampoAlteradoProdutoEServico
    {
        Descricao = 0,

        CodigoInterno = 1
    }
}
