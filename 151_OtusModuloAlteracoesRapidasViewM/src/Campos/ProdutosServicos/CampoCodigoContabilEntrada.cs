/*
 * Declares an unlocked value-object field for the entry accounting code. Unlike the entity fields
 * it keeps no Id. A pick from the accounting-plan list stores the account's Codigo as Informacao
 * and its ToText as the field's ToText.
 */
using MelriRa.Application.Main.Dto.Cadastros.PlanoContasContabeis;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoCodigoContabilEntrada() : CampoValueObject(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.CodigoContabilEntrada,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.CodigoContabilEntrada),
    isBloqueado: false)
{ 
    /// <summary>
    /// Uses the same list view and callback as the exit-code field. Only the enum member passed to
    /// the base constructor tells the two apart.
    /// </summary>
    public override ISelecaoCommandParameter CommandParameter => new SelecaoCommandParameter<PlanoContaContabilDto>("PlanoContaContabilListaView", (dto) =>
    {
        Informacao = dto.Codigo;
        ToText = dto.ToText;
    }, true);

}
