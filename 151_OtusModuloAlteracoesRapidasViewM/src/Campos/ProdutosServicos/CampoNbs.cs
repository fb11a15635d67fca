/*
 * Declares a locked value-object field for the NBS code that cannot be removed. Picking from
 * NBSListaView stores the NCMNBSDto's Codigo and ToText.
 */
using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoNbs() : CampoValueObject(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.Nbs,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.Nbs),
    isBloqueado: true)
{
    /// <summary>
    /// Returns false for every instance, unlike the NCM field, which shares the same DTO type but
    /// does not override PodeRemover.
    /// </summary>
    protected override bool PodeRemover() => false;
    public override ISelecaoCommandParameter CommandParameter => new SelecaoCommandParameter<NCMNBSDto>("NBSListaView", (dto) =>
    {
        Informacao = dto.Codigo;
        ToText = dto.ToText;
    }, true);

}
