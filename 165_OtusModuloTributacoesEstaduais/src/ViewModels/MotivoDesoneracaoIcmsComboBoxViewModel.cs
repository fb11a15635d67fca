/*
 * Lists the ICMS exemption reasons allowed for a given tax situation code and preselects the
 * reason whose code matches the incoming DTO. It also exposes a summary suffix and converts the
 * selection back into a DTO.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels
{
    public class MotivoDesoneracaoIcmsComboBoxViewModel : Lista<MotivoDesoneracaoICMS>
    {
        public MotivoDesoneracaoIcmsComboBoxViewModel(CodigoDescricaoDto motivoDesonetacaoIcmsDto, SituacaoTributariaDto situacaoTributariaDto)
        {
            // The choices depend on the CST passed in, so a different tax situation gives a
            // different list.
            Adicionar(MotivosDesoneracaoICMS.ObterDadosPorCst(situacaoTributariaDto.Codigo));

            Posicionar(x => x.Codigo == motivoDesonetacaoIcmsDto.Codigo);
        }

        public string Informacao
        {
            get
            {
                // No selection, or code 0, gives an empty suffix. Code 5 with description "X"
                // gives " - Mot.Deson: X".
                if (!PossuiItemSelecionado || ItemSelecionado.Codigo.Equals(0))
                    return string.Empty;

                return string.Format(" - Mot.Deson: {0}", ItemSelecionado.Descricao);
            }
        }

        public CodigoDescricaoDto Dto()
        {
            return new CodigoDescricaoDto()
            {
                Codigo = ItemSelecionado.Codigo,
                Descricao = ItemSelecionado.Descricao
            };
        }
    }
}
