/*
 * Top-level view model of the movements screen, holding its form and the server calls the form's
 * tabs use. Given a single movement, it builds a one-record form at once. Given the service, print
 * and process dependencies, the form is built later by CriarFormulario, which passes it the four
 * private fetch methods as delegates. Each fetch method queues a service call on the process
 * executor. On completion it either passes the results to the tab's callback or shows the error
 * message in a dialog.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.GestaoEmpresarial.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.MovimentacoesDetalhesViewModel
{
    public class MovimentacoesViewModel : ViewModelValidationBase, IViewModelGestaoEmpresarial
    {
        private readonly IWService _service;
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;
        private readonly IExecutarProcessoService _executarProcessoService;

        /// <summary>
        /// Leaves _service, _impressaoRelatorioService and _executarProcessoService unset. The
        /// fetch methods depend on the service and the executor, which only the other constructor
        /// supplies.
        /// </summary>
        public MovimentacoesViewModel(MovimentacaoGestaoEmpresarialDto movimentacao, IImpressaoRelatorioService impressaoRelatorioService)
        {
            Formulario = new MovimentacoesFormulario(movimentacao, impressaoRelatorioService);
        }

        public MovimentacoesViewModel(IWService service, 
                                      IImpressaoRelatorioService impressaoRelatorioService, 
                                      IExecutarProcessoService executarProcessoService)
        {
            _service = service;
            _impressaoRelatorioService = impressaoRelatorioService;
            _executarProcessoService = executarProcessoService;
        }

        /// <summary>
        /// Raises change notification through SetProperty, so bindings see a form assigned by
        /// CriarFormulario.
        /// </summary>
        public Formulario Formulario
        {
            get { return GetProperty(() => Formulario); }
            set { SetProperty(() => Formulario, value); }
        }

        /// <summary>
        /// Passes method groups, so every tab's search runs through this view model's service and
        /// executor.
        /// </summary>
        public void CriarFormulario()
        {
            Formulario = new MovimentacoesFormulario(PesquisarMovimentacoes,
                                                     PesquisarItensMovimentacoes,
                                                     PesquisarAbastecimentos,
                                                     ObterBicos,
                                                     _impressaoRelatorioService);
        }

        private void PesquisarMovimentacoes(PesquisaDto opcoesPesquisa, Action<IEnumerable<MovimentacaoGestaoEmpresarialDto>> atualizarListaAction)
        {
            // Filled by the queued work and read by the completion callback. If the call fails,
            // the callback rethrows before it reaches atualizarListaAction.
            IEnumerable<MovimentacaoGestaoEmpresarialDto> movimentacoes = null;

            _executarProcessoService.AdicionarProcesso(
                () => { movimentacoes = _service.Canal<IGestaoEmpresarialModuleService, IEnumerable<MovimentacaoGestaoEmpresarialDto>>((service) => service.ObterMovimentacoes(opcoesPesquisa)); },
                    (retorno) =>
                    {
                        try
                        {
                            // A failure arrives as the completion argument. Rethrowing it makes
                            // service errors and callback errors share one dialog.
                            if (retorno is Exception ex)
                                throw ex;

                            // Hands the page to the tab, whose callback appends it and clears its
                            // in-flight flag.
                            atualizarListaAction(movimentacoes);
                        }
                        catch (Exception e)
                        {
                            DialogoFactory.MostrarDialogoConfirma(e.Message, false);
                        }
                    });
        }

        

        /// <summary>
        /// Same queue, rethrow and dialog pattern as PesquisarMovimentacoes, calling
        /// ObterItensMovimentacoes with the tab's filters.
        /// </summary>
        private void PesquisarItensMovimentacoes(PesquisaDto opcoesPesquisa, Action<IEnumerable<ItemMovimentacaoDto>> atualizarListaAction)
        {
            IEnumerable<ItemMovimentacaoDto> itensMovimentacoes = null;
            _executarProcessoService.AdicionarProcesso(
                () => { itensMovimentacoes = _service.Canal<IGestaoEmpresarialModuleService, IEnumerable<ItemMovimentacaoDto>>((service) => service.ObterItensMovimentacoes(opcoesPesquisa)); },
                    (retorno) =>
                    {
                        try
                        {
                            if (retorno is Exception ex)
                                throw ex;

                            atualizarListaAction(itensMovimentacoes);
                        }
                        catch (Exception e)
                        {
                            DialogoFactory.MostrarDialogoConfirma(e.Message, false);
                        }
                    });
        }

        /// <summary>
        /// Same pattern for summaries from ObterAbastecimentos, reached only when the form includes
        /// that tab.
        /// </summary>
        private void PesquisarAbastecimentos(PesquisaDto opcoesPesquisa, Action<IEnumerable<AbastecimentoResumoDto>> atualizarListaAction)
        {
            IEnumerable<AbastecimentoResumoDto> abastecimentos = null;
            _executarProcessoService.AdicionarProcesso(
                () => { abastecimentos = _service.Canal<IGestaoEmpresarialModuleService, IEnumerable<AbastecimentoResumoDto>>((service) => service.ObterAbastecimentos(opcoesPesquisa)); },
                (retorno) =>
                {
                    try
                    {
                        if (retorno is Exception ex)
                            throw ex;

                        atualizarListaAction(abastecimentos);
                    }
                    catch (Exception e)
                    {
                        DialogoFactory.MostrarDialogoConfirma(e.Message, false);
                    }
                });
        }

        /// <summary>
        /// Takes no search options and requests every BicoDto through
        /// IBicoModuleService.ObterTodosBicos. The tab receives the whole list through its
        /// callback.
        /// </summary>
        private void ObterBicos(Action<IEnumerable<BicoDto>> atualizarListaBicosAction)
        {
            IEnumerable<BicoDto> bicos = null;
            _executarProcessoService.AdicionarProcesso(
                () => { bicos = _service.Canal<IBicoModuleService, IEnumerable<BicoDto>>((service) => service.ObterTodosBicos()); },
                (retorno) =>
                {
                    try
                    {
                        if (retorno is Exception ex)
                            throw ex;

                        atualizarListaBicosAction(bicos);
                    }
                    catch (Exception e)
                    {
                        DialogoFactory.MostrarDialogoConfirma(e.Message, false);
                    }
                });
        }

        /// <summary>
        /// Disposes the form and nulls it before the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            Formulario?.Dispose();
            Formulario = null;

            base.Dispose();
        }
    }
}
