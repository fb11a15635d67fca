/*
 * Form for a disassembly order with one tab, whose view model wraps the same Dto the form was
 * built with.
 */
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.OrdensProducao.ViewModels {
    public class DesmontarFormulario : FormularioEntity<OrdemDesmontagemDto> {
        public DesmontarFormulario(OrdemDesmontagemDto dto) : base(dto) {
            AdicionarProjetarAbas(new DesmontarAbaViewModel(new DesmontarViewModel(Dto)));
        }
    }
}
