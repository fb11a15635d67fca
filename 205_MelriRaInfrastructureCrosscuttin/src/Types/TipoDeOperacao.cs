/*
 * Names the operation types; Outras is 0 and so is the default.
 */
namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Types
{
    public enum TipoDeOperacao
    {
        Outras = 0,
        VendaParaConcessionaria = 1,
        FaturamentoDiretoConvenioIcms5100 = 2,
        VendaDireta = 3
    }
}
