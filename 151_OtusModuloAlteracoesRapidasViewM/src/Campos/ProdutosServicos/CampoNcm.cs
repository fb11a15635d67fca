/*
 * Declares a locked value-object field for the NCM code. Selecting in NCMListaView stores the
 * record's Codigo as Informacao and its ToText as ToText.
 */
using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoNcm() : CampoValueObject(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.Ncm,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.Ncm),
    isBloqueado: true)
{
    /// <summary>
    /// Uses the same NCMNBSDto type as the NBS field, but opens the NCM list view instead.
    /// </summary>
    public override ISelecaoCommandParameter CommandParameter => new SelecaoCommandParameter<NCMNBSDto>("NCMListaView", (dto) =>
    {
        Informacao = dto.Codigo;
        ToText = dto.ToText;
    }, true);

}
