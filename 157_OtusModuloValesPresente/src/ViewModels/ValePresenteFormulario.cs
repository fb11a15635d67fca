/*
 * Wraps a gift-voucher DTO as a form entity with one tab, a ValePresenteAbaViewModel built on a
 * ValePresenteViewModel of the base's Dto.
 */
using MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ValesPresente.ViewModels
{
    public class ValePresenteFormulario : FormularioEntity<ValePresenteDto>
    {
        public ValePresenteFormulario(ValePresenteDto dto)
            : base(dto)
        {
            AdicionarProjetarAbas(new[] { new ValePresenteAbaViewModel(new ValePresenteViewModel(Dto)) });
        }        
    }
}
