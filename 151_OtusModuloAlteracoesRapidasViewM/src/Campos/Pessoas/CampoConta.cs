/*
 * Combo-box field for OpcaoCampoAlteracaoRapida.Conta whose items are ContaDto entries. The Id of
 * the selected entry becomes the Referencia sent. The label comes from
 * HelperEnum.RetornarDescricao.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.Pessoas
{
    public class CampoConta : CampoEntityComboBox
    {
        public CampoConta(IEnumerable<ContaDto> itens) : base((int)OpcaoCampoAlteracaoRapida.Conta,
                                            HelperEnum.RetornarDescricao(OpcaoCampoAlteracaoRapida.Conta),
                                            itens)
        { }
    }
}
