/*
 * Declares a decimal field for the Comissao option, taking its int id and label from that enum
 * member through HelperEnum.RetornarDescricao.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoComissao() : CampoDecimal(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.Comissao,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.Comissao));
