/*
 * Record sheet for operation natures; it ties the DTO, its view model and the module service
 * contract to the generic add-with-confirmation base and passes the received service on.
 */
using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.NaturezasOperacao
{
    public class NaturezaOperacaoFichaViewModel : FichaAdicionarComConfirmacao<NaturezaOperacaoDto, NaturezaOperacaoViewModel, INaturezaOperacaoModuleService>
    {
        public NaturezaOperacaoFichaViewModel(IWService service)
            : base(service)
        {
        }
    }
}
