/*
 * Builds a form with a single tab. The parcel, services and close delegate go into a new
 * ReplicarViewModel, which is wrapped in a ReplicarAbaViewModel and passed to
 * AdicionarProjetarAbas.
 */
using System;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels
{
    public class ReplicarFormulario : Formulario
    {
        public ReplicarFormulario(IWService service, INotificacao notificacao, IBoletoProxyService boletoProxyService, PagamentoRecebimentoDto parcela, Action fecharViewAction)
        {
            AdicionarProjetarAbas(
                new IAbaViewModelBase[] { new ReplicarAbaViewModel(new ReplicarViewModel(service, notificacao, boletoProxyService, parcela, fecharViewAction)) });
        }
    }
}
