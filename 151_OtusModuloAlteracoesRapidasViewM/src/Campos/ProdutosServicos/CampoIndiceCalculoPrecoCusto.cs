/*
 * Declares an optional entity field for the cost price calculation index. A pick from
 * CalculoPrecoCustoListaView stores the record's ToText as Informacao and its Id as Referencia.
 */
using MelriRa.Application.Main.Dto.Cadastros.CalculosPrecoCusto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoIndiceCalculoPrecoCusto() : CampoEntity(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.IndiceCalculoPrecoCusto,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.IndiceCalculoPrecoCusto),
    isObrigatorio: false)
{   
    /// <summary>
    /// A fresh parameter is built on each read, and its callback writes into this field instance.
    /// </summary>
    public override ISelecaoCommandParameter CommandParameter => new SelecaoCommandParameter<CalculoPrecoCustoDto>("CalculoPrecoCustoListaView", (dto) =>
    {
        Informacao = dto.ToText;
        Referencia = dto.Id;
    }, true);

}
