/*
 * Declares a locked value-object field for the IBS/CBS operation indicator. It cannot be removed.
 * A pick from its list view stores the code as Informacao and the record's ToText as the field's
 * ToText.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.IndicadoresOperacaoIbsCbs;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoIndicadorOperacaoIbsCbs() : CampoValueObject(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.IndicadorOperacaoIbsCbs,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.IndicadorOperacaoIbsCbs),
    isBloqueado: true)
{
    /// <summary>
    /// Returns false for every instance, so whatever the base class does with PodeRemover always
    /// sees removal as not allowed.
    /// </summary>
    protected override bool PodeRemover() => false;
    public override ISelecaoCommandParameter CommandParameter => new SelecaoCommandParameter<IndicadorOperacaoIbsCbsDto>("IndicadorOperacaoIbsCbsListaView", (dto) =>
    {
        // Codigo goes through ToString before it is stored as Informacao, whereas the NBS and NCM
        // fields assign their Codigo directly.
        Informacao = dto.Codigo.ToString();
        ToText = dto.ToText;
    }, true);

}
