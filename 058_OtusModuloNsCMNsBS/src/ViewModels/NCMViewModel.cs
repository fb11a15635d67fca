/*
 * Edits the NCM-specific fields, the state rate and the fiscal exception, inside Dto.Ncm of an
 * NCMNBSDto shared with the other tabs of the form. Values are loaded by ProjectedAsViewModel and
 * written back by each setter's callback or by AtualizarDto.
 */
namespace Otus.Modulo.NsCMNsBS.ViewModels
{
    using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
    using Infraestrutura.ViewModels;

    public class NCMViewModel : ViewModelHybridObject<NCMNBSDto>
    {
        public NCMViewModel(NCMNBSDto dto) : base(dto)
        {
        }

        #region Propriedades

        /// <summary>
        /// Propriedade Aliquota Estadual
        /// </summary>
        public decimal AliquotaEstadual
        {
            get => GetProperty(() => AliquotaEstadual);
            // The callback given to SetProperty copies the value into Dto.Ncm, so the shared DTO
            // follows each edit.
            set => SetProperty(() => AliquotaEstadual, value, AtualizarDtoAliquotaEstadual);
        }

        /// <summary>
        /// Propriedade Excecao Fiscal
        /// </summary>
        public int ExcecaoFiscal
        {
            get => GetProperty(() => ExcecaoFiscal);
            set => SetProperty(() => ExcecaoFiscal, value, AtualizarDtoExcecaoFiscal);
        }
        #endregion

        #region Metodos

        public override void AtualizarDto<T>(ref T dto)
        {
            // Acts only on an NCMNBSDto. Other types return unchanged, and the target's Ncm must
            // not be null.
            if (!(dto is NCMNBSDto ncmNbsDto))
                return;

            ncmNbsDto.Ncm.AliquotaEstadual = AliquotaEstadual;
            ncmNbsDto.Ncm.ExcecaoFiscal = ExcecaoFiscal;
        }

        public override void ProjectedAsViewModel()
        {
            // Reads from the nested Ncm object, so Dto.Ncm must be set before projection.
            AliquotaEstadual = Dto.Ncm.AliquotaEstadual;
            ExcecaoFiscal = Dto.Ncm.ExcecaoFiscal;
        }

        public override bool Valido => true;

        private void AtualizarDtoAliquotaEstadual()
        {
            Dto.Ncm.AliquotaEstadual = AliquotaEstadual;
        }

        private void AtualizarDtoExcecaoFiscal()
        {
            Dto.Ncm.ExcecaoFiscal = ExcecaoFiscal;
        }

        #endregion Metodos
    }
}
