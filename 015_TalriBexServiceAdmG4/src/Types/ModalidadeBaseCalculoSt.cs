/*
 * Two modes; MargemValorAgregado at zero matches ModalidadeBaseCalculo's only value.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public enum ModalidadeBaseCalculoSt
    {
        MargemValorAgregado = 0,
        ValorTabelado = 1
    }
}
