/*
 * Wraps one BicoLmcDto for binding and exposes its four decimal values as change-notifying
 * properties. Each setter also writes the new value back into that same DTO, so whoever holds the
 * DTO sees the user's edits without a separate copy step.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;

namespace Otus.Modulo.LivrosMovimentacaoCombustivel.ViewModels
{
    public class BicoLmcViewModel : BindableBase
    {
        public BicoLmcViewModel(BicoLmcDto bicoLmcDto)
        {
            // The DTO must be assigned before the property setters run, because each setter's
            // change callback writes into BicoLmcDto and would fail on null.
            BicoLmcDto = bicoLmcDto;
            EncerranteInicial = bicoLmcDto.EncerranteInicial;
            EncerranteFinal = bicoLmcDto.EncerranteFinal;
            VolumeVendido = bicoLmcDto.VolumeVendido;
            VolumeAfericoes = bicoLmcDto.VolumeAfericoes;
        }

        public BicoLmcDto BicoLmcDto { get; protected set; }

        public decimal EncerranteInicial
        {
            get { return GetProperty(() => EncerranteInicial); }
            // SetProperty runs this callback only when the value actually changes.
            set { SetProperty(() => EncerranteInicial, value, () => BicoLmcDto.EncerranteInicial = value); }
        }

        public decimal EncerranteFinal
        {
            get { return GetProperty(() => EncerranteFinal); }
            set { SetProperty(() => EncerranteFinal, value, () => BicoLmcDto.EncerranteFinal = value); }
        }

        public decimal VolumeVendido
        {
            get { return GetProperty(() => VolumeVendido); }
            set { SetProperty(() => VolumeVendido, value, () => BicoLmcDto.VolumeVendido = value); }
        }

        public decimal VolumeAfericoes
        {
            get { return GetProperty(() => VolumeAfericoes); }
            set { SetProperty(() => VolumeAfericoes, value, () => BicoLmcDto.VolumeAfericoes = value); }
        }
    }
}
