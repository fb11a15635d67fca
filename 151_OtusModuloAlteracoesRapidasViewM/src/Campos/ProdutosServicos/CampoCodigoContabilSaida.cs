/*
 * Declares an unlocked value-object field for the exit accounting code. It is built like the
 * entry-code field but bound to CodigoContabilSaida.
 */
using MelriRa.Application.Main.Dto.Cadastros.PlanoContasContabeis;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoCodigoContabilSaida() : CampoValueObject(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.CodigoContabilSaida,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.CodigoContabilSaida),
    isBloqueado: false)
{
    /// <summary>
    /// Rebuilt on each read; the callback copies the account's Codigo and ToText into this field
    /// and never stores an Id.
    /// </summary>
    public override ISelecaoCommandParameter CommandParameter => new SelecaoCommandParameter<PlanoContaContabilDto>("PlanoContaContabilListaView", (dto) =>
    {
        Informacao = dto.Codigo;
        ToText = dto.ToText;
    }, true);
}
