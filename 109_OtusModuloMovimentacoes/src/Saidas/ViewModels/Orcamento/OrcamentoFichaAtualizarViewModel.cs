/*
 * Binds the generic update form FichaAtualizarMovimentacao to OrcamentoViewModel and
 * IOrcamentoModuleService. All behaviour comes from that base, and the constructor only forwards
 * the service, authentication and notification dependencies.
 */
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.Orcamento
{
    public class OrcamentoFichaAtualizarViewModel : FichaAtualizarMovimentacao<OrcamentoViewModel, IOrcamentoModuleService>
    {
        public OrcamentoFichaAtualizarViewModel(IWService service, IAutenticacaoService autenticacaoService, INotificacao notificacao)
            : base(service, autenticacaoService, notificacao)
        {
        }
    }
}
