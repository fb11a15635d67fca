/*
 * Object view model variant without a serial. On update it writes Veiculo as false and clears
 * Serial before the base copies the rest. It is always valid, and projection copies nothing from
 * the DTO.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;

namespace Otus.Modulo.Objetos.ViewModels
{
    public class ObjetoOutroViewModel : ObjetoBase
    {
        public ObjetoOutroViewModel(ObjetoDto dto)
            : base(dto)
        { }

        #region Propriedades

        public bool Veiculo
        {
            get { return false; }
        }

        #endregion Propriedades

        #region Métodos

        public override void ProjectedAsViewModel()
        { }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any DTO that is not an ObjetoDto is left untouched.
            var objetoDto = dto as ObjetoDto;

            if (objetoDto == null)
                return;

            objetoDto.Veiculo = Veiculo;
            // Serial is cleared so that no serial from an earlier variant stays on the DTO.
            objetoDto.Serial = string.Empty;

            base.AtualizarDto(ref objetoDto);
        }
        #endregion Métodos

        public override bool Valido
        {
            get
            {
                // The variant has no required fields, so validation always passes.
                return true;
            }
        }
    }
}
