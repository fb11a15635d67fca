/*
 * Extends the fiscal-document contract with a second ConsultarSituacao overload. It identifies the
 * note by access key, IBGE code and CNPJ rather than by an IDocumentoFiscalEletronico.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces
{
    public interface INotaFiscalEletronicaService : IDocumentoFiscalEletronicoService
    {
        IRetornoConsultaSituacaoFacade ConsultarSituacao(string chaveAcesso, int codigoIbge, string cnpj, IUsuarioIdentity usuarioIdentity);
    }
}
