/*
 * Builds the financial form and runs its searches against the remote service. CriarFormulario
 * gives the form three search callbacks, for account movements, payments and receipts, plus a
 * function that loads accounts. Each search queues work on the process service, in two steps. The
 * work step calls the service channel and stores the result in a local variable that both lambdas
 * capture. The completion step receives the outcome: it rethrows an exception so the catch shows
 * its message, or otherwise hands the stored result to the caller's update action.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.GestaoEmpresarial.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.FinanceiroDetalhesViewModel
{
    public class FinanceiroViewModel : ViewModelValidationBase, IViewModelGestaoEmpresarial
    {
        public FinanceiroViewModel(IWService service, IImpressaoRelatorioService impressaoRelatorioService, IExecutarProcessoService executarProcessoService)
        {
            _service = service;
            _impressaoRelatorioService = impressaoRelatorioService;
            _executarProcessoService = executarProcessoService;
        }

        #region Propriedades

        public Formulario Formulario
        {
            get { return GetProperty(() => Formulario); }
            set { SetProperty(() => Formulario, value); }
        }

        #endregion Propriedades

        #region Metodos

        public void CriarFormulario()
        {
            Formulario = new FinanceiroFormulario(PesquisarContasMovimentacao, ObterContas(), PesquisarPagamentos, PesquisarRecebimento, _impressaoRelatorioService);
        }

        #region Pagamentos e Recebimentos

        /// <summary>
        /// The caller's action is called only on success; on failure the message is shown and the
        /// action is not called. PesquisarPagamentos and PesquisarRecebimento repeat these steps
        /// with their own service method and result type.
        /// </summary>
        private void PesquisarContasMovimentacao(PesquisaDto opcoesPesquisa, Action<IEnumerable<ContaMovimentacaoDto>> atualizarListaAction)
        {
            IEnumerable<ContaMovimentacaoDto> contasMovimentos = null;

            _executarProcessoService.AdicionarProcesso(() =>
            {
                contasMovimentos = _service.Canal<IGestaoEmpresarialModuleService, IEnumerable<ContaMovimentacaoDto>>(service =>
                {
                    return service.ObterContasMovimentacoes(opcoesPesquisa);
                });
            }, retorno =>
            {
                try
                {
                    // The completion step receives the outcome as an object. An Exception there
                    // means the work step failed, and rethrowing it sends it to the catch below,
                    // which shows its message.
                    Exception exception = retorno as Exception;
                    if (exception != null)
                    {
                        throw exception;
                    }

                    atualizarListaAction.Invoke(contasMovimentos);
                }
                catch (Exception ex)
                {
                    DialogoFactory.MostrarDialogoConfirma(ex.Message);
                }
            });
        }

        /// <summary>
        /// Defers the call: each time the returned function is invoked, it opens a channel to the
        /// account service and fetches the accounts anew.
        /// </summary>
        Func<IEnumerable<ContaDto>> ObterContas()
        {
            return () => _service.Canal<IContaModuleService, IEnumerable<ContaDto>>(x => x.ObterContas());
        }

        private void PesquisarPagamentos(PesquisaDto opcoesPesquisa, Action<IEnumerable<PagamentoGestaoEmpresarialDto>> atualizarListaAction)
        {
            IEnumerable<PagamentoGestaoEmpresarialDto> pagamentos = null;

            _executarProcessoService.AdicionarProcesso(() =>
            {
                pagamentos = _service.Canal<IGestaoEmpresarialModuleService, IEnumerable<PagamentoGestaoEmpresarialDto>>(service =>
                {
                    return service.ObterPagamentos(opcoesPesquisa);
                });
            }, retorno =>
            {
                try
                {
                    Exception exception = retorno as Exception;
                    if (exception != null)
                    {
                        throw exception;
                    }

                    atualizarListaAction.Invoke(pagamentos);
                }
                catch (Exception ex)
                {
                    DialogoFactory.MostrarDialogoConfirma(ex.Message);
                }
            });
        }

        private void PesquisarRecebimento(PesquisaDto opcoesPesquisa, Action<IEnumerable<RecebimentoGestaoEmpresarialDto>> atualizarListaAction)
        {
            IEnumerable<RecebimentoGestaoEmpresarialDto> recebimentos = null;

            _executarProcessoService.AdicionarProcesso(() =>
            {
                recebimentos = _service.Canal<IGestaoEmpresarialModuleService, IEnumerable<RecebimentoGestaoEmpresarialDto>>(service =>
                {
                    return service.ObterRecebimentos(opcoesPesquisa);
                });
            }, retorno =>
            {
                try
                {
                    Exception exception = retorno as Exception;
                    if (exception != null)
                    {
                        throw exception;
                    }

                    atualizarListaAction.Invoke(recebimentos);
                }
                catch (Exception ex)
                {
                    DialogoFactory.MostrarDialogoConfirma(ex.Message);
                }
            });
        }

        #endregion Pagamentos e Recebimentos

        /// <summary>
        /// Disposes the form before the base class and clears the reference.
        /// </summary>
        public override void Dispose()
        {
            Formulario?.Dispose();
            Formulario = null;

            base.Dispose();
        }

        #endregion Metodos

        /// <summary>
        /// Channel factory shared by all three searches and the account loader; Canal takes the
        /// contract type and a function that calls it.
        /// </summary>
        private readonly IWService _service;
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;
        private readonly IExecutarProcessoService _executarProcessoService;
    }
}
