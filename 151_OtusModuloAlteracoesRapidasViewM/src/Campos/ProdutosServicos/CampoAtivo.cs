/*
 * Declares a boolean quick-change field whose id is the int value of the Ativo option and whose
 * label is the description HelperEnum gives that option.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoAtivo() : CampoBoolean(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.Ativo,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.Ativo));
