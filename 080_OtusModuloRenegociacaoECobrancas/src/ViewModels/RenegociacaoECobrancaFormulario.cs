/*
 * Form that assembles the ficha's tabs: first a collection tab, then a renegotiation tab, both
 * built with the same service and boleto proxy. When the renegotiation view model reports an
 * installment selection, the form swaps in a commission tab built from that selection's grouped
 * commissions. If the selection has no commissions, no commission tab is added.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Financeiros.Comissoes;
using MelriRa.Application.Main.ServiceModel;
using MelriRa.Distributed.Wcf.Main.Base;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;

namespace Otus.Modulo.RenegociacaoECobrancas.ViewModels
{
    public class RenegociacaoECobrancaFormulario : Formulario
    {
        private readonly IWService _service;

        public RenegociacaoECobrancaFormulario(IWService service, INotificacao notificacao, IBoletoProxyService boletoProxyService)
        {
            _service = service;

            AdicionarProjetarAbas(new CobrancaAbaViewModel(new CobrancaViewModel(service, boletoProxyService)));
            var renegociacaoViewModel = new RenegociacaoViewModel(service, notificacao, boletoProxyService);
            renegociacaoViewModel.SelecionouParcelas += ViewModelOnSelecionouParcelas;
            AdicionarProjetarAbas(new RenegociacaoAbaViewModel(renegociacaoViewModel));
        }

        private void ViewModelOnSelecionouParcelas(object sender, IEnumerable<ComissaoAgrupadaDto> comissoes)
        {
            // Removing the previous commission tab first means each new selection replaces it
            // instead of adding another one.
            RemoverAba(Abas.FirstOrDefault(aba => aba is ComissaoAbaViewModel));

            if (comissoes.Any())
                InserirProjetarAba(new ComissaoAbaViewModel(new ComissaoViewModel(_service, comissoes)), false);
        }
    }
}
