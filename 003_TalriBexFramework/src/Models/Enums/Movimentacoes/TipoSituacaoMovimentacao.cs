/*
 * Movement states 1 to 16, with Todas at 99 outside that run; Ativo aliases Concluido at 2 and
 * Cancelada aliases Cancelado at 4.
 */
namespace TalriBex.Framework.Models.Enums.Movimentacoes
{
    public enum TipoSituacaoMovimentacao
    {
        Aguardando = 1,
        Concluido = 2,
        Atrasado = 3,
        Cancelado = 4,
        Entregue = 5,
        Rejeitado = 6,
        Denegado = 7,
        Aprovado = 8,
        Recebido = 9,
        Impresso = 10,
        Transmitido = 11,
        Inutilizado = 12,
        Autorizado = 13,
        Contingencia = 14,
        EmitidoCupomFiscal = 15,
        ImportadoDocumentoFiscal = 16,
        Todas = 99,
        Ativo = Concluido,
        Cancelada = Cancelado,
    }
}
