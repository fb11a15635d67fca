/*
 * Add form with confirmation for product lines; it ties LinhaDto, LinhaViewModel and
 * ILinhaModuleService to FichaAdicionarComConfirmacao. All behavior comes from that base, which
 * receives the service.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Linhas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Linhas
{
    public class LinhaFichaAdicionarViewModel : FichaAdicionarComConfirmacao<LinhaDto, LinhaViewModel, ILinhaModuleService>
    {
        public LinhaFichaAdicionarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
