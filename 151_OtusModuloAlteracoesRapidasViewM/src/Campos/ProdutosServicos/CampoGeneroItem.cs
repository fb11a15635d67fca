/*
 * Declares a code-and-description selection field for the item genre. Picking a record in
 * GeneroItemListaView sets the field's selected object, instead of the separate Informacao and
 * Referencia values the entity fields use.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.GenerosItem;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoGeneroItem() : CampoSelecaoCodigoDescricao(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.GeneroItem,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.GeneroItem))
{ 
    public override ISelecaoCommandParameter CommandParameter => new SelecaoCommandParameter<GeneroItemDto>("GeneroItemListaView", (dto) =>
    {
        // A new CodigoDescricaoDto is built from the chosen GeneroItemDto, so the field holds only
        // the Codigo and Descricao and never the list's own object.
        ObjetoSelecionado = new CodigoDescricaoDto()
        {
            Codigo = dto.Codigo,
            Descricao = dto.Descricao
        };
    }, true);
}
