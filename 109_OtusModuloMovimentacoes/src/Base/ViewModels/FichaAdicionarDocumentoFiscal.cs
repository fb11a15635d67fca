/*
 * Turns the save action of a movement form into an effectivation step. The user is asked to
 * confirm. On Yes, the movement is effected through Efetivar, optionally followed by a boleto
 * printing check on DtoAtualizado. On No, the form falls back to the inherited save. Subclasses
 * change the prompt and the boleto check through the two virtual members.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Distributed.Wcf.Main.Contracts;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    /// <summary>
    /// Ficha para finalaizar um movimentação.
    /// </summary>
    public abstract class FichaAdicionarDocumentoFiscal<TViewModel, TService> : FichaAdicionarMovimentacao<TViewModel, TService>
        where TViewModel : class, IViewModelMovimentacao, new()
        where TService : ICrudMovimentacaoService<MovimentacaoDto>
    {
        /// <summary>
        /// Used only when VerificarImpressaoBoletos is true, where it is handed to
        /// ImpressaoBoletoService.
        /// </summary>
        private readonly IBoletoProxyService _boletoProxyService;

        protected FichaAdicionarDocumentoFiscal(IWService service
            , IAutenticacaoService autenticacaoService
            , INotificacao notificacao, IBoletoProxyService boletoProxyService)
            : base(service, autenticacaoService, notificacao)
        {
            _boletoProxyService = boletoProxyService;
        }

        protected virtual string ObterMensagemEfetivacao()
        {
            return "Deseja efetivar a movimentação?";
        }

        /// <summary>
        /// Off by default; a subclass returns true to run the boleto printing check after the
        /// movement has been effected.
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
                        ImpressaoBoletoService.Init()
                            .ComBoletoProxyService(_boletoProxyService)
                            .VerificarImpressaoBoletos(DtoAtualizado);
                    }
                }
                else
                {
                    // Declining the prompt does not cancel the save: it goes through the inherited
                    // Gravar instead of effecting.
                    await base.Gravar();
                }
            }
            catch (Exception e)
            {
                // A failure from the prompt, effectivation, boleto check or inherited save is
                // shown as a message dialog and does not propagate.
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
            finally
            {
                // Runs on every path, including No and failures, so the loader does not stay on
                // screen.
                LoaderProcessoService.EsconderLoader();
            }
        }
    }
}
