/*
 * Drives the edit form for an existing inutilizacao record; loading and saving come from
 * FichaBaseAtualizar with the injected service, and Gravar adds nothing beyond awaiting the base
 * save.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.Inutilizacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.Inutilizacoes.ViewModels
{
    public class InutilizacaoFichaAtualizarViewModel : FichaBaseAtualizar<InutilizacaoDto, InutilizacaoViewModel, IInutilizacaoModuleService>
    {
        private readonly INotificacao _notificacao;
        private readonly IInutilizacaoClientService _inutilizacaoClientService;

        /// <summary>
        /// Only the service reaches the base class; the notification and client service are kept in
        /// this class's own fields.
        /// </summary>
        public InutilizacaoFichaAtualizarViewModel(IWService service, INotificacao notificacao, IInutilizacaoClientService inutilizacaoClientService) : base(service)
		{
            _notificacao = notificacao;
            _inutilizacaoClientService = inutilizacaoClientService;
        }

        protected override async Task Gravar()
        {
           await base.Gravar();
        }
    }
}
