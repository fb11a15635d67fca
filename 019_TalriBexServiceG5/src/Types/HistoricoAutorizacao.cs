/*
 * Names the actions recorded in authorization history: cancelling, discount or surcharge, and the
 * drawer.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum HistoricoAutorizacao
    {
        Cancelar,
        DescontoAcrescimo,
        Gaveta
    }
}
