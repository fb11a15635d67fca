/*
 * Adding form for a DAV OS movement: it binds the generic movement-adding base to DavOsViewModel
 * and the DAV OS module service, and passes its services straight to the base.
 */
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Movimentacoes.Base.ViewModels;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.DavOs
{
    public class DavOsFichaAdicionarViewModel: FichaAdicionarMovimentacao<DavOsViewModel, IDocumentoAuxiliarOrdemServicoModuleService> {
        public DavOsFichaAdicionarViewModel(IWService service, IAutenticacaoService autenticacaoService, INotificacao notificacao) : base(service, autenticacaoService, notificacao) {
        }
    }
}
