/*
 * Presents taxed IPI and hands the choice of IPI type and its rates to a TipoIPIComboBoxViewModel.
 * That combo is built from the CST and from the percentage, base and unit values of the incoming
 * IPIDto. Any change inside it is re-raised as a change of TiposIpi. The output DTO comes from the
 * selected type with the enquadramento code added, and pendencies combine both levels.
 */
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesFederais.ViewModels.Ipi
{
    public class IPITributadoViewModel : IPIViewModel
    {
        public IPITributadoViewModel(IPIDto ipiDto, CSTIPIDto cstIpiDto)
            : base(ipiDto)
        {
            TiposIpi = new TipoIPIComboBoxViewModel(cstIpiDto, ipiDto.Percentual, ipiDto.PercentualBaseCalculo, ipiDto.ValorUnidade);
            TiposIpi.PropertyChanged += TiposIpiOnPropertyChanged;
        }

        /// <summary>
        /// Forwards every property change of the combo as a change of TiposIpi, so anything bound
        /// to TiposIpi re-reads it even though the reference itself is unchanged.
        /// </summary>
        private void TiposIpiOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => TiposIpi);
        }

        [Valid]
        public TipoIPIComboBoxViewModel TiposIpi
        {
            get { return GetProperty(() => TiposIpi); }
            set { SetProperty(() => TiposIpi, value); }
        }

        public override IPIDto Dto()
        {
            // The selected type builds the rate fields; only the enquadramento code is overwritten
            // afterwards.
            var dto = TiposIpi.TipoIpiSelecionado.Dto();
            dto.CodigoEnquadramentoIPI = CodigoEnquadramentoIPI;
            return dto;
        }

        public override string[] Pendencies
        {
            // Union drops duplicate messages, and blank or whitespace entries are removed. If both
            // levels report the same text, it appears once.
            get { return base.Pendencies.Union(TiposIpi.Pendencies).Where(pendency => !string.IsNullOrWhiteSpace(pendency)).ToArray(); }
        }

        public override void Dispose()
        {
            // Unsubscribes before disposing the combo, so a late change event does not reach this
            // instance.
            TiposIpi.PropertyChanged -= TiposIpiOnPropertyChanged;
            TiposIpi.Dispose();
            base.Dispose();
        }
    }
}
