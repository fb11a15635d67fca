/*
 * Declares a free-text field for the CodigoBeneficioFiscalUf option. Its id is the member's int
 * value and its label comes from HelperEnum.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoCodigoBeneficioFiscalUf() : CampoTexto(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.CodigoBeneficioFiscalUf,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.CodigoBeneficioFiscalUf));
