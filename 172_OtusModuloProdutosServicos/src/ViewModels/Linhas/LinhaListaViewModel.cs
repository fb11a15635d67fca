/*
 * List of product lines with add, activate and deactivate actions, typed by the line DTO, view
 * model, service and the Linha module type, and fed by separate sources for active and inactive
 * records.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.ProdutosServicos.Views.Linhas;
using MelriRa.Application.Main.Dto.Cadastros.Linhas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Linhas
{
    public class LinhaListaViewModel : ListaEntityAdicionarAtivarDesativar<LinhaDto, LinhaViewModel, ILinhaModuleService, Linha>
    {
        public LinhaListaViewModel(IWService service, ISessao sessao, IEntityAtivos<LinhaDto, ILinhaModuleService> ativos, IEntityInativos<LinhaDto, ILinhaModuleService> inativos)
            : base(service, sessao, typeof(LinhaFichaAdicionarView).Name, ativos, inativos)
        {
        }
    }
}
