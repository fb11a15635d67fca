/*
 * Commission states 0 to 3; Aguardando, at 0, is the default.
 */
namespace TalriBex.Framework.Models.Enums.PagamentosRecebimentos
{
    public enum TipoSituacaoComissao
    {
        Aguardando = 0,
        Cancelado = 1,
        GeradorParcelaPagar = 2,
        Pendente = 3,
    }
}
