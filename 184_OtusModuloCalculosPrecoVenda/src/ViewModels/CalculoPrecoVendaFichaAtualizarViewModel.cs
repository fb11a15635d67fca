/*
 * View model for the update form. It only closes the generic FichaBaseAtualizar over
 * AlteracaoPrecoDto, CalculoPrecoVendaViewModel and IAlteracaoPrecoModuleService, and passes the
 * service straight to the base.
 */
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.CalculosPrecoVenda.ViewModels
{
    public class CalculoPrecoVendaFichaAtualizarViewModel:
        FichaBaseAtualizar<AlteracaoPrecoDto, CalculoPrecoVendaViewModel, IAlteracaoPrecoModuleService>
    {
        public CalculoPrecoVendaFichaAtualizarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
