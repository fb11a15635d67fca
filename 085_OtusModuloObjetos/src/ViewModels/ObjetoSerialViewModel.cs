/*
 * Object view model variant that carries a required serial. ProjectedAsViewModel copies Serial
 * from the DTO into the bound property. AtualizarDto writes it back with Veiculo set to false
 * before the base update. The Required attribute rejects a null or empty serial.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using System.ComponentModel.DataAnnotations;

namespace Otus.Modulo.Objetos.ViewModels
{
    public class ObjetoSerialViewModel : ObjetoBase
    {
        public ObjetoSerialViewModel(ObjetoDto dto)
        	: base(dto)
        { }

        #region Propriedades

		public bool Veiculo
        {
            get { return false; }
        }
    
	    /// <summary>
	    /// AllowEmptyStrings = false makes an empty string fail validation, as null does.
	    /// </summary>
	    [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Serial' é obrigatório.")]
        public string Serial
        {
            get { return GetProperty(() => Serial); }
            set { SetProperty(() => Serial, value); }
        }

        #endregion Propriedades

        #region Métodos

        public override void ProjectedAsViewModel()
        {
            Serial = Dto.Serial;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any DTO that is not an ObjetoDto is left untouched.
            var objetoDto = dto as ObjetoDto;

            if (objetoDto == null)
                return;
            
            objetoDto.Veiculo = Veiculo;
            objetoDto.Serial = Serial;

            base.AtualizarDto(ref objetoDto);
        }

        #endregion Métodos
    }
}
