/*
 * List field bound to OpcaoCampoAlteracaoRapida.IndicadorOperacao. It forwards the caller's
 * code/description items to the base list and labels itself with that enum value's description.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.Pessoas
{
    public class CampoIndicadorOperacao : CampoListaCodigoDescricao
    {
        public CampoIndicadorOperacao(IEnumerable<CodigoDescricaoDto> itens) : base((int)OpcaoCampoAlteracaoRapida.IndicadorOperacao,
                                            HelperEnum.RetornarDescricao(OpcaoCampoAlteracaoRapida.IndicadorOperacao),
                                            itens)
        { }
    }
}
