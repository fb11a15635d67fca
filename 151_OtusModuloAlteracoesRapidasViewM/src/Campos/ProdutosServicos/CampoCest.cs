/*
 * Declares a masked text field for the Cest option with the mask 00.000.00. It takes its id and
 * label from that enum member, as the other fields do.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;


namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoCest() : CampoTextoMascara(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.Cest,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.Cest),
    mascara: "00.000.00");
