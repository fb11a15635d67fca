/*
 * Writes the delivery-person role, which has no fields of its own, into the PessoaDto, where
 * selection alone decides between an empty DTO and the null-object DTO.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposFisica
{
    public class EntregadorViewModel : TipoCadastro<EntregadorDto, EntregadorDtoNull>
    {
        #region Construtores

        public EntregadorViewModel(EntregadorDto dto)
            : base(dto)
        {

        }

        #endregion

        #region Métodos

        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoa = dto as PessoaDto;
            if (pessoa == null)
                return;

            // The cast gives both branches of the conditional the same DTO type.
            pessoa.Fisica.Entregador = Selecionado ? new EntregadorDto() : (EntregadorDto)new EntregadorDtoNull();
        }

        #endregion
    }
}
