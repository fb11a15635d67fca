/*
 * Maps the accountant role between its DTO and the form. ProjectedAsViewModel copies the panel
 * permission flag from the DTO after the base projection. AtualizarDto writes the role back into
 * the PessoaDto's Fisica section: a fresh DTO carrying that flag when the role is selected,
 * otherwise the null-object DTO, and then it runs the base update.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposFisica
{
    /// <summary>
    /// View model for the accountant role; it carries only the Zenrizo Contabil panel permission
    /// besides the selection.
    /// </summary>
    public class ContabilistaViewModel : TipoCadastro<ContabilistaDto, ContabilistaDtoNull>
    {
        #region Construtores

        public ContabilistaViewModel(ContabilistaDto dto)
            : base(dto)
        {

        }

        #endregion

        #region Propriedades

        public bool PermitirPainelZenrizoContabil
        {
            get { return GetProperty(() => PermitirPainelZenrizoContabil); }
            set { SetProperty(() => PermitirPainelZenrizoContabil, value); }
        }

        #endregion

        #region Métodos

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            PermitirPainelZenrizoContabil = Dto.PermitirPainelZenrizoContabil;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Only a PessoaDto can receive the role, so any other DTO type leaves the call with no
            // effect.
            var pessoa = dto as PessoaDto;
            if (pessoa == null)
                return;

            var fisica = pessoa.Fisica;
            fisica.Contabilista = Selecionado ? new ContabilistaDto { PermitirPainelZenrizoContabil = PermitirPainelZenrizoContabil } : (ContabilistaDto)new ContabilistaDtoNull();
            base.AtualizarDto(ref pessoa);
        }
        #endregion
    }
}
