using System;
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Infrastructure.Crosscutting.Resource.ModuloGeral;

namespace Otus.Infraestrutura.ViewModels.CamposPersonalizado
{
    public class CampoPersonalizadoDataHoraViewModel : CampoPersonalizadoViewModel
    {
        public CampoPersonalizadoDataHoraViewModel(CampoPersonalizadoDto dto) : base(dto)
        {
            
        }

        /// <summary>
        /// Proprieda data hora que será preenchido se o campo personalizado for do tipo Data Hora
        /// </summary>
        public DateTime? Valor {
            get { return GetProperty(() => Valor); }
            // A cleared date is stored as DateTime.MinValue because the dto field cannot be null.
            set { SetProperty(() => Valor, value, () => { Dto.ValorDataHora = value ?? DateTime.MinValue; }); }
        }

        /// <summary>
        /// Converte o dto na versão viewmodel.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            // DateTime.MinValue in the dto means no date, so it is shown as empty rather than year
            // 1.
            Valor = Dto.ValorDataHora != DateTime.MinValue ? Dto.ValorDataHora : (DateTime?)null;
        }
    }
}
