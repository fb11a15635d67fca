/*
 * Turns the outgoing movements selected in the list into new documents: it bills them into an
 * electronic invoice or a manual note, or merges them into one DavOs or Dav document. The action
 * methods call Adicionar (or open the partial import view) with the chosen movement Ids, and some
 * of them first run ValidarClienteValorAtraso. The Pode... methods decide whether an action is
 * available. They read the multi-selection MovimentacoesSelecionadas, or Itens.Selecionado when
 * nothing is multi-selected. A multi-selection qualifies only when every item shares one Pessoa Id
 * and each item passes its own per-document check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Prism.Regions;
using Otus.Infraestrutura.Models;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.Dav;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.DavOs;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalEletronicaSaida;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaManual;
using Otus.Modulo.Movimentacoes.Saidas.Views.Dav;
using Otus.Modulo.Movimentacoes.Saidas.Views.DavOs;
using Otus.Modulo.Movimentacoes.Saidas.Views.NotaFiscalEletronicaSaida;
using Otus.Modulo.Movimentacoes.Saidas.Views.NotaManual;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{   
    public partial class MovimentacaoSaidaListaViewModel : ListaMovimentacao<MovimentacaoListaItemViewModel, IMovimentacaoSaidaModuleService, MovimentacaoSaida, IOrigemSaida>
    {
        /// <summary>
        /// Checks overdue clients first; a false result cancels the billing with no further dialog.
        /// Either the partial import view or the NFe form is then opened.
        /// </summary>
        private void Faturar(IEnumerable<MovimentacaoBaseDto> dtos)
        {
            if (!ValidarClienteValorAtraso(dtos))
                return;

            // All is true for an empty sequence. Example: an administrator with two non-delivery
            // Dav movements goes to the import view. If one of them were a DavOs, the NFe form
            // would open with both Ids instead.
            if (DadosSistema.IsAdministrador &&
                dtos.All(x => x.Tipo == TipoMovimentacao.Dav && !x.IsDelivery))
            {
                // The Action lets the import view hand back the MovimentacaoDto it builds, which
                // AdicionarMovimentacaoImportada then opens in the NFe form.
                Navegar("ImportacaoParcialFichaView", navigationResult => { }, new NavigationParameters { { "MovimentacoesSelecionadas", dtos }, { "AdicionarMovimentacaoImportada", new Action<MovimentacaoDto>(AdicionarMovimentacaoImportada) } });
                return;
            }

            Adicionar<NotaFiscalEletronicaSaidaViewModel>(nameof(NotaFiscalEletronicaSaidaFichaAdicionarView), TipoMovimentacao.Nfe, dtos.Select(x => x.Id).ToArray(), false, false, false, false);
        }
        private void FaturarDocumentoAuxiliarParaNotaManual()
        {
            try
            {
                // With a multi-selection all of its Ids are billed; otherwise only the highlighted
                // item's Id is used.
                if (MovimentacoesSelecionadas.Any())
                {
                    // More than one item picks the plural wording of the confirmation; answering
                    // anything but Yes aborts before any document is created.
                    string documentosSelecionados = MovimentacoesSelecionadas.ToList().Count > 1 ? "os documentos selecionados" : "o documento selecionado";
                    if (DialogoFactory.MostrarDialogoSimNao($"Tem certeza que deseja faturar {documentosSelecionados}?") != MessageBoxResult.Yes)
                        return;
                    Adicionar<NotaManualViewModel>(nameof(NotaManualFichaAdicionarView), TipoMovimentacao.NotaManual, MovimentacoesSelecionadas.Select(x => x.Dto.Id).ToArray(), false, false, false, true);
                }
                else
                {
                    if (DialogoFactory.MostrarDialogoSimNao("Tem certeza que deseja faturar o documento selecionado?") != MessageBoxResult.Yes)
                        return;
                    Adicionar<NotaManualViewModel>(nameof(NotaManualFichaAdicionarView), TipoMovimentacao.NotaManual, new[] {Itens.Selecionado.Dto.Id}, false, false, false, true);
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown to the user as a message dialog and is not rethrown.
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }
        /// <summary>
        /// Returns true straight away when the overdue-client alert is switched off. Otherwise
        /// movements are grouped by Pessoa Id, so each distinct client is fetched once through the
        /// Pessoa service. Example: one client with ValorEmAtraso 150 gets the warning. Anything
        /// but OK returns false, and after OK the result depends on the permission check.
        /// </summary>
        private bool ValidarClienteValorAtraso(IEnumerable<MovimentacaoBaseDto> dtos)
        {
            if (!DadosSistema.ConfiguracaoDto.Saida.AlertarClienteInadimplente.Valor)
                return true;

            foreach (var pessoa in dtos.Select(dto => dto.Pessoa).GroupBy(pessoa => pessoa.Id))
            {
                var clienteDto = _service.Canal<IPessoaModuleService, ClienteDto>(service => service.ObterClienteDto(pessoa.FirstOrDefault().Id));
                if (clienteDto.ValorEmAtraso <= 0)
                    return true;

                if (DialogoFactory.MostrarDialogoConfirmaInformacaoOculta(clienteDto.AvisoValorEmAtraso, "Situação 1. Verifique!") != MessageBoxResult.OK)
                    return false;
                
                // A null result from the PermitirVenderParaInadimplente permission check blocks
                // the operation.
                if (DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirVenderParaInadimplente>() == null)
                    return false;
            }
            return true;
        }

        private void AdicionarMovimentacaoImportada(MovimentacaoDto dto)
        {
            // The client is re-read before the form opens, and the default observation is appended
            // after a line break only when it is non-empty; an empty setting appends nothing.
            dto.Pessoa.Cliente = AtualizarValoresCliente(dto);
            //adiciona o texto padrão na observação
            dto.Observacao += HelperString.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Saida.ObservacaoPadrao.Valor)
                ? string.Empty : $"{Environment.NewLine}{HelperObject.ToStringOrEmpty(DadosSistema.ConfiguracaoDto.Saida.ObservacaoPadrao.Valor)}";

            // Opens the NFe form with the prepared dto itself rather than with movement Ids.
            NavegarFicha(nameof(NotaFiscalEletronicaSaidaFichaAdicionarView), typeof(NotaFiscalEletronicaSaidaViewModel),
                dto);
        }

        /// <summary>
        /// Looks the client up by dto.Pessoa.Id and returns the new ClienteDto without touching
        /// dto; the caller assigns it.
        /// </summary>
        public ClienteDto AtualizarValoresCliente(MovimentacaoDto dto)
        {
            // atualiza a pessoa selecionada para atualizar o tipo pois pode ter sido alterado em outro documento
            return _service.Canal<IPessoaModuleService, ClienteDto>(service => service.ObterClienteDto(dto.Pessoa.Id));
        }

        /// <summary>
        /// False when PodeSelecionar is true, Itens is null, or there is neither a multi-selection
        /// nor a valid highlighted item. Example: three pending Dav movements of one client pass,
        /// but adding one from another client makes the grouping count 2 and the result false.
        /// </summary>
        private bool PodeFaturarDocumentoAuxiliar()
        {
            if (PodeSelecionar() || Itens.IsNull() || (!MovimentacoesSelecionadas.Any() && !Itens.SelecionadoValido))
                return false;
            if (!MovimentacoesSelecionadas.Any())
                return PodeFaturarDocumentoAuxiliar(Itens.Selecionado.Dto);
            return MovimentacoesSelecionadas.GroupBy(g => g.Dto.Pessoa.Id).Count() == 1 && 
                MovimentacoesSelecionadas.All(x => PodeFaturarDocumentoAuxiliar(x.Dto));
        }
        private bool PodeFaturarDocumentoAuxiliarParaNotaManual()
        {
            // Adds gates before the selection rules of PodeFaturarDocumentoAuxiliar: the
            // ManterNotaManual permission, the manual-note setting, a closed fiscal journey for
            // the ECF serial number, and not being a fuel station.
            if (Sessao.VerificarPermissao<MovimentacaoSaida, ManterNotaManual>() && DadosSistema.PodeEmitirNotaManualRetaguarda &&
               _registroRRepositoryPafBaseRead.JornadaFiscalFechada(_arquivoAuxiliarService.NumeroFabricacaoEcf) &&
                !DadosSistema.IsPostoCombustivel)
            {
                if (PodeSelecionar() || Itens.IsNull() || (!MovimentacoesSelecionadas.Any() && !Itens.SelecionadoValido))
                    return false;
                if (!MovimentacoesSelecionadas.Any())
                    return PodeFaturarDocumentoAuxiliar(Itens.Selecionado.Dto);
                return MovimentacoesSelecionadas.GroupBy(g => g.Dto.Pessoa.Id).Count() == 1 &&
                    MovimentacoesSelecionadas.All(x => PodeFaturarDocumentoAuxiliar(x.Dto));
            }
            return false;
        }

        private bool PodeFaturarDocumentoAuxiliar(MovimentacaoBaseDto dto)
        {
            // Only pending movements qualify, and the user must also be allowed to maintain
            // outgoing electronic invoices.
            if (!SituacoesMovimentacao.ObterPorCodigo(dto.Situacao.Codigo).Is<IPendente>() || !PodeManterNotaFiscalEletronicaSaida())
                return false;

            // Each type needs its own permission. A DavOs also requires PodeFaturarServicos to be
            // false, and any type other than the four listed yields false.
            return dto.Tipo == TipoMovimentacao.Dav ? PodeManterDav() : dto.Tipo == TipoMovimentacao.DavOs ? PodeManterDavOs() && !PodeFaturarServicos() :
                    dto.Tipo == TipoMovimentacao.OrcamentoVenda ? PodeManterOrcamento() : dto.Tipo == TipoMovimentacao.PreVenda && PodeManterPreVenda();
        }
        
        /// <summary>
        /// Unificar Ordem de Serviço (Documentos Auxiliares)
        /// </summary>
        private void MesclarDocumentoAuxiliarOrdemServico()
        {
            try
            {
                // Same pluralised confirmation as billing; errors in the merge are shown as a
                // dialog.
                string documentosSelecionados = MovimentacoesSelecionadas.ToList().Count > 1 ? "os documentos selecionados" : "o documento selecionado";
                if (DialogoFactory.MostrarDialogoSimNao($"Tem certeza que deseja mesclar {documentosSelecionados}?") != MessageBoxResult.Yes)
                    return;
                MesclarDocumentoAuxiliarOrdemServico(MovimentacoesSelecionadas.Select(x => x.Dto).ToList());
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        private void MesclarDocumentoAuxiliarOrdemServico(IEnumerable<MovimentacaoBaseDto> dtos)
        {
            if (!ValidarClienteValorAtraso(dtos))
                return;
            // Same overdue check as billing, then a single DavOs form is opened with every
            // selected Id.
            Adicionar<DavOsViewModel>(nameof(DavOsFichaAdicionarView), TipoMovimentacao.DavOs, dtos.Select(x => x.Id).ToArray(), true, false, false);
        }

        private bool PodeMesclarDocumentoAuxiliarOrdemServico()
        {
            // Merging uses the same selection gates and single-client rule as billing.
            if (PodeSelecionar() || Itens.IsNull() || (!MovimentacoesSelecionadas.Any() && !Itens.SelecionadoValido))
                return false;
            if (!MovimentacoesSelecionadas.Any())
                return PodeMesclarDocumentoAuxiliarOrdemServico(Itens.Selecionado.Dto);
            return MovimentacoesSelecionadas.GroupBy(g => g.Dto.Pessoa.Id).Count() == 1 &&
                MovimentacoesSelecionadas.All(x => PodeMesclarDocumentoAuxiliarOrdemServico(x.Dto));
        }

        private bool PodeMesclarDocumentoAuxiliarOrdemServico(MovimentacaoBaseDto dto)
        {
            // Situation codes 12, 4 and 2 are excluded, and the type must be DavOs. Because more
            // than one multi-selected movement is required, the single highlighted-item branch
            // always yields false.
            return dto.Situacao.Codigo != 12 && dto.Situacao.Codigo != 4 && dto.Situacao.Codigo != 2 &&
                   dto.Tipo == TipoMovimentacao.DavOs && PodeManterDavOs() && MovimentacoesSelecionadas.Count() > 1;
        }

        /// <summary>
        /// Unificar Vendas (Documentos Auxiliares)
        /// </summary>   
        private void MesclarDocumentoAuxiliarVenda()
        {
            try
            {
                // Confirmation wording and error handling mirror the service-order merge.
                string documentosSelecionados = MovimentacoesSelecionadas.ToList().Count > 1 ? "os documentos selecionados" : "o documento selecionado";
                if (DialogoFactory.MostrarDialogoSimNao($"Tem certeza que deseja mesclar {documentosSelecionados}?") != MessageBoxResult.Yes)
                    return;
                MesclarDocumentoAuxiliarVenda(MovimentacoesSelecionadas.Select(x => x.Dto).ToList());
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        private void MesclarDocumentoAuxiliarVenda(IEnumerable<MovimentacaoBaseDto> dtos)
        {
            if (!ValidarClienteValorAtraso(dtos))
                return;
            // Opens a single Dav form with all selected Ids once the overdue check passes.
            Adicionar<DavViewModel>(nameof(DavFichaAdicionarView), TipoMovimentacao.Dav, dtos.Select(x => x.Id).ToArray(), false, true, false);
        }
    }
}
