/*
 * Lists the open tables and tabs fetched from the restaurant service. On selection, it positions
 * the left-side open-tables panel on the chosen number. Load fetches the summary through IWService
 * into Itens. Selecionar passes the selected number to the left selector, and both Selecionar and
 * FecharCommand step back in this panel's own selector.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelPesquisarMesasContas : UpdateViewBindableBase, IPainelDireito
    {
        private readonly Seletor<IPainel> _seletorEsquerdo;
        private readonly Seletor<IPainel> _seletor;
        private readonly IWService _service;

        /// <summary>
        /// seletorEsquerdo reaches the panel that gets repositioned. seletor is the one this panel
        /// lives in and closes through.
        /// </summary>
        public PainelPesquisarMesasContas(Seletor<IPainel> seletorEsquerdo, Seletor<IPainel> seletor,
            IWService service)
        {
            _seletorEsquerdo = seletorEsquerdo;
            _seletor = seletor;
            _service = service;

            SelecionarCommand = new DelegateCommand(Selecionar);
            FecharCommand = new DelegateCommand(_seletor.Voltar);

            // Itens is created here so Load can clear and refill the same list instance.
            Itens = new Lista<ItemMesaContaRelatorioResumoDto>();
        }

        public void Selecionar()
        {
            // A selected item whose number is 0 or less is ignored, but the panel still closes
            // below.
            if (Itens.PossuiItemSelecionado && Itens.ItemSelecionado.NumeroMesaConta > 0)
                _seletorEsquerdo.Get<PainelMesasContasAbertasPontoDeVenda>()
                    .Posicionar(Itens.ItemSelecionado.NumeroMesaConta);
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

                Itens.Limpar();
                // .Result blocks until the service task completes. A fault surfaces as an
                // exception that the catch writes to the console and then rethrows to the caller.
                Itens.Adicionar(
                    _service.Canal<IRestauranteModuleService, Task<IEnumerable<ItemMesaContaRelatorioResumoDto>>>(
                        service => { return service.ObterResumoMesasContasAbertas(); }).Result);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        public void UnLoad()
        {
        }

        public bool PodeVoltar()
        {
            return true;
        }

        public Lista<ItemMesaContaRelatorioResumoDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public ICommand SelecionarCommand { get; set; }
        public ICommand FecharCommand { get; set; }
    }
}
