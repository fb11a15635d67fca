/*
 * Keeps a promotion's item list and computes promotional prices for it. The user picks a filter
 * and a percentage, and the command sends them to the promotion service and hands the returned
 * items to the list. SetarServico must be called before CalcularCommand exists.
 * ProjectedAsViewModel creates the filter and the list and subscribes to their changes. The focus
 * flags are toggled to move the view's focus between filter, percentage and back.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Promocoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Filtros;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Promocoes.ViewModels
{
    public class PromocaoItensViewModel : ViewModelDtoBase<IEnumerable<ItemPromocaoDto>>
    {
        private IWService _service;

        public PromocaoItensViewModel(IEnumerable<ItemPromocaoDto> dto)
            : base(dto)
        {
        }

        public FiltroComboBoxViewModel Filtro
        {
            get { return GetProperty(() => Filtro); }
            set { SetProperty(() => Filtro, value); }
        }

        public decimal Percentual
        {
            get { return GetProperty(() => Percentual); }
            set { SetProperty(() => Percentual, value); }
        }

        public bool FocoNoPercentual
        {
            get { return GetProperty(() => FocoNoPercentual); }
            set { SetProperty(() => FocoNoPercentual, value); }
        }

        [Valid]
        public ListaItemPromocaoViewModel Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public ICommand CalcularCommand { get; set; }

        /// <summary>
        /// Builds the request from the selected filter's code, the Referencia of every filter entry
        /// and the percentage. It runs the request on the service channel and passes the returned
        /// items to Itens.AdicionarItens. The loader is hidden in finally, so it closes even when
        /// the call throws.
        /// </summary>
        private async Task CalcularPrecoPromocional(object arg)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Calculando...");
                var itens = await _service.Canal<IPromocaoModuleService, Task<IEnumerable<ItemPromocaoDto>>>(x =>
                    x.CalcularPrecoPromocionalAsync(new FiltroPromocaoDto
                    {
                        CodigoFiltro = Filtro.ItemSelecionado.Codigo,
                        ReferenciaFiltro = Filtro.Filtros.Itens.Select(f => f.Referencia),
                        Percentual = Percentual
                    }));

                Itens.AdicionarItens(itens);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
                // The flag is flipped rather than set, so its value differs after every run, and
                // the view can react each time.
                FocoNoFiltro = !FocoNoFiltro;
            }
        }

        public bool FocoNoFiltro
        {
            get { return GetProperty(() => FocoNoFiltro); }
            set { SetProperty(() => FocoNoFiltro, value); }
        }

        /// <summary>
        /// Creates the command together with storing the service, so the calculation can only be
        /// triggered once a service is present.
        /// </summary>
        public void SetarServico(IWService service)
        {
            _service = service;
            CalcularCommand = new AsyncCommand<object>(CalcularPrecoPromocional);
        }

        public override void ProjectedAsViewModel()
        {
            Filtro = new FiltroComboBoxViewModel(false, false);
            Filtro.PropertyChanged += FiltroOnPropertyChanged;

            Itens = new ListaItemPromocaoViewModel(Dto);
            Itens.PropertyChanged += ItensOnPropertyChanged;
        }

        private void FiltroOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName.Equals("Descricao"))
            {
                // Once the filter's Descricao changes, toggles FocoNoPercentual through
                // DormirAsync, moving focus on to the percentage field.
                DormirAsync(100, a => FocoNoPercentual = !FocoNoPercentual);
            }
        }

        private void ItensOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Reports any change inside the list as a change of Itens, so whatever is bound to
            // this property is notified.
            RaisePropertyChanged(() => Itens);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any DTO that is not a PromocaoDto makes the as-cast yield null, and the method
            // returns without changes.
            var promocao = dto as PromocaoDto;
            if (promocao.IsNull()) return;

            // Copies the list's current items into the promotion before the base update.
            promocao.Itens = Itens.Itens;
            base.AtualizarDto(ref promocao);
        }

        public override void Dispose()
        {
            // Unsubscribes before disposing the list, so the disposed list no longer calls back
            // into this view model.
            Itens.PropertyChanged -= ItensOnPropertyChanged;
            Itens.Dispose();
            base.Dispose();
        }
    }
}
