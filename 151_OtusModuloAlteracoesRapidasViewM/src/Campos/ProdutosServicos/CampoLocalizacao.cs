/*
 * Declares an optional entity field for the product location. Selecting from LocalizacaoListaView
 * fills Informacao with the location's ToText and Referencia with its Id.
 */
using MelriRa.Application.Main.Dto.Cadastros.Localizacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;
public class CampoLocalizacao() : CampoEntity(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.Localizacao,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.Localizacao),
    isObrigatorio: false)
{
    /// <summary>
    /// Expression-bodied, so a new parameter and callback are created on every read. The callback
    /// captures this field, so a completed selection updates the instance whose property was read.
    /// </summary>
    public override ISelecaoCommandParameter CommandParameter => new SelecaoCommandParameter<LocalizacaoDto>("LocalizacaoListaView", (dto) =>
                                                                                {
                                                                                    Informacao = dto.ToText;
                                                                                    Referencia = dto.Id;
                                                                                }, true);
}
