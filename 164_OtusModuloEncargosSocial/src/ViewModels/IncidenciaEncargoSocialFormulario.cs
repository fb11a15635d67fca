/*
 * Form for an incidência. It keeps the DTO and adds one tab, an
 * IncidenciaEncargoSocialAbaViewModel wrapping an IncidenciaEncargoSocialViewModel over that same
 * DTO.
 */
using MelriRa.Application.Main.Dto.Industrias.IncidenciasEncargoSocial;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.EncargosSocial.ViewModels
{
    public class IncidenciaEncargoSocialFormulario : FormularioEntity<IncidenciaEncargoSocialDto>
    {
        #region Public Constructors

        public IncidenciaEncargoSocialFormulario(IncidenciaEncargoSocialDto dto) : base(dto)
        {
            AdicionarProjetarAbas(new IncidenciaEncargoSocialAbaViewModel(new IncidenciaEncargoSocialViewModel(Dto)));
        }

        #endregion Public Constructors
    }
}
