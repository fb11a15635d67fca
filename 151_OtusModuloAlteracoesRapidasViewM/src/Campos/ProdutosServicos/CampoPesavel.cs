/*
 * Declares a boolean field for the Pesavel option, taking its int id and label from that enum
 * member.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoPesavel() : CampoBoolean(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.Pesavel,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.Pesavel));
