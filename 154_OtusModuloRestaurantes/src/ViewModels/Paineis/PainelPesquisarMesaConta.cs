/*
 * Panel view model that lists summaries of open table/account entries and passes the chosen
 * entry's number to the PainelInformarMesaConta panel. Both panels are reached through the shared
 * Seletor. Load sets the title through the IPainelTitulo panel, then fills Itens from the
 * restaurant module service. Selecionar copies the selected number into the target panel and then
 * switches to it.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.Restaurantes.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Otus.Modulo.Restaurantes.ViewModels.Paineis
{
    public class PainelPesquisarMesaConta : UpdateViewBindableBase, IPainel
    {
        private readonly Seletor<IPainel> _seletor;
        private readonly IWService _service;

        public PainelPesquisarMesaConta(Seletor<IPainel> seletor, IWService service)
        {
            _seletor = seletor;
            _service = service;

            SelecionarCommand = new DelegateCommand(Selecionar);

            // Starts as an empty list so bindings and callers see an empty sequence rather than
            // null before Load runs.
            Itens = new List<ItemMesaContaRelatorioResumoDto>();
        }

        public void Selecionar()
        {
            if (HelperObject.IsNotNull(ItemSelecionado))
            {
                // The number is written before the switch so that PainelInformarMesaConta already
                // holds it when it is shown.
                _seletor.Get<PainelInformarMesaConta>().Numero = ItemSelecionado.NumeroMesaConta;
            }
            // Runs even with nothing selected, so the target panel opens keeping whatever Numero
            // it had before.
            _seletor.Selecionar<PainelInformarMesaConta>();
        }

        public void FecharMethod()
        {
        }

        public void Load()
        {
            try {
                _seletor.Get<IPainelTitulo>().AlterarTitulo("Utilize a listagem para pesquisar");
                // Task.Result blocks the calling thread until the service call finishes, and a
                // failed task surfaces here as an AggregateException.
                Itens = _service.Canal<IRestauranteModuleService, Task<IEnumerable<ItemMesaContaRelatorioResumoDto>>>(service => service.ObterResumoMesasContasAbertas()).Result;
            }
            catch (Exception e)
            {
                // On failure Itens keeps its previous value, which is the empty list from the
                // constructor on the first load.
                e.ShowLastException();
            }
        }

   
        public IEnumerable<ItemMesaContaRelatorioResumoDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public ItemMesaContaRelatorioResumoDto ItemSelecionado
        {
            get { return GetProperty(() => ItemSelecionado); }
            set { SetProperty(() => ItemSelecionado, value); }
        }

        public ICommand SelecionarCommand { get; set; }

        public void UnLoad()
        {
        }

        public bool PodeVoltar()
        {
            return true;
        }
    }
}
