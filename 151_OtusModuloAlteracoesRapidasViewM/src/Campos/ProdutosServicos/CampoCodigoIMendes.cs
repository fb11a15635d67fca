/*
 * Declares a free-text field for the CodigoIMendes option, with its id and label derived from that
 * enum member through HelperEnum.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoCodigoIMendes() : CampoTexto(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.CodigoIMendes,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.CodigoIMendes));
