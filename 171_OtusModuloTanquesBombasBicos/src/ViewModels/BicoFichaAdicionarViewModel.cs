/*
 * Add screen for BicoDto records. All behaviour comes from FichaBaseAdicionar, configured with
 * BicoViewModel and the IBicoModuleService contract; the constructor only passes the IWService
 * through.
 */
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TanquesBombasBicos.ViewModels
{
    public class BicoFichaAdicionarViewModel : FichaBaseAdicionar<BicoDto, BicoViewModel, IBicoModuleService>
    {
        public BicoFichaAdicionarViewModel(IWService service) : base(service)
        {
        }
    }
}
