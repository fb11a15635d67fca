/*
 * Declares the unit-of-measure field as a combo-box entity field keyed by the UnidadeMedida
 * option. The caller provides the UnidadeMedidaDto items to choose from.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida;
using CamposAlteracoesRapidas = MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos
{
    public class CampoUnidadeMedida : CampoEntityComboBox
    {
        #region Construtores

        /// <summary>
        /// The items are handed to the base as given, together with the option's value and
        /// description.
        /// </summary>
        public CampoUnidadeMedida(IEnumerable<UnidadeMedidaDto> itens)
            : base((int)CamposAlteracoesRapidas.UnidadeMedida,
                  HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.UnidadeMedida), itens)
        { }

        #endregion
    }
}
