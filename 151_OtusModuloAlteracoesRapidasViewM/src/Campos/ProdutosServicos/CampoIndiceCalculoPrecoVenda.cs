/*
 * Declares an optional entity field for the sale price calculation index. It opens
 * CalculoPrecoVendaListaView but types the selection as AlteracaoPrecoDto, storing its ToText and
 * Id.
 */
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoIndiceCalculoPrecoVenda() : CampoEntity(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.IndiceCalculoPrecoVenda,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.IndiceCalculoPrecoVenda),
    isObrigatorio: false)
{
    /// <summary>
    /// The generic type here is AlteracaoPrecoDto, so the record returned by the view has to be of
    /// that type for the callback to receive it.
    /// </summary>
    public override ISelecaoCommandParameter CommandParameter => new SelecaoCommandParameter<AlteracaoPrecoDto>("CalculoPrecoVendaListaView", (dto) =>
    {
        Informacao = dto.ToText;
        Referencia = dto.Id;
    }, true);

}
