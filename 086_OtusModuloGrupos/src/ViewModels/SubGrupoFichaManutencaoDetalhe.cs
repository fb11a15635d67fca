/*
 * Edit row for one subgroup. Ativo, Descricao and CodigoContabil are copied from the DTO in
 * ProjectedAsViewModel and back in AtualizarDto, while Ativo is also pushed to the DTO as soon as
 * it toggles.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Grupos.ViewModels
{
    public class SubGrupoFichaManutencaoDetalhe : FichaManutencaoDetalheBase<SubGrupoDto>
    {
        public SubGrupoFichaManutencaoDetalhe(SubGrupoDto dto) : base(dto)
        {
        }

        #region [ Propriedades ]

        /// <summary>
        /// Unlike GrupoViewModel.Descricao, setting this does not touch Dto; the value reaches the
        /// DTO only through AtualizarDto.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao { get { return GetProperty(() => Descricao); } set { SetProperty(() => Descricao, value); } }

        /// <summary>
        /// Carries no Required attribute, unlike Descricao.
        /// </summary>
        public string CodigoContabil { get { return GetProperty(() => CodigoContabil); } set { SetProperty(() => CodigoContabil, value); } }

        #endregion

        #region [ Funcoes ]

        public override void AtualizarDto<T>(ref T dto)
        {
            // Non-SubGrupoDto targets are ignored; base.AtualizarDto then receives the typed
            // local, so T is SubGrupoDto there.
            if (!(dto is SubGrupoDto subGrupoDto)) return;
            AlterarStatusDto(() => subGrupoDto.Ativo = Ativo);
            AlterarStatusDto(() => subGrupoDto.Descricao = Descricao);
            AlterarStatusDto(() => subGrupoDto.CodigoContabil = CodigoContabil);
            base.AtualizarDto(ref subGrupoDto);
        }

        #endregion

        #region [ Eventos ]
        protected override void OnAtivouEvent(bool args)
        {
            // Writes Ativo to Dto before the base handler runs, so the DTO already holds the new
            // state when the base reacts.
            AlterarStatusDto(() => Dto.Ativo = Ativo);
            base.OnAtivouEvent(args);
        }


        #endregion

        #region [ Eventos ViewModel ]

        public override void ProjectedAsViewModel()
        {
            AlterarStatusViewModel(_ => Ativo = Dto.Ativo);
            AlterarStatusViewModel(_ => Descricao = Dto.Descricao);
            AlterarStatusViewModel(_ => CodigoContabil = Dto.CodigoContabil);
        }

        #endregion
    }
}
