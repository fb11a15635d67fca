/*
 * Code/description list field for OpcaoCampoAlteracaoRapida.EspeciePagamento. The caller provides
 * the items, and the label is the enum value's description from HelperEnum.RetornarDescricao.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.Pessoas
{
    public class CampoEspeciePagamento : CampoListaCodigoDescricao
    {
        public CampoEspeciePagamento(IEnumerable<CodigoDescricaoDto> itens) : base((int)OpcaoCampoAlteracaoRapida.EspeciePagamento,
                                            HelperEnum.RetornarDescricao(OpcaoCampoAlteracaoRapida.EspeciePagamento),
                                            itens)
        { }
    }
}
