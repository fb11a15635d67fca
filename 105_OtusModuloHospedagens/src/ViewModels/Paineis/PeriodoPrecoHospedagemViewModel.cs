/*
 * Wraps one price-period DTO for display in a panel, exposing its date as text and whether the
 * current user may alter the price. The text form follows a system configuration flag: with hourly
 * pricing on, the date is shown as a time, otherwise as a simple date. Replacing the DTO raises
 * change notification for the text so bound views refresh.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Right;

namespace Otus.Modulo.Hospedagens.ViewModels.Paineis
{
    public class PeriodoPrecoHospedagemViewModel : BindableBase
    {
        public PeriodoPrecoHospedagemDto PeriodoPreco
        {
            get => GetProperty(() => PeriodoPreco);
            set => SetProperty(() => PeriodoPreco, value, () => RaisePropertyChanged(nameof(DataToText)));
        }

        public string DataToText
        {
            get
            {
                // Expects PeriodoPreco to be set, as the constructor does, since its Data is read
                // here.
                if (!DadosSistema.ConfiguracaoDto.Geral.CalcularPrecoPorHoraHospedagem.Valor)
                    return HelperDate.FormatarData(PeriodoPreco.Data, FormatoData.DataSimples);
                return HelperTime.FormatarHora(PeriodoPreco.Data, FormatoHora.HoraSimplificada);
            }
        }

        /// <summary>
        /// The permission check runs on every read and is not cached.
        /// </summary>
        public bool PodeAlterarPreco => DadosSistema.VerificarPermissao<Hospedagem, PermitirAlterarValorHospedagem>();

        public PeriodoPrecoHospedagemViewModel(PeriodoPrecoHospedagemDto periodoPreco) => PeriodoPreco = periodoPreco;
    }
}
