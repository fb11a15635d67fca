/*
 * Declares an optional entity field whose values are printers. A selection from
 * ImpressoraListaView stores the printer's Descricao as Informacao and its Id as Referencia.
 */
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoAmbienteProducao() : CampoEntity(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.AmbienteProducao,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.AmbienteProducao),
    isObrigatorio: false)
{
    /// <summary>
    /// Each read of the property creates a fresh SelecaoCommandParameter whose callback captures
    /// this field instance.
    /// </summary>
    public override ISelecaoCommandParameter CommandParameter => new SelecaoCommandParameter<ImpressoraDto>("ImpressoraListaView", (dto) =>
    {
        Informacao = dto.Descricao;
        Referencia = dto.Id;
    }, true);
}
