/*
 * Lists the ICMS-ST exemption reasons allowed for a given tax situation code and preselects the
 * reason matching the incoming DTO. It also exposes a summary suffix and converts the selection
 * back into a DTO.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels
{
    public class MotivoDesoneracaoIcmsStComboBoxViewModel : Lista<MotivoDesoneracaoICMS>
    {
        public MotivoDesoneracaoIcmsStComboBoxViewModel(CodigoDescricaoDto motivoDesonetacaoIcmsStDto, SituacaoTributariaDto situacaoTributariaDto)
        {
            // The choices depend on the CST code passed in.
            Adicionar(MotivosDesoneracaoICMS.ObterDadosPorCst(situacaoTributariaDto.Codigo));

            Posicionar(x => x.Codigo == motivoDesonetacaoIcmsStDto.Codigo);
        }

        public string Informacao
        {
            get
            {
                // No selection, or code 0, gives an empty string. Otherwise it gives " - Mot.Deson
                // ST: " plus the description.
                if (!PossuiItemSelecionado || ItemSelecionado.Codigo.Equals( 0))
                    return string.Empty;

                return string.Format(" - Mot.Deson ST: {0}", ItemSelecionado.Descricao);
            }
        }

        public CodigoDescricaoDto Dto()
        {
            return new CodigoDescricaoDto
            {
                Codigo = ItemSelecionado.Codigo,
                Descricao = ItemSelecionado.Descricao
            };
        }
    }
}
