/*
 * Builds the room-grouping form around an AgrupamentoQuartoDto. It registers four tabs in a fixed
 * order: general data, room linking, price periods and available items. The first two share the
 * same Dto, the third gets Dto.PeriodosPrecos and the fourth gets Dto.Itens plus the navigation
 * object. A Hunit portal tab is added only when the system configuration holds Hunit settings.
 */
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.AgrupamentoQuartos.ViewModels
{
    public class AgrupamentoQuartoFormulario : FormularioEntity<AgrupamentoQuartoDto>
    {
        public readonly NavigationBase _navigation;
        public AgrupamentoQuartoFormulario(AgrupamentoQuartoDto dto, NavigationBase navigation) : base(dto)
        {
            _navigation = navigation;
            AdicionarProjetarAbas(new AgrupamentoQuartoAbaViewModel(new AgrupamentoQuartoViewModel(Dto))
                , new VinculacaoQuartosAbaViewModel(new VinculacaoQuartosViewModel(Dto))
                , new PeriodoPrecoAbaViewModel(new PeriodoPrecoViewModel(Dto.PeriodosPrecos))
                , new ItensDisponiveisQuartoAbaViewModel(new ItensDisponiveisQuartoViewModel(Dto.Itens, navigation))
                );
            AdicionarAbaPortalHunit();
        }

        private void AdicionarAbaPortalHunit()
        {
            // Any one non-empty value among login, password or hotel code is enough to add the
            // tab.
            if (!HelperString.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Geral.LoginHunit.Valor) || !HelperString.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Geral.SenhaHunit.Valor)
                || !HelperString.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Geral.CodigoHotelHunit.Valor))
            {
                // InserirProjetarAba is used here, not AdicionarProjetarAbas, which registers the
                // other tabs.
                InserirProjetarAba(new PortalHunitAbaViewModel(new PortalHunitViewModel(Dto)));
            }
        }
    }
}
