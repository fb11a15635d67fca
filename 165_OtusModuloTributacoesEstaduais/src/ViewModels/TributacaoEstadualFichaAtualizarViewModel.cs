/*
 * Form view-model for updating an existing state taxation record; it binds the DTO and view-model
 * types to the state taxation module service, which it receives in its constructor.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels
{
    public class TributacaoEstadualFichaAtualizarViewModel : FichaBaseAtualizar<TributacaoEstadualDto, TributacaoEstadualViewModel, ITributacaoEstadualModuleService>
    {
        public TributacaoEstadualFichaAtualizarViewModel(IWService service) : base(service)
        {
        }
    }
}
