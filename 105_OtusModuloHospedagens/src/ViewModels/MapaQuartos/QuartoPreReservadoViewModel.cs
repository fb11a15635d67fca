/*
 * Room-map entry for a pre-reserved room. It inherits everything from QuartoViewModel and adds
 * Cor, fetched on each read from SituacoesQuartos for PreReservado.
 */
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Model.Hospedagens;

namespace Otus.Modulo.Hospedagens.ViewModels.MapaQuartos
{
    public class QuartoPreReservadoViewModel : QuartoViewModel
    {
        public QuartoPreReservadoViewModel(int numero, string descricaoAgrupamento, HospedagemDto hospedagem)
            : base(numero, descricaoAgrupamento, hospedagem)
        {

        }

        public string Cor
        {
            get { return SituacoesQuartos.ObterPorCodigo((int)EnumSituacoesQuartos.PreReservado).Cor; }
        }
    }
}
