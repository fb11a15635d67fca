/*
 * Code/description list field fixed to OpcaoCampoAlteracaoRapida.Classificacao. Its label comes
 * from HelperEnum.RetornarDescricao for that value, and the caller supplies the items.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.Pessoas
{
    public class CampoClassificacao : CampoListaCodigoDescricao
    {
        public CampoClassificacao(IEnumerable<CodigoDescricaoDto> itens) : base((int)OpcaoCampoAlteracaoRapida.Classificacao,
                                            HelperEnum.RetornarDescricao(OpcaoCampoAlteracaoRapida.Classificacao),
                                            itens)
        { }
    }
}
