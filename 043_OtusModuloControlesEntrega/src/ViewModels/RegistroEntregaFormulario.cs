/*
 * Form for one delivery control that builds a single registration tab around a
 * RegistroEntregaViewModel sharing the form's DTO. RegistroEntregaFichaViewModel looks up that tab
 * when saving.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ControlesEntrega.ViewModels
{
    public class RegistroEntregaFormulario : FormularioEntity<ControleEntregaDto>
    {
        public RegistroEntregaFormulario(ControleEntregaDto dto) : base(dto)
        {
            CriarAbas();
        }
        private void CriarAbas()
        {
            AdicionarProjetarAbas(new RegistroEntregaAbaViewModel(
                new RegistroEntregaViewModel(Dto)
                )
            );
        }
    }
}
