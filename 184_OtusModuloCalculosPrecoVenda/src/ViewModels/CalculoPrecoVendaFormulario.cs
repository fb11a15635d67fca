/*
 * Form for one AlteracaoPrecoDto. The constructor wraps the base's Dto in a
 * CalculoPrecoVendaViewModel and adds it as the form's only tab.
 */
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.CalculosPrecoVenda.ViewModels
{
    public class CalculoPrecoVendaFormulario : FormularioEntity<AlteracaoPrecoDto>
    {
        public CalculoPrecoVendaFormulario(AlteracaoPrecoDto dto)
            : base(dto)
        {
            var calculoPrecoVendaViewModel = new CalculoPrecoVendaViewModel(Dto);
            AdicionarProjetarAbas(
                new CalculoPrecoVendaAbaViewModel(calculoPrecoVendaViewModel)
            );            
        }
    }
}
