/*
 * States are numbered 1 to 6, then 9, 15 and 16, so zero names no state.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public enum SituacaoMovimentacao
    {
        Aguardando = 1,

        Concluido = 2,

        Atrasado = 3,

        Cancelado = 4,

        Entregue = 5,

        Rejeitado = 6,

        Recebido = 9,

        ImportadoDocumentoFiscal = 15,
        Desdobrada = 16
    }
}
