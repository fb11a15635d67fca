/*
 * Fills a selectable list with the ICMS exemption reasons that ObterDadosPorCst returns for a CST
 * code, moves the selection to the reason whose code matches a given code, and returns the
 * selection as a code and description DTO.
 */
namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    #region Using

    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
    using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    #endregion Using

    public class MotivoDesoneracaoIcmsComboBoxViewModel : Lista<MotivoDesoneracaoICMS>
    {
        public MotivoDesoneracaoIcmsComboBoxViewModel(CodigoDescricaoDto motivoDesonetacaoIcmsDto, SituacaoTributariaDto situacaoTributariaDto)
        {
            Adicionar(MotivosDesoneracaoICMS.ObterDadosPorCst(situacaoTributariaDto.Codigo));
            Posicionar(x => x.Codigo == motivoDesonetacaoIcmsDto.Codigo);
        }

        public CodigoDescricaoDto Dto()
        {
            // Reads ItemSelecionado without a check, so a selection must exist before Dto is
            // called.
            return new CodigoDescricaoDto { Codigo = ItemSelecionado.Codigo, Descricao = ItemSelecionado.Descricao };
        }
    }
}
