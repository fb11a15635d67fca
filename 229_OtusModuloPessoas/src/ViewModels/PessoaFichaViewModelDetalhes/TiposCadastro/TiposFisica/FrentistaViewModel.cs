/*
 * Holds the attendant role's code. ProjectedAsViewModel loads the code from the DTO, and
 * AtualizarDto copies it into a new FrentistaDto on the person's Fisica section when the role is
 * selected, or sets the null-object DTO otherwise.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using System.ComponentModel.DataAnnotations;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposFisica
{
    public class FrentistaViewModel : TipoCadastro<FrentistaDto, FrentistaDtoNull>
    {
        #region Construtores

        public FrentistaViewModel(FrentistaDto dto)
            : base(dto)
        {

        }

        #endregion

        #region Propriedades

        /// <summary>
        /// With AllowEmptyStrings false, a null, empty or whitespace-only code fails this
        /// validation, for example a field left untouched.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Código' é obrigatório.")]
        public string Codigo

        {
            get { return GetProperty(() => Codigo); }
            set { SetProperty(() => Codigo, value); }
        }

        #endregion

        #region Métodos

        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoa = dto as PessoaDto;
            if (pessoa == null)
                return;

            var fisica = pessoa.Fisica;
            fisica.Frentista = Selecionado ? new FrentistaDto { Codigo = Codigo } : (FrentistaDto)new FrentistaDtoNull();
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            Codigo = Dto.Codigo;
        }
        #endregion
    }
}
