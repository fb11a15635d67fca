/*
 * View model for one industrial quote item, wrapping an ItemOrcamentoIndustriaDto together with a
 * technical-sheet view model that holds production data. ProjectedAsViewModel must run first,
 * since it creates that sheet and loads the cost and sale prices that most other members read. The
 * owning list supplies remove, edit, save and cancel callbacks, and each command hands this item
 * to its callback. Saving first recomputes the prices through CalculosIndustriaService from the
 * sheet's figures. The cost simulator can also write prices back through a selection callback, and
 * ObterDto writes the sheet, prices and total back into the DTO.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Industrias.Orcamentos;
using MelriRa.Application.Main.Dto.Industrias.SimuladoresCusto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Industria;

namespace Otus.Modulo.OrcamentosIndustria.ViewModels
{
    public class ItemOrcamentoIndustriaViewModel : ViewModelDtoBase<ItemOrcamentoIndustriaDto>
    {
        private readonly SimuladorCustoDto _simuladorCustoDto;
        /// <summary>
        /// Stays null until SetarService is called and is passed to the sheet in
        /// ProjectedAsViewModel, so it must be set before projection.
        /// </summary>
        private IWService _service;

        public ItemOrcamentoIndustriaViewModel(int indiceLista, ItemOrcamentoIndustriaDto dto, SimuladorCustoDto simuladorCustoDto, Action<ItemOrcamentoIndustriaViewModel> removerItem, Action<ItemOrcamentoIndustriaViewModel> editarItem, Action<ItemOrcamentoIndustriaViewModel> gravarItem, Action<ItemOrcamentoIndustriaViewModel> cancelarItem)
                : base(dto)
        {
            _simuladorCustoDto = simuladorCustoDto;

            IndiceLista = indiceLista;

            RemoverItemCommand = new DelegateCommand(() => removerItem.Invoke(this));
            EditarItemCommand = new DelegateCommand(() => editarItem.Invoke(this));
            // Save recalculates the prices before handing the item to the owner, so the owner
            // receives up-to-date values, and it can run only while a valid sheet exists.
            GravarItemCommand = new DelegateCommand(() => { Calcular(); gravarItem.Invoke(this); }, PodeGravarItem);
            CancelarItemCommand = new DelegateCommand(() => cancelarItem.Invoke(this));

            SimuladorCustoCommand = new DelegateCommand<object>(SimularCusto);
        }

        private bool PodeGravarItem()
        {
            return HelperObject.IsNotNull(FichaTecnicaViewModel) && FichaTecnicaViewModel.Valido;
        }

        private void SimularCusto(object obj)
        {
            // Any parameter that is not an ICommand is silently ignored.
            if (!(obj is ICommand command))
                return;

            command.Execute(ObterSelecaoCommandParameter());
        }

        public ISelecaoCommandParameter ObterSelecaoCommandParameter()
        {
            // Targets "SimuladorCustoFichaView", and its callback copies the simulated cost and
            // sale values back into this item.
            var selecaoCommandParameter = new SelecaoCommandParameter<PrecoDto>("SimuladorCustoFichaView", precoDto =>
            {
                PrecoCusto = precoDto.Custo.Valor;
                PrecoVenda = precoDto.Venda.Valor;
            }, true);

            var dto = Dto;
            var itemOrcamentoIndustriaDto = dto;
            // The sheet's current inputs are written into the DTO passed to the simulator, so the
            // simulator sees unsaved edits; this throws if ProjectedAsViewModel has not run.
            FichaTecnicaViewModel.AtualizarDto(ref itemOrcamentoIndustriaDto);

            selecaoCommandParameter.AdicionarParametro("ItemOrcamentoIndustriaDto", itemOrcamentoIndustriaDto);

            return selecaoCommandParameter;
        }

        #region FichaTecnicaViewModel

        public FichaTecnicaViewModel FichaTecnicaViewModel
        {
            get => GetProperty(() => FichaTecnicaViewModel);
            set => SetProperty(() => FichaTecnicaViewModel, value);
        }

        #endregion

        #region PrecoVenda

        public decimal PrecoVenda
        {
            get => GetProperty(() => PrecoVenda);
            // Total depends on PrecoVenda, so bound totals are refreshed whenever the sale price
            // changes.
            set => SetProperty(() => PrecoVenda, value, () => RaisePropertyChanged(() => Total));

        }

        #endregion

        #region PrecoCusto

        public decimal PrecoCusto
        {
            get => GetProperty(() => PrecoCusto);
            set => SetProperty(() => PrecoCusto, value);
        }

        #endregion

        #region Total

        /// <summary>
        /// Quantity times sale price: a forecast of 50 units at 12.00 gives 600.00. It is zero
        /// before a sheet exists.
        /// </summary>
        public decimal Total => HelperObject.IsNull(FichaTecnicaViewModel) ? decimal.Zero : FichaTecnicaViewModel.PrevisaoProducao * PrecoVenda;

        #endregion

        #region Indice

        public int IndiceLista { get; private set; }

        #endregion
        
        private void Calcular()
        {
            if (HelperObject.IsNull(FichaTecnicaViewModel))
                return;

            // Copies the sheet's figures into the simulator DTO received by the constructor, then
            // takes the computed cost and sale prices from CalculosIndustriaService.
            var simuladorCustoDto = _simuladorCustoDto;
            
            simuladorCustoDto.OutrosCustos = FichaTecnicaViewModel.OutrosCustos;
            simuladorCustoDto.PrevisaoProducao = FichaTecnicaViewModel.PrevisaoProducao;
            simuladorCustoDto.ValorCustoMateriaPrima = FichaTecnicaViewModel.TotalMateriaPrima;
            simuladorCustoDto.TempoProducao = FichaTecnicaViewModel.Tempo;
            // With no cost item selected, incidences and desired profit percent both fall back to
            // zero.
            simuladorCustoDto.CustoTotalIncidencias = FichaTecnicaViewModel.Custos.PossuiItemSelecionado ? FichaTecnicaViewModel.Custos.ItemSelecionado.TotalIncidencias : decimal.Zero;
            simuladorCustoDto.PercentualLucroLiquidoDesejado = FichaTecnicaViewModel.Custos.PossuiItemSelecionado ? FichaTecnicaViewModel.Custos.ItemSelecionado.PercentualLucro : decimal.Zero;

            var calculosIndustriaService = CalculosIndustriaService.Criar().ComParametros(simuladorCustoDto);
            var calculoSimuladorCusto = calculosIndustriaService.CalculoSimuladorCusto;

            PrecoCusto = calculoSimuladorCusto.PrecoCusto;
            // Going through the setter also raises Total.
            PrecoVenda = calculoSimuladorCusto.PrecoVenda;
   
        }

        public override void ProjectedAsViewModel()
        {
            FichaTecnicaViewModel = new FichaTecnicaViewModel(Dto.FichaTecnica, _service);
            FichaTecnicaViewModel.ProjectedAsViewModel();

            // Forwards the sheet's changes as Valido and Total notifications; Dispose removes this
            // handler.
            FichaTecnicaViewModel.PropertyChanged += FichaTecnicaViewModelOnPropertyChanged;

            PrecoCusto = Dto.PrecoCusto;
            PrecoVenda = Dto.PrecoVenda;
        }

        private void FichaTecnicaViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change in the production forecast alters Total; every other sheet change can
            // only affect validity.
            if(e.PropertyName.Equals("PrevisaoProducao"))
                RaisePropertyChanged(() => Total);

            RaisePropertyChanged(() => Valido);
        }

        public ItemOrcamentoIndustriaDto ObterDto()
        {
            // Writes into the wrapped DTO itself: sheet fields first, then prices and the computed
            // Total.
            var orcamentoIndustriaDto = Dto;
            FichaTecnicaViewModel.AtualizarDto(ref orcamentoIndustriaDto);
            orcamentoIndustriaDto.PrecoCusto = PrecoCusto;
            orcamentoIndustriaDto.PrecoVenda = PrecoVenda;
            orcamentoIndustriaDto.Total = Total;
            return orcamentoIndustriaDto;
        }

        /// <summary>
        /// Lets the owning list change this item's position after it was created.
        /// </summary>
        public void SetarIndiceLista(int listaNumero)
        {
            IndiceLista = listaNumero;
        }

        public override bool Valido => HelperObject.IsNotNull(FichaTecnicaViewModel) && FichaTecnicaViewModel.Valido;

        /// <summary>
        /// Combines the base and sheet pendencies, but reports them only while the item is invalid;
        /// a valid item always returns an empty array.
        /// </summary>
        public override string[] Pendencies
        {
            get
            {
                var validacoes = HelperIEnumerable.ToListEmptyWhenNull(base.Pendencies);

                validacoes.AddRange(FichaTecnicaViewModel.Pendencies);

                return Valido ? new string[]{} : validacoes.ToArray();
            }
        }

        #region Remover Item

        public ICommand RemoverItemCommand { get; set; }

        #endregion

        #region Editar Item

        public ICommand EditarItemCommand { get; set; }

        #endregion

        #region Gravar Item

        public ICommand GravarItemCommand { get; set; }

        #endregion

        #region Cancelar Item

        public ICommand CancelarItemCommand { get; set; }

        #endregion

        #region Simulador de Custo

        public ICommand SimuladorCustoCommand { get; set; }

        #endregion

        public override void Dispose()
        {
            // The handler is detached before the sheet is disposed, so the disposed sheet cannot
            // call back into this item.
            FichaTecnicaViewModel.PropertyChanged -= FichaTecnicaViewModelOnPropertyChanged;
            FichaTecnicaViewModel.Dispose();

            base.Dispose();
        }

        public void SetarService(IWService service)
        {
            _service = service;
        }
    }
}
