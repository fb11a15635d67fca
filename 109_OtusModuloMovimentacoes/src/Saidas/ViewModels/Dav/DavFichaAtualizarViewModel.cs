/*
 * Binds the generic update form FichaAtualizarMovimentacao to DavViewModel and
 * IDocumentoAuxiliarVendaModuleService. All behaviour comes from that base, and the constructor
 * only passes its three dependencies on to it.
 */
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.Dav
{
    public class DavFichaAtualizarViewModel : FichaAtualizarMovimentacao<DavViewModel, IDocumentoAuxiliarVendaModuleService>
    {
        public DavFichaAtualizarViewModel(IWService service, IAutenticacaoService autenticacaoService, INotificacao notificacao) : base(service, autenticacaoService, notificacao)
        {
        }
    }
}
