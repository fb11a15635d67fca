/*
 * Writes the prescriber role into the PessoaDto. Having no fields of its own, a selected role
 * becomes an empty PrescritorDto and an unselected one becomes the null-object DTO.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposFisica
{
    public class PrescritorViewModel : TipoCadastro<PrescritorDto, PrescritorDtoNull>
    {
        #region Construtores

        public PrescritorViewModel(PrescritorDto dto)
            : base(dto)
        {

        }

        #endregion

        #region Métodos

        public override void AtualizarDto<T>(ref T dto)
        {
            // Input that is not a PessoaDto returns without change.
            var pessoa = dto as PessoaDto;
            if (pessoa == null)
                return;

            pessoa.Fisica.Prescritor = Selecionado ? new PrescritorDto() : (PrescritorDto)new PrescritorDtoNull();
        }

        #endregion
    }
}
