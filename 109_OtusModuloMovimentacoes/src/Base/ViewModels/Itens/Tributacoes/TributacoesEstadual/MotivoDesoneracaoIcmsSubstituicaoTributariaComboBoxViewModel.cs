/*
 * Builds its list with the same steps as MotivoDesoneracaoIcmsComboBoxViewModel: it adds the
 * reasons for the given CST, selects the one whose code matches the incoming DTO, and Dto maps the
 * selection back to a code and description pair.
 */
namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    #region Using

    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
    using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    #endregion Using

    public class MotivoDesoneracaoIcmsSubstituicaoTributariaComboBoxViewModel : Lista<MotivoDesoneracaoICMS>
    {
        public MotivoDesoneracaoIcmsSubstituicaoTributariaComboBoxViewModel(
            CodigoDescricaoDto motivoDesonetacaoIcmsDto,
            SituacaoTributariaDto situacaoTributariaDto)
        {
            Adicionar(MotivosDesoneracaoICMS.ObterDadosPorCst(situacaoTributariaDto.Codigo));
            // Positioning must follow Adicionar because it can only pick among items already
            // added.
            Posicionar(x => x.Codigo == motivoDesonetacaoIcmsDto.Codigo);
        }

        public CodigoDescricaoDto Dto()
        {
            return new CodigoDescricaoDto { Codigo = ItemSelecionado.Codigo, Descricao = ItemSelecionado.Descricao };
        }
    }
}
