/*
 * Sim is 1 and Nao is 0 here, so a default value means Nao.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum ImprimirDataValidadeOuDataEmbalagemNaEtiqueta
    {
        Sim = 1,
        Nao = 0
    }
}
