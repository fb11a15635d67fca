/*
 * Form for a romaneio that builds three view models over one DTO and shows them as the main, items
 * and volumes tabs. When the main view model reports a movement added or removed, the form
 * forwards it to the items and volumes view models so both stay in step. After an addition it also
 * warns when the items' gross weight exceeds the vehicle capacity. The main view model receives a
 * callback that asks the service whether a movement is already referenced elsewhere. _service
 * starts null, so SetarService must run before that callback is used.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using System;
using System.Windows;

namespace Otus.Modulo.RomaneiosCarga.ViewModels
{
    public class RomaneioCargaFormulario : FormularioEntity<RomaneioCargaDto>
    {
        private readonly RomaneioCargaViewModel _romaneioViewModel;
        private readonly ItemRomaneioCargaViewModel _itensRomaneioViewModel;
        private readonly VolumeTransporteViewModel _volumeTransporteViewModel;
        /// <summary>
        /// This field is not set by the constructor; the ficha view models supply it through
        /// SetarService after the form has been created.
        /// </summary>
        private IWService _service;

        public RomaneioCargaFormulario(RomaneioCargaDto dto) : base(dto)
        {
            // All three view models share the same Dto instance, and the method group passed here
            // gives the main view model access to the duplicate-reference check.
            _romaneioViewModel = new RomaneioCargaViewModel(Dto, IsMovimentacaoReferenciadaAnteriormente);
            _itensRomaneioViewModel = new ItemRomaneioCargaViewModel(Dto);

            _volumeTransporteViewModel = new VolumeTransporteViewModel(Dto);

            _romaneioViewModel.AdicionouMovimentacaoEvent += RomaneioViewModelOnAdicionouMovimentacaoEvent;
            _romaneioViewModel.RemoveuMovimentacaoEvent += RomaneioViewModelOnRemoveuMovimentacaoEvent;

            // Tabs are added in the order main, items, volumes.
            AdicionarProjetarAbas(
                new RomaneioCargaAbaViewModel(_romaneioViewModel),
                new ItemRomaneioCargaAbaViewModel(_itensRomaneioViewModel),
                new VolumeTransporteAbaViewModel(_volumeTransporteViewModel));
        }

        private void RomaneioViewModelOnRemoveuMovimentacaoEvent(object sender, MovimentacaoReferenciadaDto movimentacaoReferenciadaDto)
        {
            _itensRomaneioViewModel.RemoverItens(movimentacaoReferenciadaDto);
            _volumeTransporteViewModel.RemoverVolumes(movimentacaoReferenciadaDto);
        }

        private void RomaneioViewModelOnAdicionouMovimentacaoEvent(object sender, MovimentacaoDto movimentacaoDto)
        {
            _itensRomaneioViewModel.AdicionarItens(movimentacaoDto);
            _volumeTransporteViewModel.AdicionarVolumes(movimentacaoDto);

            // A capacity of zero or less disables the check. For example, a capacity of 1000 with
            // an item Total of 1200 shows the warning, and the movement stays added either way.
            if (_romaneioViewModel.CapacidadeKg > 0
                && _itensRomaneioViewModel.Total > _romaneioViewModel.CapacidadeKg)
            {
                DialogoFactory.MostrarDialogoConfirma(
                    "Total peso bruto dos itens ultrapassa a capacidade do veículo.",
                    false,
                    HorizontalAlignment.Center);
            }
        }

        private void IsMovimentacaoReferenciadaAnteriormente(MovimentacaoDto movimentacao, Action action)
        {
            // Both the service check and any dialog run through ThreadPrincipal.Executar. action
            // runs only when the movement is not referenced elsewhere, or when the user answers
            // Yes.
            ThreadPrincipal.Executar(
                () =>
                    {
                        try
                        {
                            if (_service.Canal<IRomaneioCargaModuleService, bool>(service => service.IsMovimentacaoReferenciadaAnteriormente(movimentacao.Id)))
                            {
                                if (DialogoFactory.MostrarDialogoSimNao(
                                        $"{movimentacao.Tipo.RetornarDescricao()} número {movimentacao.Numero} já está referenciada em outro romaneio de carga. Deseja continuar?",
                                        false) == MessageBoxResult.Yes)
                                {
                                    action?.Invoke();
                                }
                            }
                            else
                            {
                                action?.Invoke();
                            }
                        }
                        catch (Exception ex)
                        {
                            // Exceptions from the service call, the dialog or action itself are
                            // shown and not rethrown; when the service call fails, action is never
                            // invoked.
                            HelperException.ShowLastException(ex, "", false);
                        }
                    });
        }

        /// <summary>
        /// Must be called before any movement check, because
        /// IsMovimentacaoReferenciadaAnteriormente uses _service directly.
        /// </summary>
        public void SetarService(IWService service)
        {
            _service = service;
        }

        #region IDisposable

        public override void Dispose()
        {
            // Unsubscribes from both main view model events before the base disposal runs.
            _romaneioViewModel.AdicionouMovimentacaoEvent -= RomaneioViewModelOnAdicionouMovimentacaoEvent;
            _romaneioViewModel.RemoveuMovimentacaoEvent -= RomaneioViewModelOnRemoveuMovimentacaoEvent;

            base.Dispose();
        }

        #endregion
    }
}
