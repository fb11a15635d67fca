/*
 * Declares a free-text field for the CodigoBeneficioCreditoPresumido option. Its id and its
 * description both come from the same enum member.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoCodigoBeneficioCreditoPresumido() : CampoTexto(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.CodigoBeneficioCreditoPresumido,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.CodigoBeneficioCreditoPresumido));
