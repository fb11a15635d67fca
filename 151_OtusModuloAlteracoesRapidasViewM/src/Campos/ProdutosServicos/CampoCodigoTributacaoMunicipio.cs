/*
 * Declares a free-text field for the CodigoTributacaoMunicipio option. Its id is the member's int
 * value and its label is the member's description.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoCodigoTributacaoMunicipio() : CampoTexto(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.CodigoTributacaoMunicipio,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.CodigoTributacaoMunicipio));
