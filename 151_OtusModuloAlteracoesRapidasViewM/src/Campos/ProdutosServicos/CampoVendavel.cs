/*
 * Declares a boolean field for the Vendavel option, taking its int id and label from that enum
 * member.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoVendavel() : CampoBoolean(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.Vendavel,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.Vendavel));
