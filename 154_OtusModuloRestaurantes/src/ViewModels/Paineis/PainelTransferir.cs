/*
 * Moves the items selected in the open account to another table or account whose number the user
 * types. EnterCommand runs the transfer only while the number is positive; it checks a configured
 * upper limit, queries the target number, sends the selected items to the restaurant service and
 * adds the returned items to the PainelMesaConta panel found through the shared selector.
 * FecharCommand clears the selections and navigates back. Any exception during the transfer is
 * caught and shown instead of propagating.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Infraestrutura = Otus.Infraestrutura;

namespace Otus.Modulo.Restaurantes.ViewModels.Paineis
{
    public class PainelTransferir : UpdateViewBindableBase, IPainel
    {
        #region [Fields]

        private readonly IWService _service;
        private readonly Seletor<IPainel> _seletor;

        #endregion [Fields]

        #region [Constructors]

        public PainelTransferir(IWService service, Seletor<IPainel> seletor)
        {
            _service = service;
            _seletor = seletor;

            EnterCommand = new AsyncCommand(Transferir, PodeTransferir);
            FecharCommand = new DelegateCommand(() =>
            {
                // Clearing Selecionado on every item keeps a later transfer from picking up
                // selections made before closing.
                _seletor.Get<PainelMesaConta>().ListaItemMesaConta.Itens.ForEach(x => x.Selecionado = false);
                _seletor.Voltar();
            }, PodeVoltar);
        }

        #endregion [Constructors]

        #region [Properties]

        public long Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }

        public string TipoRestaurante { get { return Infraestrutura.Models.DadosSistema.TipoRestaurante; } }

        #endregion [Properties]

        #region [Methods]

        private async Task Transferir()
        {
            try
            {
                // A limit of 0 or less turns the check off; with a limit of 50, typing 51 shows
                // the warning, resets Numero to 0 and sends nothing.
                if (Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Saida.NumeroMaximoMesasContasCliente.Valor > 0 &&
                    Numero > Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Saida.NumeroMaximoMesasContasCliente.Valor)
                {
                    DialogoFactory.MostrarDialogoConfirma("Número informado fora do limite estabelecido", true, HorizontalAlignment.Center);
                    Numero = 0;
                    return;
                }

                // The result is discarded; a failure here reaches the catch and stops the transfer
                // before any item is sent.
                await _service.Canal<IRestauranteModuleService, Task<MesaContaDto>>(x => x.Obter(Numero));

                var itensSelecionadosParaTransferencia = _seletor.Get<PainelMesaConta>().ListaItemMesaConta.Itens.Where(x => x.Selecionado).ToListEmptyWhenNull();
                var dtos = ItemMesaContaProjection.ProjectedAsCollectionDto(itensSelecionadosParaTransferencia);
                // True when every item is selected, e.g. 3 selected out of 3; 2 out of 3 gives
                // false.
                var transferindoTodosItens = _seletor.Get<PainelMesaConta>().ListaItemMesaConta.Itens.Count == itensSelecionadosParaTransferencia.Count;

                _seletor.Get<PainelInformarMesaConta>().Numero = Numero;
                if (Infraestrutura.Models.DadosSistema.DeveSolicitarNumeroMesaAoAbrirConta)
                {
                    _seletor.Selecionar<PainelIndicarMesa, PainelMesaConta>();
                }
                // Read whether or not the table prompt was just selected.
                var numeroMesa = _seletor.Get<PainelIndicarMesa>().NumeroMesa;
                var itensTransferidos = await _service.Canal<IRestauranteModuleService, Task<IEnumerable<ItemMesaContaDto>>>(service => service.TransferirItensMesaConta(dtos, Numero, transferindoTodosItens, numeroMesa));

                await _seletor.Get<PainelMesaConta>().AdicionarItens(itensTransferidos);

                // Resetting to 0 also disables EnterCommand through PodeTransferir until a new
                // number is typed.
                Numero = 0;

                // When a table number is requested the selector is left on that prompt instead of
                // going back.
                if (!Infraestrutura.Models.DadosSistema.DeveSolicitarNumeroMesaAoAbrirConta)
                {
                    _seletor.Voltar();
                }
            }
            catch (Exception ex)
            {
                ex.ShowLastException();
            }
        }

        private bool PodeTransferir()
        {
            return Numero > 0;
        }

        public ICommand EnterCommand { get; set; }
        public void Load()
        { }

        public void UnLoad()
        { }

        public void FecharMethod() { }

        public ICommand FecharCommand { get; set; }

        public bool PodeVoltar()
        {
            return true;
        }

        #endregion [Methods]
    }
}
