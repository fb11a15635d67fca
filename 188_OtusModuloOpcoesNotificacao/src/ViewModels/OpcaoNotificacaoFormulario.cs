/*
 * Form object for the notification-option collection. It builds one list view model over the DTO
 * collection and adds it as the main tab, labelled with a fixed tab name and group.
 */
using MelriRa.Application.Main.Dto.Auxiliares.OpcoesNotificacao;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;

namespace Otus.Modulo.OpcoesNotificacao.ViewModels
{
    public class OpcaoNotificacaoFormulario : FormularioEntity<IEnumerable<OpcaoNotificacaoDto>>
    {     
        #region Construtor

        public OpcaoNotificacaoFormulario(IEnumerable<OpcaoNotificacaoDto> dto) 
            : base(dto)
        {
            // Dto is read after base(dto) has run.
            AdicionarProjetarAbas(new OpcaoNotificacaoAbaViewModel(new OpcaoNotificacaoViewModel(Dto)));
        }

        #endregion
    }

    public class OpcaoNotificacaoAbaViewModel : AbaPrincipalViewModelBase
    {
        public OpcaoNotificacaoAbaViewModel(IViewModelPrincipal viewModel) : base("Opções de notificação", "Autoatendimento", viewModel)
        {
        }
    }
}
