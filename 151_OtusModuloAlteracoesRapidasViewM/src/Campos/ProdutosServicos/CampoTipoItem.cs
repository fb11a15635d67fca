/*
 * Declares the item-type field as a code/description list field bound to the TipoItem option. The
 * options are supplied by the caller.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto;
using CamposAlteracoesRapidas = MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos
{
    public class CampoTipoItem : CampoListaCodigoDescricao
    {
        #region Construtores

        /// <summary>
        /// Forwards the enum value, its description and the given items to the base.
        /// </summary>
        public CampoTipoItem(IEnumerable<CodigoDescricaoDto> itens)
            : base((int)CamposAlteracoesRapidas.TipoItem,
            HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.TipoItem), itens)
        { }

        #endregion
    }
}
