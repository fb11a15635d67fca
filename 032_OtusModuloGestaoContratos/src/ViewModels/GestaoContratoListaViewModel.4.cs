/*
 * Helpers of the contract list view model that act on outgoing movements through the
 * outgoing-movement module channel: creating an item, emailing a fiscal document or manual note,
 * and recording a situation change in the movement's history. The email path builds one sender per
 * call, optionally switched to automatic sending, and logs each sent email through
 * AdicionarHistoricoEmailEnviado. The situation path shows a loader, awaits the history call and
 * then hides the loader, notifying only on success.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public partial class GestaoContratoListaViewModel : ListaSelecaoReferencia<GestaoContratoDto, GestaoContratoViewModel, IGestaoContratoModuleService, GestaoContrato>
    {
        /// <summary>
        /// The call goes through the outgoing-movement module contract, not the contract service
        /// itself, and the task is returned without awaiting.
        /// </summary>
        private Task<ItemDto> CriarItemMovimentacao(ItemDto dto) => _service.Canal<IMovimentacaoSaidaModuleService, Task<ItemDto>>(service => service.CriarItemMovimentacao(dto));

        private async Task EnviarMovimentacaoSemEscolha(MovimentacaoBaseDto movimentacaoDto, bool envioAutomatico)
        {
            var envioEmailService = EnvioEmailMovimentacaoService.Criar(_service, movimentacaoDto, _boletoProxyService, _configuracaoClientService);

            // Automatic mode is set before either send below so the configured sender is the one
            // used.
            if (envioAutomatico)
            {
                envioEmailService.ComEnvioAutomatico();
            }

            // Movement types other than fiscal document and manual note match no case, so nothing
            // is sent and no history is added.
            switch (movimentacaoDto.Tipo)
            {
                case TipoMovimentacao.DocumentoFiscal:
                    await envioEmailService.EnviarEmailDocumentoFiscal(email =>
                    {
                        AdicionarHistoricoEmailEnviado(email, movimentacaoDto);
                    });
                    break;
                case TipoMovimentacao.NotaManual:
                    await envioEmailService.EnviarEmailNotaManual(email =>
                    {
                        AdicionarHistoricoEmailEnviado(email, movimentacaoDto);
                    });
                    break;
            } 
        }

        private async Task ModificarSituacao(MovimentacaoBaseDto movimentacaoDto, string observacao)
        {
            LoaderProcessoService.MostrarLoader("Adicionando situação...");

            // The entry stamps the local time and copies the movement's current situation; the
            // returned movement is not used.
            await _service.Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoBaseDto>>(service => service.AdicionarHistoricoAsync(new HistoricoDto { DataHora = DateTime.Now, MovimentacaoReferencia = movimentacaoDto.Id, Observacao = observacao, SituacaoMovimentacao = movimentacaoDto.Situacao }))
                  .ContinueWith(task =>
                  {
                      // This runs whether the call succeeded or failed, so the loader is always
                      // hidden.
                      LoaderProcessoService.EsconderLoader();

                      // The continuation may run off the UI thread, so the notification is
                      // marshalled to the main thread.
                      ThreadPrincipal.Executar(() =>
                      {
                          // On failure the notification is skipped and no message is shown.
                          if (task.IsFaulted)
                          {
                              return;
                          }
                          _notificacao.MostrarNotificacao(observacao);
                      });
                  });
        }
    }
}
