/*
 * Consumer search variant bound to PainelBuscaRecebimento through the generic base; it only
 * forwards its dependencies.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelBuscaConsumidorRecebimento : PainelBuscaConsumidorGenerico<PainelBuscaRecebimento>
    {
        public PainelBuscaConsumidorRecebimento() { }

        /// <summary>
        /// Unlike PainelBuscaConsumidor, this constructor takes no session service, only the
        /// emitter, service, person repository and selector.
        /// </summary>
        public PainelBuscaConsumidorRecebimento(IEmissorService emissorService, MelriRa.Infrastructure.Crosscutting.Interfaces.IWService service, IPessoaRepositoryRead pessoaRepositoryRead, Seletor<IPainel> seletor) : base(emissorService, service, pessoaRepositoryRead, seletor)
        {
        }
    }
}
