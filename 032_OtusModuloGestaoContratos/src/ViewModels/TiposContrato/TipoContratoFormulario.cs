/*
 * Form for a single TipoContratoDto: the DTO goes to FormularioEntity, then one tab is built
 * around a TipoContratoViewModel over that Dto.
 */
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoContratos.ViewModels.TiposContrato
{
    public class TipoContratoFormulario : FormularioEntity<TipoContratoDto>
    {
        public TipoContratoFormulario(TipoContratoDto dto)
            : base(dto)
        {
            // Runs after base(dto), so the base already holds the DTO when the tab reads Dto.
            CriarAbas();
        }

        private void CriarAbas()
        {
            AdicionarProjetarAbas(new TipoContratoAbaViewModel(new TipoContratoViewModel(Dto)));
        }
    }
}
