/*
 * Declares the price-label reference field as a code/description list field. It is keyed by the
 * ReferenciaPrecoEtiqueta option and labelled with that option's enum description.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto;
using CamposAlteracoesRapidas = MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos
{
    public class CampoReferenciaPrecoEtiqueta : CampoListaCodigoDescricao
    {
        #region Construtores

        /// <summary>
        /// The caller supplies the selectable items, which are forwarded to the base as given.
        /// </summary>
        public CampoReferenciaPrecoEtiqueta(IEnumerable<CodigoDescricaoDto> itens)
            : base((int)CamposAlteracoesRapidas.ReferenciaPrecoEtiqueta,
            HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.ReferenciaPrecoEtiqueta), itens)
        { }

        #endregion
    }
}
