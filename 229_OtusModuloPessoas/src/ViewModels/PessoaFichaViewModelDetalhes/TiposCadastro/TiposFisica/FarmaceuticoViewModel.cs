/*
 * Writes the pharmacist role into the PessoaDto's Fisica section. The role carries no data, so
 * only its selection matters, giving either a new empty DTO or the null-object DTO.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposFisica
{
    public class FarmaceuticoViewModel : TipoCadastro<FarmaceuticoDto, FarmaceuticoDtoNull>
    {
        #region Construtores

        public FarmaceuticoViewModel(FarmaceuticoDto dto)
            : base(dto)
        {

        }

        #endregion

        #region Métodos

        public override void AtualizarDto<T>(ref T dto)
        {
            // Other DTO types are ignored.
            var pessoa = dto as PessoaDto;
            if (pessoa == null)
                return;

            pessoa.Fisica.Farmaceutico = Selecionado ? new FarmaceuticoDto() : (FarmaceuticoDto)new FarmaceuticoDtoNull();
        }

        #endregion
    }
}
