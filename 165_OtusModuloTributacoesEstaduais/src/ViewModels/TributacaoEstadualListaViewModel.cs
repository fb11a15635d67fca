using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Behaviors.Interfaces;
using Otus.Infraestrutura.Behaviors.Tratamentos;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.TributacoesEstaduais.Views;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels
{
    /// <summary>
    /// List screen for state taxation records. It passes the session, the service and the active
    /// and inactive sources to its base, naming the add and update views by their type names.
    /// </summary>
    public class TributacaoEstadualListaViewModel : ListaSelecaoReferencia<TributacaoEstadualDto, TributacaoEstadualViewModel, ITributacaoEstadualModuleService, TributacaoEstadual>
    {
        public TributacaoEstadualListaViewModel(ISessao sessao, IWService service, IEntityAtivos<TributacaoEstadualDto, ITributacaoEstadualModuleService> ativos, IEntityInativos<TributacaoEstadualDto, ITributacaoEstadualModuleService> inativos)
             : base(sessao, typeof(TributacaoEstadualFichaAdicionarView).Name, typeof(TributacaoEstadualFichaAtualizarView).Name, service, ativos, inativos)
        {
        }
    }
}
