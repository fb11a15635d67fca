/*
 * List screen for composition assemblies, which keeps its Itens in step with the edit form and
 * offers a bulk cost-price update. The base class gets ComposicaoFichaAtualizarView's type name as
 * the edit screen. A ComposicaoMontagemDto that navigation brings back is passed to
 * Itens.Atualizar. The bulk command asks for confirmation, calls the service behind a loader, and
 * navigates to the price-formation view with the result.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Entradas.Composicoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.Composicoes.Views;
using Prism.Regions;
using System;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.Composicoes.ViewModels
{
    public class ComposicaoListaViewModel : ListaEntityAtualizar<ComposicaoMontagemDto, IComposicaoModuleService, ComposicaoViewModel, MontagemComposicao>
    {
        /// <summary>
        /// The edit view is named by its type name, the same name under which ComposicaoModulo
        /// registers it for navigation.
        /// </summary>
        public ComposicaoListaViewModel(ISessao sessao, IWService service, IEntityAtivos<ComposicaoMontagemDto, IComposicaoModuleService> ativos)  : base(sessao, service, typeof(ComposicaoFichaAtualizarView).Name, ativos)
        {
            ParametroInformado += OnParametroInformado;
            AtualizarPrecoCustoTodasComposicaoCommand = new AsyncCommand(AtualizarPrecoCustoTodasComposicao);
        }

        private async System.Threading.Tasks.Task AtualizarPrecoCustoTodasComposicao()
        {
            // Any answer other than Yes ends the command before the loader is shown, so there is
            // nothing to hide.
            if (DialogoFactory.MostrarDialogoSimNao("Esse processo irá atualizar o preço de custo de todas as composições. Continuar?") != MessageBoxResult.Yes)
                return;
            LoaderProcessoService.MostrarLoader("Processando...");
            try
            {
                var dto = await DadosSistema.GetService().Canal((IComposicaoModuleService service) => service.AtualizarPrecoCustoTodasComposicao());
                var dtoAssert = dto;
                // A result of exactly the null-object type means there is nothing to show, so no
                // navigation happens; the finally block still hides the loader.
                if (dtoAssert.IsExactlyObject<FormacaoPrecovendaDtoNull>())
                    return;
                // "dto" is the key that ComposicaoFormacaoPrecoVendaFichaViewModel reads in its
                // handler; "ID" carries a new Guid on each run.
                var navegadorParametro = new NavigationParameters { { "ID", Guid.NewGuid().ToString() }, { "dto", dtoAssert } };
                NavigationService.Region.RequestNavigate(typeof(ComposicaoFormacaoPrecoVendaView).Name, (NavigationResult result) => { }, navegadorParametro);
            }
            catch (Exception ex)
            {
                // Service or navigation failures are reported to the user, and the loader is still
                // hidden afterwards.
                HelperException.ShowLastException(ex);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        private void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The DTO is looked up under its own type name; a value of any other type reaches
            // Itens.Atualizar as null.
            ProcessarParametroInformadoDto(navigationParameters[typeof(ComposicaoMontagemDto).Name] as ComposicaoMontagemDto);
        }

        /// <summary>
        /// Esse método irá receber uma entidade que veio de uma outra tela (Ficha)
        /// Em uma lista, pode adicionar, desativar e atualizar uma informação
        /// Logo, a partir da entidade desse parâmetro, será realizado a ação
        /// </summary>
        private void ProcessarParametroInformadoDto(ComposicaoMontagemDto dto)
        {
            Itens.Atualizar(dto);
        }

        public override void Dispose()
        {
            ParametroInformado -= OnParametroInformado;
            base.Dispose();
        }

        public ICommand AtualizarPrecoCustoTodasComposicaoCommand { get; set; }
    }
}
