/*
 * Screen for editing a shift's cash movements. Persistir pulls the entries from the movements tab
 * of a TurnoMovimentacoesFormulario and sends them to the shift service. It then signals the
 * selection callback with null.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Linq;
using Otus.Modulo.Turnos.ViewModels.Turnos;

namespace Otus.Modulo.Turnos.ViewModels
{
    public class TurnoMovimentacoesFichaViewModel
        : FichaBasePersistir<TurnoDto, TurnoMovimentacaoViewModel>
    {
        private readonly IWService _service;

        public TurnoMovimentacoesFichaViewModel(IWService service)
            : base("Movimentações do Turno")
        {
            _service = service;
        }

        private Task Persistir(IFormulario formulario)
        {
            // The form must be a TurnoMovimentacoesFormulario for the cast. The first
            // TurnoMovimentacaoAbaViewModel tab supplies the view model.
            var movimentacoesViewModel
                = ((TurnoMovimentacoesFormulario)formulario)
                    .Abas
                    .FirstOrDefault(
                        x => x is TurnoMovimentacaoAbaViewModel
                    )
                    .ViewModel as TurnoMovimentacaoViewModel;

            var turnoMovimentacoes = movimentacoesViewModel?.ObterDtos().ToList();

            // The Canal task is not awaited, so the callback and return below do not wait for the
            // server.
            _service.Canal(
                (ITurnoModuleService service)
                => service.AtualizarMovimentacoesAsync(turnoMovimentacoes)
            );

            SelecaoNavigateParameterCallBack?.CallBack.Invoke(null);

            // The result is a new, empty TurnoDto wrapped in a task, not data from the service.
            var turno = new TurnoDto();

            return Task.Factory.StartNew(() => turno);
        }
    }
}
