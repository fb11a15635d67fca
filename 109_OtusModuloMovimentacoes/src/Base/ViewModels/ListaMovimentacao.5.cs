/*
 * Moves the selected movement to a new situation, chosen as a SituacaoMovimentacaoDto. The DTO is
 * resolved to a situation object, then a chain of permission checks and document-type rules may
 * end the flow silently or with a message. It then collects an observation, and for some NFS-e
 * standards a cancellation reason, and asks for a final confirmation. A HistoricoDto goes through
 * the service channel, the movement is reloaded and its list row refreshed. Everything reads
 * Itens.Selecionado, so a movement must be selected before Confirmar runs; failures become dialogs
 * and the loader is hidden on every exit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Application.Main.Dto.Movimentacoes;
using System.Windows;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Icones;
using Otus.Movimentacao.Interfaces.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.FEncontrar;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Module;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public abstract partial class ListaMovimentacao<TViewModel, TService, TModulo, TOrigem> : ListaReferencia<MovimentacaoBaseDto, TViewModel, TService, TModulo>
        where TViewModel : ViewModelAtivoBase<MovimentacaoBaseDto>, IViewModelPrincipal, IViewModelSelecao, new()
         where TService : IMovimentacaoService<MovimentacaoBaseDto>
    {

        /// <summary>
        /// Entry point for a situation change; it takes an object so it can be bound directly to a
        /// command parameter, and returns early, with no result, whenever a check or dialog stops
        /// the change.
        /// </summary>
        public async Task Confirmar(object obj)
        {
            try
            {
                // A parameter of any other type becomes null here and the whole method does
                // nothing, apart from the finally block.
                var dto = obj as SituacaoMovimentacaoDto;

                if (!HelperObject.IsNull(dto))
                {
                    // The movement whose type and situation drive every rule below is the one
                    // currently selected in the list, not anything carried by the DTO.
                    var movimentacao = this.Itens.Selecionado.Dto;

                    // The numeric code is turned into a situation object so the HelperObject.Is<T>
                    // checks can test its kind.
                    var codigoMovimentacao = SituacoesMovimentacao.ObterPorCodigo(dto.Codigo);

                    if (HelperObject.Is<Inutilizado>(codigoMovimentacao))
                    {
                        // Invalidation of the two invalidation document types needs view rights on
                        // Inutilizacao; missing rights throw, and the catch block shows the text
                        // as a dialog.
                        if (movimentacao.Tipo == TipoMovimentacao.PedidoInutilizacaoDFe || movimentacao.Tipo == TipoMovimentacao.ValidacaoInutilizacao)
                        {
                            if (!DadosSistema.VerificarPermissao<Inutilizacao, Visualizar>())
                                throw new Exception("Acesso negado. Verifique as permissões do usuário!");
                        }
                    }

                    if (HelperObject.Is<Aprovado>(codigoMovimentacao) && movimentacao.Tipo == TipoMovimentacao.OrcamentoSaida)
                    {
                        var indiceSituacao = movimentacao.Situacao.Codigo;

                        // An outgoing quote whose current situation code equals 3 also needs
                        // PermitirAprovarOrcamentoAtrasado; a null permission result ends the
                        // method with no message.
                        if (indiceSituacao.Equals(3) && DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirAprovarOrcamentoAtrasado>() == null)
                        {
                            return;
                        }
                    }

                    if (HelperObject.Is<Entregue>(codigoMovimentacao))
                    {
                        // Delivering a sale or an outgoing service order requires
                        // PermitirEntregarDavDavOs; as with the other VerificarPermissao calls,
                        // null means stop silently.
                        if (movimentacao.Tipo == TipoMovimentacao.Venda ||
                            movimentacao.Tipo == TipoMovimentacao.OrdemServicoSaida)
                            if (DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirEntregarDavDavOs>() == null)
                                return;
                    }

                    // Approving any outgoing quote, whatever its current situation, also requires
                    // PermitirAprovarOrcamento, so a quote with code 3 must pass both checks.
                    if (HelperObject.Is<Aprovado>(codigoMovimentacao) && movimentacao.Tipo == TipoMovimentacao.OrcamentoSaida)
                        if (DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirAprovarOrcamento>() == null)
                            return;

                    // Invalidating any type other than the two invalidation documents is gated by
                    // PermitirInutilizar instead of the Inutilizacao view check above.
                    if (HelperObject.Is<Inutilizado>(codigoMovimentacao))
                        if (movimentacao.Tipo != TipoMovimentacao.PedidoInutilizacaoDFe
                            && movimentacao.Tipo != TipoMovimentacao.ValidacaoInutilizacao)
                            if (DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirInutilizar>() == null)
                                return;

                    // Cancelling invalidation requests, service invoices, provisional service
                    // receipts or NFS-e returns requires PermitirCancelarDocumentoFiscal.
                    if (HelperObject.Is<Cancelado>(codigoMovimentacao))
                        if (movimentacao.Tipo == TipoMovimentacao.PedidoInutilizacaoDFe
                            || movimentacao.Tipo == TipoMovimentacao.ValidacaoInutilizacao
                            || movimentacao.Tipo == TipoMovimentacao.NotaFiscalServicoSaida
                            || movimentacao.Tipo == TipoMovimentacao.ReciboProvisorioServicoSaida
                            || movimentacao.Tipo == TipoMovimentacao.DevolucaoSaidaNFSe)
                            if (DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirCancelarDocumentoFiscal>() == null)
                                return;

                    // An NFS-e with Numero 0 cannot be concluded; the user is told why and nothing
                    // is sent.
                    if (movimentacao.Numero == 0
                        && HelperObject.Is<Concluido>(codigoMovimentacao)
                        && movimentacao.Tipo == TipoMovimentacao.NotaFiscalServicoSaida)
                    {
                        DialogoFactory.MostrarDialogoConfirma("A NFS-e não pode ser concluída com numeração zerada.");
                        return;
                    }

                    // Product and consumer invoices share the same cancellation permission as the
                    // service documents checked earlier.
                    if (HelperObject.Is<Cancelado>(codigoMovimentacao))
                        if (movimentacao.Tipo == TipoMovimentacao.NotaFiscalSaida
                            || movimentacao.Tipo == TipoMovimentacao.NotaFiscalConsumidorSaida)
                            if (DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirCancelarDocumentoFiscal>() == null)
                                return;

                    // The defaults used when no reason dialog applies: an empty observation and
                    // reason 0.
                    var observacao = string.Empty;
                    var motivoCancelamento = 0;

                    // This flag is passed to the free-text observation dialog below and covers
                    // every situation kind except those not listed, such as Concluido or Pronto.
                    var aceitaConfirmacaoSemMotivo =
                        HelperObject.Is<Cancelado>(codigoMovimentacao)
                        || HelperObject.Is<Inutilizado>(codigoMovimentacao)
                        || HelperObject.Is<Rejeitado>(codigoMovimentacao)
                        || HelperObject.Is<Entregue>(codigoMovimentacao)
                        || HelperObject.Is<Aprovado>(codigoMovimentacao)
                        || HelperObject.Is<Recebido>(codigoMovimentacao)
                        || HelperObject.Is<Devolvido>(codigoMovimentacao);


                    // For service invoices under these two NFS-e standards, any situation except
                    // Inutilizado first needs the user to accept a system-only change; answering
                    // anything but Yes aborts.
                    if (!HelperObject.Is<Inutilizado>(codigoMovimentacao)
                        && movimentacao.Tipo == TipoMovimentacao.NotaFiscalServicoSaida
                        && (DadosSistema.ConfiguracaoServidorDto.NFe.PadraoNfse == PadraoNfse.JsonAbrascidtn2023_1
                          || DadosSistema.ConfiguracaoServidorDto.NFe.PadraoNfse == PadraoNfse.Abrasf2_04))
                    {
                        if (DialogoFactory.MostrarDialogoSimNao("O seu município disponibiliza cancelamento de NFS-e apenas através do portal. Deseja cancelar a NFS-e apenas no Sistema?", false, 0, HorizontalAlignment.Center) != MessageBoxResult.Yes)
                            return;

                        DialogoFactory.MostrarDialogoConfirma("A NFS-e será cancelada no Sistema. Também é necessário executar o cancelamento no portal da prefeitura.");
                    }

                    // The branches below are mutually exclusive and pick how the observation is
                    // gathered: a fixed reason list for three groups of NFS-e standards, otherwise
                    // free text.
                    if (!HelperObject.Is<Inutilizado>(codigoMovimentacao)
                        && movimentacao.Tipo == TipoMovimentacao.NotaFiscalServicoSaida
                        && (DadosSistema.ConfiguracaoServidorDto.NFe.PadraoNfse == PadraoNfse.ABRASF_2_2
                             || DadosSistema.ConfiguracaoServidorDto.NFe.PadraoNfse == PadraoNfse.ImportAuto2011))
                    {
                        var motivosCancelamento = HelperEnum.ObterParDeValores<MotivoCancelamentoPadraoInfIsc>();

                        var parDeValoresPadrao = DialogoFactory.MostrarDialogoComboBox<KeyValuePair<string, MotivoCancelamentoPadraoInfIsc>>
                            ("Informe o motivo do cancelamento",
                            "Observação",
                            motivosCancelamento,
                            "Key",
                            true);

                        // Choosing the Nenhum entry, or whatever the combo returns when nothing is
                        // picked, cancels the change.
                        if (parDeValoresPadrao.Value == MotivoCancelamentoPadraoInfIsc.Nenhum)
                            return;

                        // This standard stores the full enum description as the observation and
                        // the enum's integer value as MotivoCancelamento.
                        observacao = HelperEnum.RetornarDescricao(parDeValoresPadrao.Value);
                        motivoCancelamento = (int)parDeValoresPadrao.Value;
                    }
                    else if (!HelperObject.Is<Inutilizado>(codigoMovimentacao)
                              && movimentacao.Tipo == TipoMovimentacao.NotaFiscalServicoSaida
                                && DadosSistema.ConfiguracaoServidorDto.NFe.PadraoNfse == PadraoNfse.ABRASF_2_3)
                    {
                        var motivosCancelamento = HelperEnum.ObterParDeValores<MotivoCancelamentoPadraoDsf>();

                        var parDeValoresPadrao = DialogoFactory.MostrarDialogoComboBox<KeyValuePair<string, MotivoCancelamentoPadraoDsf>>
                            ("Informe o motivo do cancelamento",
                            "Observação",
                            motivosCancelamento,
                            "Key",
                            true);

                        if (parDeValoresPadrao.Value == MotivoCancelamentoPadraoDsf.Nenhum)
                            return;

                        // Unlike the branch above, this one stores the short description.
                        observacao = HelperEnum.RetornarDescricaoCurta(parDeValoresPadrao.Value);
                        motivoCancelamento = (int)parDeValoresPadrao.Value;
                    }
                    else if (!HelperObject.Is<Inutilizado>(codigoMovimentacao)
                        && movimentacao.Tipo == TipoMovimentacao.NotaFiscalServicoSaida
                            && (DadosSistema.ConfiguracaoServidorDto.NFe.PadraoNfse == PadraoNfse.SigCorp
                           || DadosSistema.ConfiguracaoServidorDto.NFe.PadraoNfse == PadraoNfse.SigCorp3))
                    {
                        var motivosCancelamento = HelperEnum.ObterParDeValores<MotivoCancelamentoPadraoSigCorp>();

                        var parDeValoresPadrao = DialogoFactory.MostrarDialogoComboBox<KeyValuePair<string, MotivoCancelamentoPadraoSigCorp>>
                            ("Informe o motivo do cancelamento",
                            "Observação",
                            motivosCancelamento,
                            "Key",
                            true);

                        if (parDeValoresPadrao.Value == MotivoCancelamentoPadraoSigCorp.Nenhum)
                            return;

                        // Same mapping as the branch above, with the short description and the
                        // integer enum value.
                        observacao = HelperEnum.RetornarDescricaoCurta(parDeValoresPadrao.Value);
                        motivoCancelamento = (int)parDeValoresPadrao.Value;
                    }
                    else
                    {
                        // Free-text path: the observation is filled through the ref parameter, and
                        // any result other than OK aborts.
                        if (DialogoFactory.MostrarDialogoEntradaString(ref observacao, "Observação",
                                codigoMovimentacao.ObterDescricao(), new Pergunta(), false, false, aceitaConfirmacaoSemMotivo, null, false, true) != MessageBoxResult.OK)
                            return;

                        // The text is lowercased before HelperString.PrimeiraLetraMaiuscula runs;
                        // a null result from the dialog stays null.
                        observacao = observacao != null ? HelperString.PrimeiraLetraMaiuscula(observacao.ToLower()) : null;
                    }

                    // This is the last chance to back out; nothing has been sent to the service
                    // yet.
                    if (DialogoFactory.MostrarDialogoSimNao(string.Format("Tem certeza que deseja alterar a situação da movimentação para {0}?", ((CodigoDescricao)codigoMovimentacao).Descricao)) != MessageBoxResult.Yes)
                        return;

                    // A Pronto change with no observation records the situation's own description
                    // instead.
                    if (observacao == null && HelperObject.Is<Pronto>(codigoMovimentacao))
                    {
                        observacao = ((CodigoDescricao)codigoMovimentacao).Descricao;
                    }

                    // From here the server is called; the finally block hides this loader. It also
                    // calls EsconderLoader on the earlier returns, when no loader was shown.
                    LoaderProcessoService.MostrarLoader(string.Format("Adicionando situação {0}...", codigoMovimentacao.ObterDescricao()));

                    // ToStringEmptyWhenNull turns a still-null observation into text before it is
                    // sent.
                    var situacaoMovimentacaoDto = new HistoricoDto()
                    {
                        MovimentacaoReferencia = this.Itens.Selecionado.Dto.Id,
                        SituacaoMovimentacao = dto,
                        Observacao = HelperString.ToStringEmptyWhenNull(observacao),
                        MotivoCancelamento = motivoCancelamento
                    };

                    // Invalidating a service invoice takes two calls, IncluirOutrasMovimentacoes
                    // and then AdicionarMovimentacao. The returned movement's references are
                    // reloaded so the list also reflects them.
                    if (HelperObject.Is<Inutilizado>(codigoMovimentacao)
                        && movimentacao.Tipo == TipoMovimentacao.NotaFiscalServicoSaida)
                    {
                        await _service.Canal(sc => sc.IncluirOutrasMovimentacoes(situacaoMovimentacaoDto));

                        var movimentacaoDto = await _service.Canal(sc => sc.AdicionarMovimentacao(situacaoMovimentacaoDto));

                        foreach (var movimentacaoReferenciada in movimentacaoDto.MovimentacoesReferenciadas.Select(x => x.MovimentacaoReferencia))
                        {
                            var movimentacaoReferenciadaDto = await _service.Canal(sc => sc.Retornar(movimentacaoReferenciada));

                            // Posicionar moves the list selection to the referenced movement; the
                            // row is updated only if that positioning found a valid item.
                            this.Itens.Posicionar(x => x.Dto.Id.Equals(movimentacaoReferenciadaDto.Id));

                            if (this.Itens.SelecionadoValido)
                                this.Itens.Atualizar(movimentacaoReferenciadaDto);
                        }
                    }

                    // The movement is fetched again so the notification, the payment reversal
                    // check and the list row all use what the server now holds.
                    var movimentacaoDtoRetornar = await _service.Canal(sc => sc.Retornar(this.Itens.Selecionado.Dto.Id));

                    // DeveEstornarShipay compares the movement as it was before the change with
                    // the reloaded one. If ObterShipayService returns null, the reversal is
                    // skipped.
                    if (DeveEstornarShipay(movimentacao, movimentacaoDtoRetornar))
                        DadosSistema.ObterShipayService()?.EstornarPagamentos(movimentacaoDtoRetornar);

                    this.Notificacao.MostrarNotificacao($"Movimentação: {movimentacaoDtoRetornar.Numero} - {movimentacaoDtoRetornar.Historico.Observacao}");

                    // The server's history text is searched for this phrase to tell the user the
                    // city portal still needs a manual cancellation.
                    if (movimentacaoDtoRetornar.Historico.Observacao.Contains("Essa operação não é suportada para esta cidade"))
                        DialogoFactory.MostrarDialogoConfirma("Essa operação não é suportada para esta cidade. \nA nota foi cancelada no sistema, porém, deverá ser cancelada no portal da prefeitura.");

                    if (HelperObject.IsNull(Itens))
                        return;

                    // The list row matching the reloaded Id is selected and replaced with the
                    // fresh DTO.
                    Itens.Posicionar(x => x.Dto.Id.Equals(movimentacaoDtoRetornar.Id));

                    Itens.Atualizar(movimentacaoDtoRetornar);

                    // The situation code is handed on as the final step, after the list is
                    // refreshed.
                    DormirAsyncRecuperarFoco(codigoMovimentacao);
                }
            }
            catch (Exception ex)
            {
                // Errors are matched by their message text. A message containing "Duplicidade" on
                // a selected movement of model "55" or "65" triggers ConsultarSituacao after the
                // dialog.
                if (ex.Message.Contains("Duplicidade"))
                {
                    // Quando o erro for tipo: Duplicidade, vamos chamar a consultar situação...
                    if (this.Itens.Selecionado.Dto.Modelo.Modelo == "55" || this.Itens.Selecionado.Dto.Modelo.Modelo == "65")
                    {
                        DialogoFactory.MostrarDialogoConfirma(string.Format("{0}.\nSerá realizada a consulta da situação do documento fiscal eletrônico.", ex.Message));
                        await this.ConsultarSituacao();
                    }
                    else
                        DialogoFactory.MostrarDialogoConfirma(string.Format("{0}.", ex.Message));
                }
                else
                {
                    // Any other failure, including the denied-access exception thrown above, is
                    // shown verbatim.
                    DialogoFactory.MostrarDialogoConfirma(ex.Message);
                }
            }
            finally
            {
                // Runs after every path, including the early returns and exceptions, so the loader
                // never stays on screen.
                LoaderProcessoService.EsconderLoader();
            }
        }
    }
}
