/*
 * Declares the NF-e service-status query. It is offered both as a plain string and as a typed
 * RetConsStatServ result, each for a given user.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Status;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces
{
    public interface IStatusServicoNfeService
    {
        string ConsultarSituacaoServico(IUsuarioIdentity usuarioIdentity);
        RetConsStatServ ConsultarStatusServico(IUsuarioIdentity usuarioIdentity);
    }
}
