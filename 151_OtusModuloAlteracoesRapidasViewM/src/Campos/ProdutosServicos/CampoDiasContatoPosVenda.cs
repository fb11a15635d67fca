/*
 * Declares an integer field for the DiasContatoPosVenda option, with its id and label both derived
 * from that enum member.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoDiasContatoPosVenda() : CampoInteiro(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.DiasContatoPosVenda,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.DiasContatoPosVenda));
