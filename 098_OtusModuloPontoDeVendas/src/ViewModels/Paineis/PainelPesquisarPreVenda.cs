/*
 * Lists the pre-sales awaiting processing and passes the numbers of the rows the user selected to
 * PainelBuscaPreVenda. Load replaces Itens with the service result. Selecionar forwards
 * ItensSelecionados and closes the panel, while FecharCommand only steps back in the selector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelPesquisarPreVenda : UpdateViewBindableBase, IPainelDireito
    {
        private readonly Seletor<IPainel> _seletor;
        private readonly IWService _service;

        public PainelPesquisarPreVenda(Seletor<IPainel> seletor,IWService service)
        {
            _seletor = seletor;
            _service = service;

            SelecionarCommand = new DelegateCommand(Selecionar);
            FecharCommand = new DelegateCommand(_seletor.Voltar);

            // Both collections start as empty lists rather than null, so the view has something to
            // bind before Load runs.
            Itens = new List<ItemPreVendaDto>();
            ItensSelecionados = new List<ItemPreVendaDto>();
        }

        public void Selecionar()
        {
            // Nothing is forwarded when the selection is null or empty, and the panel closes
            // either way.
            if (ItensSelecionados.IsNotNull() && ItensSelecionados.Any())
            {
                // Only the Numero of each selected pre-sale is passed on, as a deferred LINQ
                // projection over ItensSelecionados.
                _seletor.Get<PainelBuscaPreVenda>().AdicionarNumeros(ItensSelecionados.Select(x=>x.Numero));
            }

            _seletor.Voltar();
        }

        public void FecharMethod()
        {
            _seletor.Voltar();
        }
        
        public void Load()
        {
            try
            {
                _seletor.Get<IPainelTitulo>().AlterarTitulo("Utilize a listagem para pesquisar");

                // The service call runs synchronously, and its result replaces the whole Itens
                // collection instead of being merged into it.
                Itens = _service
                    .Canal<IPreVendaModuleService, IEnumerable<ItemPreVendaDto>>(service => service.ObterPreVendasAguardando()).ToListEmptyWhenNull();
            }
            catch (Exception ex)
            {
                // A failure is shown in a dialog rather than rethrown. Since the assignment never
                // happened, Itens keeps whatever it held before the call.
                HelperException.ShowLastException(ex,"Erro ao recuperar pre vendas!", false);
            }
        }

        public void UnLoad()
        {
            
        }

        public bool PodeVoltar()
        {
            return true;
        }

        public IEnumerable<ItemPreVendaDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public IEnumerable<ItemPreVendaDto> ItensSelecionados
        {
            get { return GetProperty(() => ItensSelecionados); }
            set { SetProperty(() => ItensSelecionados, value); }
        }
        
        public ICommand SelecionarCommand { get; set; }
        public ICommand FecharCommand { get; set; }
    }
}
