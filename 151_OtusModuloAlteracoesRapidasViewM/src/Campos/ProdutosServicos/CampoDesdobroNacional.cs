/*
 * Declares an integer field for the DesdobroNacional option. Its id is the member's int value and
 * its label is the HelperEnum description.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;
public class CampoDesdobroNacional() : CampoInteiro(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.DesdobroNacional,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.DesdobroNacional));
