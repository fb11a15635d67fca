/*
 * Add form for an IPI taxation record. All behaviour comes from FichaBaseAdicionar, bound to the
 * IPI DTO, view model and module service types.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TributacoesFederais.ViewModels.Ipi
{
    public class TributacaoIpiFichaAdicionarViewModel : FichaBaseAdicionar<TributacaoIpiDto, TributacaoIpiViewModel, ITributacaoIPIModuleService>
    {
        public TributacaoIpiFichaAdicionarViewModel(IWService service) : base(service)
        {
        }
    }
}
