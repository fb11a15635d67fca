/*
 * Declares a decimal field for the BaseCalculoReferenciaPrecoEtiqueta option, taking its int id
 * and its label from that enum member through HelperEnum.RetornarDescricao.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoBaseCalculoReferenciaPrecoEtiqueta() : CampoDecimal(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.BaseCalculoReferenciaPrecoEtiqueta,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.BaseCalculoReferenciaPrecoEtiqueta));
