/*
 * Declares a decimal field for the QuantidadeMaxima option. Its id and label are derived from that
 * one enum member.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoQuantidadeMaxima() : CampoDecimal(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.QuantidadeMaxima,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.QuantidadeMaxima));
