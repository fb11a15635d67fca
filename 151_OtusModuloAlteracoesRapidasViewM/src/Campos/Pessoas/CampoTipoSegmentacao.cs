/*
 * Entity field for OpcaoCampoAlteracaoRapida.TipoSegmentacao, chosen through a selection parameter
 * that names TipoSegmentacaoListaView.
 */
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.Pessoas
{
    public class CampoTipoSegmentacao : CampoEntity
    {
        public CampoTipoSegmentacao() : base((int)OpcaoCampoAlteracaoRapida.TipoSegmentacao,
                                            HelperEnum.RetornarDescricao(OpcaoCampoAlteracaoRapida.TipoSegmentacao))
        { }

        /// <summary>
        /// Each read builds a new parameter. Its callback copies the chosen TipoSegmentacaoDto's
        /// ToText into Informacao and its Id into Referencia. Referencia is what ObterDto sends,
        /// and RemoverCommand is enabled only when both values are non-empty.
        /// </summary>
        public override ISelecaoCommandParameter CommandParameter =>
           new SelecaoCommandParameter<TipoSegmentacaoDto>(
               "TipoSegmentacaoListaView",
               dto =>
               {
                   Informacao = dto.ToText;
                   Referencia = dto.Id;
               },
               true);
    }
}
