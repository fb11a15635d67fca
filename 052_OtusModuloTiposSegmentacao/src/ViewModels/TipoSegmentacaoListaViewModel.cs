/*
 * List screen for segmentation types that adds an "other information" action to the generic list
 * base. The base gets the add and update views' type names as navigation targets, along with the
 * active and inactive item sources. The command needs the permission check for both administrator
 * types and a valid, active selected item. Running it fetches extra data for that item through a
 * service channel, then opens the other-information view with a view model built from the result
 * and the selected DTO.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.TiposSegmentacao.Views;
using Otus.Modulo.TiposSegmentacao.Views.OutrasInformacoes;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.TiposSegmentacao.ViewModels.OutrasInformacoes;
using Prism.Regions;

#pragma warning disable 4014

namespace Otus.Modulo.TiposSegmentacao.ViewModels
{
    public class TipoSegmentacaoListaViewModel :
        ListaEntity<TipoSegmentacaoDto, TipoSegmentacaoViewModel, ITipoSegmentacaoModuleService, TipoSegmentacao>
    {

        public TipoSegmentacaoListaViewModel(ISessao sessao,
            IEntityAtivos<TipoSegmentacaoDto, ITipoSegmentacaoModuleService> ativos,
            IEntityInativos<TipoSegmentacaoDto, ITipoSegmentacaoModuleService> inativos
            )
            : base(sessao, typeof(TipoSegmentacaoFichaAdicionarView).Name,
                typeof(TipoSegmentacaoFichaAtualizarView).Name, ativos, inativos)

        {
            // The predicate keeps the action from starting without a qualifying selection and
            // permission.
            OutrasInformacoesCommand = new AsyncCommand(ObterOutrasInformacoes, PodeObterOutrasInformacoes);
        }

       

        private bool PodeObterOutrasInformacoes()
        {
            // The checks are joined with short-circuit &&, so Itens.Selecionado.Dto is read only
            // after the null and validity checks pass.
            return DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) &&
                Itens.IsNotNull() && Itens.SelecionadoValido && Itens.Selecionado.Dto.Ativo;
        }

        private async Task ObterOutrasInformacoes()
        {
            // The loader is shown before the remote call and hidden in the continuation, for both
            // success and failure.
            LoaderProcessoService.MostrarLoader("Outras informações");
            // The awaited task is the continuation, so the method finishes only after the
            // continuation's body has run.
            await
                DadosSistema.GetService()
                    .Canal<ITipoSegmentacaoOutrasInformacoesModuleService,
                        Task<TipoSegmentacaoOutrasInformacoesDto>>(
                        service => service.ObterOutrasInformacoes(Itens.Selecionado.Dto.Id))
                    .ContinueWith(task =>
                    {
                        // The loader is hidden before switching threads, so it also disappears
                        // when the call faulted.
                        LoaderProcessoService.EsconderLoader();
                        // The error dialog and the navigation both go through
                        // ThreadPrincipal.Executar.
                        ThreadPrincipal.Executar(() =>
                        {
                            // Reading task.Result on a faulted task would rethrow, so the method
                            // shows the error and returns before navigating.
                            if (task.IsFaulted)
                            {
                                HelperException.ShowLastException(task.Exception, GeneroMensagemValidacao.EstaRegistro);
                                return;
                            }

                            // The parameter key is the other-information view model's type name.
                            // Itens.Selecionado is read again here, after the call completes,
                            // rather than captured before it.
                            Navegar(typeof(TiposSegmentacaoOutrasInformacoesFichaView).Name, navigationResult =>
                            {
                            }, new NavigationParameters
                            {
                                {
                                    typeof(TiposSegmentacaoOutrasInformacoesViewModel).Name,
                                    new TiposSegmentacaoOutrasInformacoesViewModel(task.Result, Itens.Selecionado.Dto)
                                }
                            });
                        });
                    });
        }

        #region "Outra informações"

        /// <summary>
        /// Assigned once in the constructor.
        /// </summary>
        public ICommand OutrasInformacoesCommand { get; set; }

        #endregion
    }
}
