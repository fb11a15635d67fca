/*
 * Builds the record form for one template DTO. It gives the form exactly one tab, and that tab
 * shows the field view model for the DTO.
 */
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.MensagensWhatsappModelo.ViewModels
{
    public class MensagemWhatsappModeloFormulario : FormularioEntity<MensagemWhatsappModeloDto>
    {
        public MensagemWhatsappModeloFormulario(MensagemWhatsappModeloDto dto) : base(dto)
        {
            // Dto is the base property, filled by the base constructor, so the field view model is
            // built after the base has stored the DTO.
            AdicionarProjetarAbas(
                    new MensagemWhatsappModeloAbaViewModel(
                            new MensagemWhatsappViewModel(Dto)
                        )
                );
        }
    }
}
