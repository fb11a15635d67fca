/*
 * Room-map entry for a room waiting for maintenance. It inherits all state from QuartoViewModel
 * and adds Cor, read on each access from SituacoesQuartos for AguardandoManutencao.
 */
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Model.Hospedagens;

namespace Otus.Modulo.Hospedagens.ViewModels.MapaQuartos
{
    public class QuartoAguardandoManutencaoViewModel : QuartoViewModel
    {
        public QuartoAguardandoManutencaoViewModel(int numero, string descricaoAgrupamento, HospedagemDto hospedagem)
            : base(numero, descricaoAgrupamento, hospedagem)
        {

        }

        public string Cor
        {
            get { return SituacoesQuartos.ObterPorCodigo((int)EnumSituacoesQuartos.AguardandoManutencao).Cor; }
        }
    }
}
