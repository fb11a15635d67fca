/*
 * Form for checking a shift's closing, built around a TurnoDto. Its constructor adds a single tab
 * holding a TurnoConferenciaFechamentoViewModel over the same Dto.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Turnos.ViewModels
{
    public class TurnoConferenciaFechamentoFormulario : FormularioEntity<TurnoDto>
    {

        public TurnoConferenciaFechamentoFormulario(TurnoDto dto)
            : base(dto)
        {
            CriarAbas();
        }

        private void CriarAbas()
        {
            AdicionarProjetarAbas(
                new TurnoConferenciaFechamentoAbaViewModel(
                    new TurnoConferenciaFechamentoViewModel(Dto)
                )
            );
        }
    }
}
