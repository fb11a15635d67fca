/*
 * Builds a two-entry IPI type list: first a percentage option, chosen by whether the CST is
 * 'outras', then a per-unit option. It tracks the selected entry and forwards that entry's
 * property changes as a change of TipoIpiSelecionado. It reports the selected entry's pendencies
 * as its own. The starting selection depends on the unit value.
 */
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesFederais.ViewModels.Ipi
{
    public class TipoIPIComboBoxViewModel : Lista<TipoIPI>
    {
        public TipoIPIComboBoxViewModel(CSTIPIDto cstIpiDto, decimal percentual, decimal percentualBaseCalculo, decimal valorUnidade)
        {
            // se o cst for outras deve apresentar o percentual das outras
            if (HelperObject.IsNotNull(cstIpiDto) && HelperObject.IsNot<CSTIPIDtoNull>(cstIpiDto)
                && cstIpiDto.IsCSTIPIOutras)
            {
                Adicionar(new PercentualIPICst90ViewModel(cstIpiDto, percentual, percentualBaseCalculo));
            }
            else
            {
                Adicionar(new PercentualIPIViewModel(cstIpiDto, percentual, percentualBaseCalculo));
            }

            // The unit option is always added second, which is the position PosicionarNoUltimo
            // below relies on.
            Adicionar(new UnidadeIPIViewModel(cstIpiDto, valorUnidade));

            // Subscribed before the positioning calls below, so any selection change they raise
            // already reaches the handler.
            AlterouItemSelecionadoEvent += OnAlterouItemSelecionadoEvent;

            // A positive unit value, for example 1.50, selects the unit option. Zero or a negative
            // value selects the percentage option.
            if (valorUnidade > decimal.Zero) PosicionarNoUltimo();
            else PosicionarNoPrimeiro();
        }

        /// <summary>
        /// The previous entry is unhooked before switching, so only the current selection forwards
        /// changes and a replaced entry is no longer held by this handler.
        /// </summary>
        private void OnAlterouItemSelecionadoEvent(object sender, TipoIPI tipoIpi)
        {
            if (HelperObject.IsNotNull(TipoIpiSelecionado))
            {
                TipoIpiSelecionado.PropertyChanged -= TipoTributadoSelecionadoOnPropertyChanged;
            }

            TipoIpiSelecionado = tipoIpi;
            TipoIpiSelecionado.PropertyChanged += TipoTributadoSelecionadoOnPropertyChanged;
        }

        /// <summary>
        /// Re-raising TipoIpiSelecionado lets bindings and validation on this list see edits made
        /// inside the selected option.
        /// </summary>
        private void TipoTributadoSelecionadoOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => TipoIpiSelecionado);
        }

        [Valid]
        public TipoIPI TipoIpiSelecionado
        {
            get { return GetProperty(() => TipoIpiSelecionado); }
            set { SetProperty(() => TipoIpiSelecionado, value); }
        }

        /// <summary>
        /// Only the selected option's pendencies count. The unselected entry is not consulted.
        /// </summary>
        public override string[] Pendencies
        {
            get { return TipoIpiSelecionado.Pendencies; }
        }

        /// <summary>
        /// Both handlers are detached before the base disposal runs.
        /// </summary>
        public override void Dispose()
        {
            AlterouItemSelecionadoEvent -= OnAlterouItemSelecionadoEvent;
            TipoIpiSelecionado.PropertyChanged -= TipoTributadoSelecionadoOnPropertyChanged;
            base.Dispose();
        }
    }
}
