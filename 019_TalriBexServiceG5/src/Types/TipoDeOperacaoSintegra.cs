/*
 * Values run from 0 to 3; the explicit 3 on VendaDireta equals its implicit position.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoDeOperacaoSintegra
    {
        Outras,
        VendaParaConcessionaria,
        FaturamentoDiretoConvenioIcms5100,
        VendaDireta = 3
    }
}
