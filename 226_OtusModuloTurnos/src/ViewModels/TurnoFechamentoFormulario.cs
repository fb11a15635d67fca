/*
 * Form for closing a shift, built around a TurnoDto. Its constructor adds a single
 * TurnoFechamentoAbaViewModel tab holding a TurnoFechamentoViewModel over the same Dto.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.Turnos.ViewModels.Turnos;
namespace Otus.Modulo.Turnos.ViewModels
{
    public class TurnoFechamentoFormulario : FormularioEntity<TurnoDto>
    {

        public TurnoFechamentoFormulario(TurnoDto dto)
            : base(dto)
        {
            CriarAbas();
        }

        private void CriarAbas()
        {
            AdicionarProjetarAbas(
                new TurnoFechamentoAbaViewModel(
                    new TurnoFechamentoViewModel(Dto)
                )
            );
        }
    }
}
