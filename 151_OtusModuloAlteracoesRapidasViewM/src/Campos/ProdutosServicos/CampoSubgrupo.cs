/*
 * Defines the subgroup field. It picks a single subgroup through the
 * ProdutoServicoSubGrupoListaView list and keeps that one record's text and Id, unlike the
 * product/service field, which keeps many Ids.
 */
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using CamposAlteracoesRapidas = MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos
{
    public class CampoSubgrupo : CampoEntity
    {
        #region Construtores

        /// <summary>
        /// Unlike the taxation fields in this folder, it passes false as the base constructor's
        /// flag.
        /// </summary>
        public CampoSubgrupo()
            : base((int)CamposAlteracoesRapidas.SubGrupo,
            HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.SubGrupo), false)
        { }

        #endregion

        #region Overrides

        public override ISelecaoCommandParameter CommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<SubGrupoDto>("ProdutoServicoSubGrupoListaView",
                   dto =>
                   {
                       // On selection, the record's ToText becomes the displayed information and
                       // its Id becomes the single Referencia.
                       Informacao = dto.ToText;
                       Referencia = dto.Id;
                   }, true);
            }
        }

        #endregion
    }
}
