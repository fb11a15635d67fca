/*
 * Updates a movimentação whose save can become an efetivação. A Yes to the confirmation runs
 * Efetivar and, only when a subclass opts in, the boleto printing check; a No falls back to the
 * base class's ordinary save. Subclasses shape the flow through the confirmation text and the
 * boleto flag.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using System;
using System.Threading.Tasks;
using System.Windows;
using Otus.Infraestrutura.Services;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public abstract class FichaAtualizarDocumentoFiscal<TViewModel, TService> : FichaAtualizarMovimentacao<TViewModel, TService>
        where TViewModel : class, IViewModelMovimentacao, new()
        where TService : ICrudMovimentacaoService<MovimentacaoDto>
    {
        private readonly IBoletoProxyService _boletoProxyService;

        protected FichaAtualizarDocumentoFiscal(MelriRa.Infrastructure.Crosscutting.Interfaces.IWService service, IAutenticacaoService autenticacaoService, MelriRa.Infrastructure.Crosscutting.Interfaces.INotificacao notificacao, IBoletoProxyService boletoProxyService)
            : base(service, autenticacaoService, notificacao)
        {
            _boletoProxyService = boletoProxyService;
        }

        /// <summary>
        /// Supplies the question for the Yes/No dialog in Gravar, so an override can change the
        /// wording without touching the flow.
        /// </summary>
        protected virtual string ObterMensagemEfetivacao()
        {
            return "Deseja efetivar a movimentação?";
        }

        /// <summary>
        /// Defaults to false, so the injected boleto proxy goes unused unless a subclass overrides
        /// this to return true.
        /// </summary>
        protected virtual bool VerificarImpressaoBoletos => false;

        protected override async Task Gravar()
        {
            try
            {
                if (DialogoFactory.MostrarDialogoSimNao(ObterMensagemEfetivacao()) == MessageBoxResult.Yes)
                {
                    LoaderProcessoService.MostrarLoader("Efetivando...");

                    await Efetivar();

                    if (VerificarImpressaoBoletos)
                    {
                        ImpressaoBoletoService
                            .Init()
                            .ComBoletoProxyService(_boletoProxyService)
                            .VerificarImpressaoBoletos(DtoAtualizado);
                    }

                    // Returning skips base.Gravar after efetivação. The finally block still runs
                    // here, and it also runs on the No path, where no loader was shown.
                    return;
                }

                await base.Gravar();
            }
            catch (Exception exception)
            {
                // Unlike the electronic add form, errors here appear only as their message in a
                // confirmation dialog and are not rethrown.
                DialogoFactory.MostrarDialogoConfirma(exception.Message);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }
    }
}
