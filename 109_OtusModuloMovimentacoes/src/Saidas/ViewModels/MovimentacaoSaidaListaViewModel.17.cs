/*
 * Two private async helpers of the outgoing-movement list view model bill a selected DAV-OS and
 * confirm transmission of an electronic service invoice. EfetivarDavOs may ask for confirmation
 * and then shows a loader. It then takes one of three paths: it opens a manual-note form, opens a
 * service-invoice form, or calls the remote service. On the remote path it replaces the list with
 * the returned movements, emails each one that has addresses, and may offer to merge payments. The
 * finally block hides the loader on every path, including early returns and exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalServico;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaManual;
using Otus.Modulo.Movimentacoes.Saidas.Views.NotaFiscalServico;
using Otus.Modulo.Movimentacoes.Saidas.Views.NotaManual;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{
    public partial class MovimentacaoSaidaListaViewModel : ListaMovimentacao<MovimentacaoListaItemViewModel, IMovimentacaoSaidaModuleService, MovimentacaoSaida, IOrigemSaida>
    {
        #region Metodos Auxiliares

        private async Task EfetivarDavOs()
        {
            try
            {
                // The Observacao line is added only when Observacao is not empty. The message is
                // built even when the status check below does not use it.
                var mensagemDialogo = HelperString.IsNullOrEmpty(Itens.Selecionado.Dto.StatusDocumentoAuxiliarOrdemServico.Observacao)
                    ? string.Format("O status atual do DAV-OS é 'Finalizado'.{0}Continuar mesmo assim?", Environment.NewLine)
                    : string.Format("O status atual do DAV-OS é 'Finalizado'.{0}Obs.: {1}.{0}Continuar mesmo assim?", Environment.NewLine, Itens.Selecionado.Dto.StatusDocumentoAuxiliarOrdemServico.Observacao);

                // Because of the short-circuit &&, the dialog appears only for a finalizado
                // status. Any answer other than Yes returns before the loader is shown.
                if (Itens.Selecionado.Dto.StatusDocumentoAuxiliarOrdemServico.TipoStatusDocumentoAuxiliarOrdemServico.Codigo == MelriRa.Infrastructure.Crosscutting.Model.StatusDavOs.StatusDocumentosAuxiliaresOrdensServicos.finalizado
                    && DialogoFactory.MostrarDialogoSimNao(string.Format("{0}", mensagemDialogo)) != MessageBoxResult.Yes)
                    return;

                LoaderProcessoService.MostrarLoader("Faturando...");

                // The choice between service invoice and manual note is offered only when a manual
                // note is allowed and the configuration asks for it. Otherwise the code falls
                // through to the transmission setting.
                if (PodeManterNotaManual() && DadosSistema.ConfiguracaoDto.Saida.SolicitarOndeFaturarServicosDavOs.Valor)
                {
                    var tipoMovimentacao = new List<KeyValuePair<string, TipoMovimentacao>>
                    {
                        new KeyValuePair<string, TipoMovimentacao>(HelperEnum.RetornarDescricao(TipoMovimentacao.NotaFiscalServico), TipoMovimentacao.NotaFiscalServico),
                        new KeyValuePair<string, TipoMovimentacao>(HelperEnum.RetornarDescricaoCurta(TipoMovimentacao.NotaManual), TipoMovimentacao.NotaManual)
                    };

                    // The dialog displays each pair's Key. The service-invoice entry uses the full
                    // enum description and the manual-note entry uses the short one.
                    var tipoMovimentacaoRetorno = DialogoFactory.MostrarDialogoComboBox<KeyValuePair<string, TipoMovimentacao>>("Faturar os serviços em:", "", tipoMovimentacao, "Key", true);

                    // A null Key is treated as a cancelled dialog. The return still runs the
                    // finally block, so the loader is hidden.
                    if (HelperObject.IsNull(tipoMovimentacaoRetorno.Key))
                        return;

                    if (tipoMovimentacaoRetorno.Value == TipoMovimentacao.NotaManual)
                    {
                        // This opens the manual-note add form for the selected DAV-OS id. The
                        // return skips the service-invoice path entirely.
                        Adicionar<NotaManualViewModel>(typeof(NotaManualFichaAdicionarView).Name, TipoMovimentacao.NotaManual, new[] { Itens.Selecionado.Dto.Id }, false, false, true);
                        return;
                    }
                }

                if (DadosSistema.ConfiguracaoDto.Saida.TransmitirNotaFiscalServico.Valor)
                {
                    var transmitir = DialogoFactory.MostrarDialogoSimNao("Deseja transmitir a nota fiscal de serviço eletrônica?");
                    // The remote call runs whatever the user answered; that answer is passed as
                    // the second argument.
                    var retorno = await _service.Canal<INotaFiscalServicoModuleService, Task<RetornoEnvioNFSeDto>>(x => x.TransmitirNF(Itens.Selecionado.Dto.Id, transmitir));
                    // Itens is checked again after the await, before the list is touched.
                    if (HelperObject.IsNull(Itens))
                        return;

                    // The list is cleared and refilled with the returned movements, and the first
                    // one is selected. From here on, Itens.Selecionado refers to that first
                    // returned movement.
                    Itens.Limpar();
                    Itens.Adicionar(retorno.Movimentacoes);
                    Itens.PosicionarPrimeiroRegistro();
                    RaisePropertyChanged(() => MesclarPagamentosVisivel);
                    DialogoFactory.MostrarDialogoConfirma(retorno.Mensagem);

                    var envioEntemailService = ObterEnvioEmailService();

                    foreach (var movementByEmail in retorno.Movimentacoes.Where(x => !x.Emails.IsEmpty()))
                    {
                        // Sends run one after another, and the flag is set only while each send is
                        // in progress.
                        _enviandoEmail = true;
                        envioEntemailService.SetarMovimentacao(movementByEmail);
                        await envioEntemailService.EnviarEmailDocumentoFiscal(AdicionarHistoricoEmailEnviado);
                        _enviandoEmail = false;
                    }

                    // The DAV-OS number in this question is read from the newly selected first
                    // returned movement.
                    if (PodeMesclarPagamentos() &&
                        DialogoFactory.MostrarDialogoSimNao(string.Format("Mesclar os pagamentos dos documentos fiscais emitidos a partir do DAV-OS {0}?", Itens.Selecionado.Dto.Numero))
                        == MessageBoxResult.Yes)
                        await MesclarPagamentos();
                }
                else
                {
                    // When transmission is not configured, the code asks for a plain confirmation
                    // and then opens the service-invoice add form for the selected id.
                    if (DialogoFactory.MostrarDialogoSimNao(string.Format("Tem certeza que deseja faturar o documento selecionado?")) != MessageBoxResult.Yes)
                        return;
                    Adicionar<NotaFiscalServicoViewModel>(typeof(NotaFiscalServicoFichaAdicionarView).Name, TipoMovimentacao.NotaFiscalServico, new[] { Itens.Selecionado.Dto.Id });
                }
            }
            catch (Exception ex)
            {
                // Exceptions are shown to the user and not rethrown, so callers awaiting this
                // method see it complete normally.
                HelperException.ShowLastException(ex);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        private async Task ConfirmarTransmissaoNotaFiscalServicoEletronica()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Tem certeza que deseja transmitir a Nota Fiscal de Serviço Eletrônica selecionada?") != MessageBoxResult.Yes)
                return;
            await TransmitirNotaFiscalServicoEletronica();
            // This runs after transmission finishes and uses whichever item is selected at that
            // point.
            ProcessarParametroInformadoDto(Itens.Selecionado.Dto);
        }

        #endregion
    }
}
