/*
 * Fields shared by every SAT result; the session number is a string here but an int on the inputs.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatRetornoDefault
    {
        string NumeroSessao { get; }
        string CodigoEeeee { get; }
        string Mensagem { get; }
        string CodigoReferencia { get; }
        string MensagemSefaz { get; }
        string MensagemDeOperacaoConcluidaComSucesso { get; }
    }
}
