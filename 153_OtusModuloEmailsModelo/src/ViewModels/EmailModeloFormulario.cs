/*
 * Form entity over an e-mail template DTO that has exactly one tab.
 */
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.EmailsModelo.ViewModels
{
    public class EmailModeloFormulario : FormularioEntity<EmailModeloDto>
    {
        public EmailModeloFormulario(EmailModeloDto dto) : base(dto)
        {
            // Builds the tab from the base's Dto property, not from the constructor argument.
            AdicionarProjetarAbas(
                new EmailModeloAbaViewModel(new EmailModeloViewModel(Dto))
                );
        }
    }
}
