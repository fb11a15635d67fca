/*
 * Defines an optional entity field for tax-document adjustment records. Its id and label come from
 * the AjusteEInformacaoValorProvenienteDocumentoFiscal enum member. Its selection parameter opens
 * that record type's list view and writes the picked record back into the field.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Application.Main.Dto.Cadastros.AjustesEInformacoesValoresProvenientesDocumentoFiscal;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoAjusteEInformacaoValorProvenienteDocumentoFiscal() : CampoEntity(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.AjusteEInformacaoValorProvenienteDocumentoFiscal,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.AjusteEInformacaoValorProvenienteDocumentoFiscal),
    isObrigatorio: false)
{ 
    /// <summary>
    /// A new parameter is built on each read. Unlike most entity fields, the callback keeps the
    /// record's Codigo rather than its ToText as Informacao, and keeps its Id as Referencia.
    /// </summary>
    public override ISelecaoCommandParameter CommandParameter => new SelecaoCommandParameter<AjusteEInformacaoValorProvenienteDocumentoFiscalDto>("AjusteEInformacaoValorProvenienteDocumentoFiscalListaView", (dto) =>
    {
        Informacao = dto.Codigo;
        Referencia = dto.Id;
    }, true);
}
