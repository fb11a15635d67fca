/*
 * Declares a free-text field for the Caracteristica option. Its id is the enum member's int value
 * and its label is that member's description.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;
public class CampoCaracteristica() : CampoTexto(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.Caracteristica,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.Caracteristica));
