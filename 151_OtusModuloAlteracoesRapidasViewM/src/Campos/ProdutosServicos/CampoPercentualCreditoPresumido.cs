/*
 * Declares a decimal field for the PercentualCreditoPresumido option. Its id and label both come
 * from that single enum member.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;
public class CampoPercentualCreditoPresumido() : CampoDecimal(
    id:(int) CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.PercentualCreditoPresumido,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.PercentualCreditoPresumido));
