/*
 * Adds a movimentação that ends in an electronic invoice. On save it asks whether to transmit; on
 * Yes it runs Efetivar and then hands DtoAtualizado to the boleto printing check, and on No it
 * falls back to the base class's ordinary save. The injected boleto proxy is the only state added
 * over the base class, and only the transmit path uses it.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public abstract class FichaAdicionarDocumentoFiscalEletronico<TViewModel, TService> : FichaAdicionarMovimentacao<TViewModel, TService>
        where TViewModel : class, IViewModelMovimentacao, new()
        where TService : ICrudMovimentacaoService<MovimentacaoDto>
    {
        private readonly IBoletoProxyService _boletoProxyService;

        protected FichaAdicionarDocumentoFiscalEletronico(MelriRa.Infrastructure.Crosscutting.Interfaces.IWService service, IAutenticacaoService autenticacaoService, MelriRa.Infrastructure.Crosscutting.Interfaces.INotificacao notificacao, IBoletoProxyService boletoProxyService)
            : base(service, autenticacaoService, notificacao)
        {
            _boletoProxyService = boletoProxyService;
        }

        protected override async Task Gravar()
        {
            try
            {
                if (DialogoFactory.MostrarDialogoSimNao("Deseja transmitir a nota fiscal eletrônica?") == MessageBoxResult.Yes)
                {
                    LoaderProcessoService.MostrarLoader("Efetivando...");

                    await Efetivar();

                    ImpressaoBoletoService
                        .Init()
                        .ComBoletoProxyService(_boletoProxyService)
                        .VerificarImpressaoBoletos(DtoAtualizado);

                    // Returning here skips base.Gravar, so a transmitted document is not saved a
                    // second time; the finally block still hides the loader.
                    return;
                }

                await base.Gravar();

            }
            catch (Exception exception)
            {
                // Errors from either path are shown through HelperException instead of
                // propagating, so Gravar completes normally.
                HelperException.ShowLastException(exception);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }
    }
}
