/*
 * Payment situations with 2 skipped; Pago aliases Quitados at 3 and Autorizado aliases Pendentes
 * at 1.
 */
namespace TalriBex.Framework.Models.Enums.PagamentosRecebimentos
{
    public enum TipoSituacao
    {
        Pendentes = 1,
        Quitados = 3,
        Estornados = 4,
        Renegociados = 5,
        Aguardando = 6,
        Todas = 7,
        Cancelados = 8,
        Pago = Quitados,
        Autorizado = Pendentes,
    }
}
