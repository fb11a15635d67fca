/*
 * Handles printing and status queries for the movement selected in the outgoing-movements list.
 * Both operations disable the view through Ativo and show a loader, then restore both in a finally
 * block, so the screen is re-enabled whether they succeed, fail or return early. Printing branches
 * on the movement type: electronic service invoices are printed from a report fetched over WCF,
 * while every other type is reloaded from the server first. Status queries pick the service by the
 * document's model code, and turn the fault message returned by that service into user dialogs,
 * retries or navigation.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using DevExpress.XtraPrinting;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Licenca;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Icones;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Wcf;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Saidas.Views.NotaFiscalEletronicaSaida;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{
    public partial class MovimentacaoSaidaListaViewModel : ListaMovimentacao<MovimentacaoListaItemViewModel, IMovimentacaoSaidaModuleService, MovimentacaoSaida, IOrigemSaida>
    {
        #region Métodos

        /// <summary>
        /// Prints the selected movement with the routine for its type, then records a history
        /// entry.
        /// </summary>
        protected override async Task Imprimir()
        {
            try
            {
                Ativo = false;
                // Focus is recovered right after disabling the view, before the loader appears.
                RecuperarFoco();

                LoaderProcessoService.MostrarLoader("Imprimindo...");
                if (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalServicoEletronica)
                {
                    // This type skips the reload and prints from the DTO already in the list.
                    await ImprimirDocumentoFiscalEletronico(Itens.ObterDtoItemSelecionado());
                }
                else
                {
                    // The item is reloaded so the printout reflects the server's current data, not
                    // the cached list row.
                    var dto = await ObterItemSelecionadoAtualizado();

                    // Only one of these checks can match, because each compares the same single
                    // Tipo value. A type that none of them names prints nothing but still reaches
                    // the history step.
                    if (dto.Tipo == TipoMovimentacao.DAV)
                        ImprimirDav(dto);

                    if (dto.Tipo == TipoMovimentacao.DavOs)
                        ImprimirDavOs(dto);

                    if (dto.Tipo == TipoMovimentacao.Delivery)
                        ImprimirDelivery(dto);

                    if (dto.Tipo == TipoMovimentacao.PreVenda)
                        ImprimirPreVenda(dto);

                    if (dto.Tipo == TipoMovimentacao.Orcamento)
                        ImprimirOrcamento(dto);

                    if (dto.Tipo == TipoMovimentacao.NotaFiscalServico)
                        ImprimirNotaFiscalServico(dto);

                    if (dto.Tipo == TipoMovimentacao.NotaFiscalConsumidor)
                        ImprimirNfce(dto);

                    if (dto.Tipo == TipoMovimentacao.Locacao)
                    {
                        // Rental movements are first converted into a sales-record printout model,
                        // and that model is printed.
                        var registroVendaImpresso = ObterRegistroVendaImpresso(dto);
                        ImprimirRegistroVenda(registroVendaImpresso);
                    }
                }
                // Reached only when printing threw nothing, so a failed print leaves no history
                // entry.
                await AdicionarHistorico("Impresso gerado com sucesso");
            }
            catch (Exception ex)
            {
                // A failure whose message contains this XML error text is reported as a missing
                // XML instead of showing the raw exception.
                if (ex.Message.Contains("Erro no documento XML (0, 0)"))
                {
                    DialogoFactory.MostrarDialogoConfirma("XML não localizado.");
                }
                else
                {
                    HelperException.ShowLastException(ex);
                }
            }
            finally
            {
                Ativo = true;
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Queries the tax authority status of the selected movement and reacts to the returned
        /// fault message.
        /// </summary>
        protected override async Task ConsultarSituacao()
        {
            try
            {
                Ativo = false;
                LoaderProcessoService.MostrarLoader("Consultando situação...");
                var item = Itens.Selecionado.Dto;
                // Model code "55" goes to the electronic invoice service, and any other model goes
                // to the consumer invoice service.
                if (item.Modelo.Modelo == "55")
                    await ConsultarSituacao<INotaFiscalEletronicaSaidaModuleService>(Itens.Selecionado.Dto);
                else
                    await ConsultarSituacao<INotaFiscalConsumidorEletronicaModuleService>(Itens.Selecionado.Dto);
            }
            catch (FaultException faultException)
            {
                    // These return codes, or code 217 when the last history note mentions 539,
                    // mean the authority may already hold an authorized document. The user can
                    // then confirm and supply the access key.
                    if (faultException.Message.Contains("Retorno da Consulta Situação: 216")
                        || faultException.Message.Contains("Retorno da Consulta Situação: 613")
                        || faultException.Message.Contains("Retorno da Consulta Situação: 562")
                        || (faultException.Message.Contains("Retorno da Consulta Situação: 217") &&
                            Itens.Selecionado.Dto.Historicos.LastOrDefault().Observacao.Contains("539")))
                    {
                        // Any answer other than Yes ends the handler, and the finally block still
                        // restores the view.
                        if (DialogoFactory.MostrarDialogoSimNao(faultException.Message.Contains("Retorno da Consulta Situação: 217") 
                            ? $"{faultException.Message}, porém a movimentação está rejeitada por duplicidade com diferença na Chave de Acesso, a movimentação selecionada está igual a já autorizada pela Sefaz?"
                            : $"{faultException.Message}, a movimentação selecionada está igual a já autorizada pela Sefaz?") != System.Windows.MessageBoxResult.Yes) return;

                        var chaveAcesso = string.Empty;
                        // When the last history note mentions 539, the dialog is prefilled with
                        // the corrected access key stored in that history entry. Otherwise it
                        // starts empty.
                        if (DialogoFactory.MostrarDialogoEntradaString(ref chaveAcesso, 
                            "Informe a chave de acesso correta", faultException.Message, new DuvidaSugestao(),
                            chaveAcessoCorreta: 
                            Itens.Selecionado.Dto.Historicos.LastOrDefault().Observacao.Contains("539") 
                            ? Itens.Selecionado.Dto.Historicos.LastOrDefault().ChaveAcessoCorreta 
                            : string.Empty) != System.Windows.MessageBoxResult.OK) return;

                        // An empty entry keeps the current access key, but the query below is
                        // still repeated.
                        if (!string.IsNullOrEmpty(chaveAcesso))
                            Itens.Selecionado.Dto.ChaveAcesso = chaveAcesso;
                        // Re-runs the whole query with the possibly updated key. The nested call
                        // shows and hides its own loader and sets Ativo itself.
                        await ConsultarSituacao();
                    }
                    else if (faultException.Message.Contains("Retorno da Consulta Situação:"))
                    {


                        // For electronic service invoices, the user may reopen the movement as a
                        // new record. Only an explicit No cancels.
                        if (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalServicoEletronica)
                        {
                            if (
                                DialogoFactory.MostrarDialogoSimNao(faultException.Message +
                                ". Deseja editar a movimentação e gerar nova numeração?") == System.Windows.MessageBoxResult.No) return;
                            var dto = await ObterDtoItemSelecionado();
                            // Opens the add form with the cleared copy returned by Limpar, so the
                            // document is issued under new numbering.
                            NavegarFicha(typeof (NotaFiscalEletronicaSaidaFichaAdicionarView).Name,
                                Itens.Selecionado.ViewModel.ObterTipoViewModelPrincipal(), dto.Limpar());
                        }
                        else
                        {
                            HelperException.ShowLastException(faultException);
                        }
                    }
                    else
                    {
                        // For any other fault, the list row is refreshed from the server before
                        // the message is shown, so the displayed state matches the result of the
                        // query.
                        var dto = await ObterDtoItemSelecionado();
                        var itemAtualizado = dto;
                        Itens.Atualizar(itemAtualizado);
                        DialogoFactory.MostrarDialogoConfirma(faultException.Message);
                    }
            }
            catch (Exception ex)
            {
                // Non-fault errors are shown only as their message text.
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
            finally
            {
                Ativo = true;
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Fetches the printout for the given DTO from the service-invoice service and prints it
        /// through the report printer.
        /// </summary>
        private async Task ImprimirDocumentoFiscalEletronico(MovimentacaoDto dto)
        {
            var nf = Wcf.Call<INotaFiscalServicoModuleService>(service => service.ObterImpressoAsync(dto));
            await ImprimirComReport(nf.Result);
        }

        #endregion
    }
}
