/*
 * Form for an encargo social. It keeps the DTO and adds one tab, an EncargoSocialAbaViewModel
 * wrapping an EncargoSocialViewModel over that same DTO.
 */
using MelriRa.Application.Main.Dto.Industrias.EncargosSocial;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.EncargosSocial.ViewModels
{
    public class EncargoSocialFormulario : FormularioEntity<EncargoSocialDto>
    {
        #region Public Constructors

        public EncargoSocialFormulario(EncargoSocialDto dto) : base(dto)
        {
            AdicionarProjetarAbas(new EncargoSocialAbaViewModel(new EncargoSocialViewModel(Dto)));
        }

        #endregion Public Constructors
    }
}
