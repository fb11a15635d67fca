/*
 * Declares a decimal field for the PercentualLimiteDesconto option. Its id is the member's int
 * value and its label is the member's description.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoPercentualLimiteDesconto() : CampoDecimal(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.PercentualLimiteDesconto,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.PercentualLimiteDesconto));
