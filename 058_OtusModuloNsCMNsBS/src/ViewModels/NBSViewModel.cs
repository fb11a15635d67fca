/*
 * Edits the NBS-specific field AliquotaMunicipal of an NCMNBSDto shared with the other tabs of the
 * form. Values are loaded from Dto.Nbs and written back through the setter's callback.
 */
namespace Otus.Modulo.NsCMNsBS.ViewModels
{
    using System.ComponentModel.DataAnnotations;
    using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
    using Infraestrutura.ViewModels;

    public class NBSViewModel : ViewModelHybridObject<NCMNBSDto>
    {
        public NBSViewModel(NCMNBSDto dto) : base(dto)
        {
        }

        #region propriedades

        /// <summary>
        /// Propriedade Aliquota Municipal
        /// </summary>
        public decimal AliquotaMunicipal
        {
            get => GetProperty(() => AliquotaMunicipal);
            // The callback given to SetProperty copies the new value into Dto.Nbs, so the shared
            // DTO follows each edit.
            set => SetProperty(() => AliquotaMunicipal, value, AtualizarDtoAliquotaMunicipal);
        }
        #endregion

        #region Metodos

        public override void AtualizarDto<T>(ref T dto)
        {
            // Acts only when the given dto is an NBSDto. Any other type returns without a change.
            if(!(dto is NBSDto nbsDto))
                return;
            nbsDto.AliquotaMunicipal = AliquotaMunicipal;
        }

        public override void ProjectedAsViewModel()
        {
            // Reads from the nested Nbs object, so Dto.Nbs must be set before projection.
            AliquotaMunicipal = Dto.Nbs.AliquotaMunicipal;
        }

        public override bool Valido => true;

        private void AtualizarDtoAliquotaMunicipal()
        {
            Dto.Nbs.AliquotaMunicipal = AliquotaMunicipal;
        }

        #endregion Metodos
    }
}
