/*
 * Declares a boolean field for the PermiteVendaFracionada option. Its id and its label both come
 * from that enum member via HelperEnum.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoPermiteVendaFracionada() : CampoBoolean(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.PermiteVendaFracionada,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.PermiteVendaFracionada));
