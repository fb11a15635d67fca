using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Infrastructure.Crosscutting.Resource.ModuloGeral;
using DevExpress.Mvvm;

namespace Otus.Infraestrutura.ViewModels.CamposPersonalizado
{
    public class CampoPersonalizadoNumericoViewModel : CampoPersonalizadoViewModel
    {
        public CampoPersonalizadoNumericoViewModel(CampoPersonalizadoDto dto) : base(dto)
        {
            
        }


        /// <summary>
        /// Proprieda numerica que será preenchido se o campo personalizado for do tipo decimal
        /// </summary>
        public decimal Valor {
            get { return GetProperty(() => Valor); }
            // The dto is written only when the value changes, through the SetProperty callback.
            set { SetProperty(() => Valor, value, () => { Dto.ValorNumerico = Valor; }); }
        }

        /// <summary>
        /// Converte o dto na versão viewmodel.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            // Goes through the setter, so the dto also receives the value if it differs from the
            // current one.
            Valor = Dto.ValorNumerico;
        }
        
    }
}
