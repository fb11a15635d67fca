/*
 * Panel view model that searches past table/account stays over a date range and person document,
 * then replicates a chosen past order into the PainelMesaConta panel. Load resets the results and
 * sets a default range from one month ago to the end of today. Pesquisar fills Itens from the
 * service. Preencher supplies the new comanda, table and waiter that Selecionar sends when it
 * fetches the chosen order's items. Selecionar hands those items, split by GeradoItemPedido, to
 * PainelMesaConta. FecharCommand clears the selection flags in that panel's list and goes back.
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
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Otus.Modulo.Restaurantes.ViewModels.Paineis
{
    public class PainelPesquisarUltimasMesaConta : UpdateViewBindableBase, IPainel
    {
        private readonly Seletor<IPainel> _seletor;
        private readonly IWService _service;

        public PainelPesquisarUltimasMesaConta(Seletor<IPainel> seletor, IWService service)
        {
            _seletor = seletor;
            _service = service;

            // PodeSelecionar gates the command, so it is enabled only while Itens holds at least
            // one element.
            SelecionarCommand = new AsyncCommand(Selecionar, PodeSelecionar);
            PesquisarCommand = new DelegateCommand(Pesquisar);
            Itens = new List<ItemMesaContaPermancenciaConsumoRelatorioDto>();
            // Every item in PainelMesaConta's list has Selecionado cleared before the selector
            // goes back. PodeVoltar always returns true, so this command is always enabled.
            FecharCommand = new DelegateCommand(() => { foreach (var item in _seletor.Get<PainelMesaConta>().ListaItemMesaConta.Itens) { item.Selecionado = false; } _seletor.Voltar(); }, PodeVoltar);
        }

        /// <summary>
        /// A null Itens and an empty Itens both yield false.
        /// </summary>
        public bool PodeSelecionar() => Itens?.Any() ?? false;

        public DateTime DataInicial
        {
            get { return GetProperty(() => DataInicial); }
            set { SetProperty(() => DataInicial, value); }
        }

        public DateTime DataFinal
        {
            get { return GetProperty(() => DataFinal); }
            set { SetProperty(() => DataFinal, value); }
        }

        public string PessoaDocumento
        {
            get { return GetProperty(() => PessoaDocumento); }
            set { SetProperty(() => PessoaDocumento, value); }
        }

        public long NumeroNovaComanda
        {
            get { return GetProperty(() => NumeroNovaComanda); }
            set { SetProperty(() => NumeroNovaComanda, value); }
        }

        public int NumeroNovaMesa
        {
            get { return GetProperty(() => NumeroNovaMesa); }
            set { SetProperty(() => NumeroNovaMesa, value); }
        }

        public string GarcomReferencia
        {
            get { return GetProperty(() => GarcomReferencia); }
            set { SetProperty(() => GarcomReferencia, value); }
        }

        /// <summary>
        /// These values are only stored here; Selecionar later passes the comanda, table and waiter
        /// to ObterPedidoFechadoPorDataMesaConta.
        /// </summary>
        public void Preencher(string pessoaDocumento, long numeroNovaComanda, int numeroNovaMesa, string garcom)
        {
            PessoaDocumento = pessoaDocumento;
            NumeroNovaComanda = numeroNovaComanda;
            NumeroNovaMesa = numeroNovaMesa;
            GarcomReferencia = garcom;
        }

        public async Task Selecionar()
        {
            if (HelperObject.IsNotNull(ItemSelecionado))
            {
                // The range runs from midnight of DataInicial to the end of DataFinal's day.
                // Result blocks until the call completes, and unlike Pesquisar this path has no
                // catch.
                var itens = _service.Canal<IRestauranteModuleService, Task<IEnumerable<ItemMesaContaDto>>>(service => service.ObterPedidoFechadoPorDataMesaConta(DataInicial.Date, HelperDate.ToFinalDia(DataFinal), ItemSelecionado.NumeroMesaConta,NumeroNovaComanda,NumeroNovaMesa, GarcomReferencia)).Result;

                // Non-cancelled items go in as two sequences, the first holding those with
                // GeradoItemPedido set and the second those without. Cancelled items appear in
                // neither. Both are lazy Where filters over the same fetched list.
                await _seletor.Get<PainelMesaConta>().AdicionarItensReplicandoUltimoPedido(itens.Where(x => x.GeradoItemPedido && !x.Cancelado), itens.Where(x => !x.GeradoItemPedido && !x.Cancelado));
            }
            // The switch happens even when nothing is selected, in which case PainelMesaConta
            // receives no new items.
            _seletor.Selecionar<PainelMesaConta>();
        }

        public void FecharMethod()
        {
        }

        public void Load()
        {
            // Clearing the results on each load makes PodeSelecionar false until a new search is
            // run.
            Itens = new List<ItemMesaContaPermancenciaConsumoRelatorioDto>();
            // If now is the 15th at 10:00, DataInicial becomes the 15th of the previous month at
            // 10:00, and searches use that day's midnight through DataInicial.Date.
            DataInicial = DateTime.Now.AddMonths(-1);
            DataFinal = HelperDate.ToFinalDia(DateTime.Now);
        }

        public void Pesquisar()
        {
            try
            {
                _seletor.Get<IPainelTitulo>().AlterarTitulo("Utilize a listagem para pesquisar");
                // The search filters by PessoaDocumento over the same day-bounded range. If it
                // fails, the error is shown and Itens keeps its previous value.
                Itens = _service.Canal<IRestauranteModuleService, Task<IEnumerable<ItemMesaContaPermancenciaConsumoRelatorioDto>>>(service => service.ObterTempoDePermanenciaEConsumo(DataInicial.Date, HelperDate.ToFinalDia(DataFinal), PessoaDocumento)).Result;
            }
            catch (Exception e)
            {
                e.ShowLastException();
            }
        }

        public IEnumerable<ItemMesaContaPermancenciaConsumoRelatorioDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }        

        public ItemMesaContaPermancenciaConsumoRelatorioDto ItemSelecionado
        {
            get { return GetProperty(() => ItemSelecionado); }
            set { SetProperty(() => ItemSelecionado, value); }
        }

        public ICommand SelecionarCommand { get; set; }
        public ICommand PesquisarCommand { get; set; }

        public void UnLoad()
        {
        }

        public bool PodeVoltar()
        {
            return true;
        }

        public ICommand FecharCommand { get; set; }
    }
}
