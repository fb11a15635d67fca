/*
 * Declares a boolean field for the SistematicaAtacadista option. Its id is the member's int value
 * and its label is the member's description.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoSistematicaAtacadista() : CampoBoolean(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.SistematicaAtacadista,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.SistematicaAtacadista));
