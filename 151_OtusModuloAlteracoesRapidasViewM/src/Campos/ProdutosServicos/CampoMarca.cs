/*
 * Declares an optional entity field for the brand. A pick from MarcaListaView copies the brand's
 * ToText into Informacao and its Id into Referencia.
 */
using MelriRa.Application.Main.Dto.Cadastros.Marcas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoMarca() : CampoEntity(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.Marca,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.Marca),
    isObrigatorio: false)
{
    /// <summary>
    /// Built anew on each read; the callback sets the visible text and the key together.
    /// </summary>
    public override ISelecaoCommandParameter CommandParameter => new SelecaoCommandParameter<MarcaDto>("MarcaListaView", (dto) =>
    {
        Informacao = dto.ToText;
        Referencia = dto.Id;
    }, true);

}
