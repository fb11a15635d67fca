/*
 * Declares the taxable unit-of-measure field as a combo-box entity field. It uses the same
 * UnidadeMedidaDto item type as the plain unit field but is keyed by the UnidadeMedidaTributavel
 * option.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida;
using CamposAlteracoesRapidas = MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos
{
    public class CampoUnidadeMedidaTributavel : CampoEntityComboBox
    {
        #region Construtores

        /// <summary>
        /// Passes the option's value, its description and the caller's items to the base.
        /// </summary>
        public CampoUnidadeMedidaTributavel(IEnumerable<UnidadeMedidaDto> itens)
            : base((int)CamposAlteracoesRapidas.UnidadeMedidaTributavel,
            HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.UnidadeMedidaTributavel), itens)
        { }

        #endregion
    }
}
