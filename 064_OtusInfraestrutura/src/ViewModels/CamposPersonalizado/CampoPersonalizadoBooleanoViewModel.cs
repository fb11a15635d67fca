using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Infrastructure.Crosscutting.Resource.ModuloGeral;
using DevExpress.Mvvm;

namespace Otus.Infraestrutura.ViewModels.CamposPersonalizado
{
    public class CampoPersonalizadoBooleanoViewModel : CampoPersonalizadoViewModel
    {
        public CampoPersonalizadoBooleanoViewModel(CampoPersonalizadoDto dto) : base(dto)
        {
            
        }


        /// <summary>
        /// Proprieda booleana que será preenchido se o campo personalizado for do tipo booleano 
        /// </summary>
        public bool Valor {
            get { return GetProperty(() => Valor); }
            // The dto is written only after SetProperty sees a changed value. Assigning the same
            // value leaves the dto as it is.
            set { SetProperty(() => Valor, value, () => { Dto.ValorBooleano = Valor; }); }
        }

        /// <summary>
        /// Converte o dto na versão viewmodel.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            // Assigning through the property also writes back to the dto when the value differs.
            Valor = Dto.ValorBooleano;
        }
    }
}
