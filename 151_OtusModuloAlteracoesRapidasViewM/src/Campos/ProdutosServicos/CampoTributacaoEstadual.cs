/*
 * Defines the state taxation field. It is a single-selection field opened on
 * TributacaoEstadualListaView that records the chosen rule's text and Id. Its PodeRemover override
 * answers false.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using CamposAlteracoesRapidas = MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos
{
    public class CampoTributacaoEstadual : CampoEntity
    {
        #region Construtores

        public CampoTributacaoEstadual()
            : base((int)CamposAlteracoesRapidas.TributacaoEstadual,
            HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.TributacaoEstadual), true)
        { }

        #endregion

        #region Overrides

        /// <summary>
        /// Returns false for every instance, so anything the base class permits only when this
        /// check passes is refused for this field.
        /// </summary>
        protected override bool PodeRemover()
        {
            return false;
        }

        public override ISelecaoCommandParameter CommandParameter
        {
            get
            {
                // Each read builds a new parameter object. The callback overwrites Informacao and
                // Referencia with the chosen DTO's ToText and Id.
                return new SelecaoCommandParameter<TributacaoEstadualDto>("TributacaoEstadualListaView",
                   dto =>
                   {
                       Informacao = dto.ToText;
                       Referencia = dto.Id;
                   }, true);
            }
        }

        #endregion
    }
}
