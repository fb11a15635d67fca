/*
 * Wraps a transfer DTO as a form. During construction it builds the form's one tab around a
 * TransferenciaViewModel over the form's Dto, so edits in the tab write to that DTO.
 */
using MelriRa.Application.Main.Dto.Financeiros.Transferencias;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Transferencias.ViewModels
{
    public class TransferenciaFormulario : FormularioEntity<TransferenciaDto>
    {
        public TransferenciaFormulario(TransferenciaDto dto)
            : base(dto)
        {
            CriarAbas();
        }

        private void CriarAbas()
        {
            AdicionarProjetarAbas(new TransferenciaAbaViewModel(new TransferenciaViewModel(Dto)));
        }
    }
}
