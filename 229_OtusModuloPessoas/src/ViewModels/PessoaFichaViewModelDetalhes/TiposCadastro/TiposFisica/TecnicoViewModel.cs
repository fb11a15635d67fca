/*
 * Writes the technician role into the PessoaDto's Fisica section and then runs the base update.
 * Its goal, region, PIN, commission and calculation-base fields all come from the collaborator
 * base view model.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposFisica
{
    public class TecnicoViewModel : ColaboradorViewModel<TecnicoDto, TecnicoDtoNull>
    {
        #region Construtores

        public TecnicoViewModel(TecnicoDto dto)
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


            var fisica = pessoa.Fisica;
            fisica.Tecnico = Selecionado
                ? new TecnicoDto
                {
                    Meta = Meta,
                    RegiaoAtuacao = RegiaoAtuacao,
                    Pin = Pin,
                    PercentualComissao = PercentualComissao
                }
                : (TecnicoDto)new TecnicoDtoNull();

            // These two assignments follow the conditional, so they land on whichever object was
            // chosen, including the null-object DTO, and need Comissao and the calculation-base
            // selection to be set.
            fisica.Tecnico.Comissao = Comissao.Dto();
            fisica.Tecnico.BaseCalculoComissao = BaseCalculoComissao.ItemSelecionado.Value;

            base.AtualizarDto(ref pessoa);
        }
        #endregion
    }
}
