/*
 * These members act on movements held by a generic list view model: they add history entries,
 * merge or import auxiliary sales documents, and invoice quotes. Every server call goes through
 * `_service.Canal`, which runs a lambda against a service contract. Overloads that give explicit
 * type arguments target `IMovimentacaoSaidaModuleService`; the others use the default contract of
 * `TService`. Public entry points show a loader message first and then await the protected or
 * private `Task` wrappers. The history methods update `Itens` with the movement the server
 * returns.
 */
using DevExpress.Xpf.Bars;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Clientes;
using MelriRa.Application.Main.Dto.Empresas;
using MelriRa.Application.Main.Dto.Fornecedores;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Produtos;
using MelriRa.Application.Main.Dto.Transportadoras;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Domain.Main.Interfaces.Entities.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report;
using Otus.Infraestrutura.Helper;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.CamposRepository;
using Otus.Metadata.Genericos;
using Otus.Modulo.Movimentacoes.Acoes;
using Otus.Modulo.Movimentacoes.Base.Enums;
using Otus.Modulo.Movimentacoes.Base.NCM;
using Otus.Modulo.Movimentacoes.Base.Views.ImportarFichaOrdemProducao;
using Otus.Modulo.Movimentacoes.Base.Views.VendaOrdemServicoMaquina;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public abstract partial class ListaMovimentacao<TViewModel, TService, TModulo, TOrigem> : ListaReferencia<MovimentacaoBaseDto, TViewModel, TService, TModulo>
        where TViewModel : ViewModelAtivoBase<MovimentacaoBaseDto>, IViewModelPrincipal, IViewModelSelecao, new()
        where TService : IMovimentacaoService<MovimentacaoBaseDto>
    {
        /// <summary>
        /// Adds a history entry and changes the auxiliary service-order document status in one
        /// server call.
        /// </summary>
        public async Task AdicionarHistoricoStatusDocumentoAuxiliarOrdemServico(string observacao, StatusDocumentoAuxiliarOrdemServicoDto status)
        {
            // A refreshed copy of the selected movement is tried first, falling back to
            // `DtoSelecionado`; if both are null the method returns before any loader is shown.
            MovimentacaoBaseDto dto = await ObterItemSelecionadoAtualizado();

            if (HelperObject.IsNull(dto))
                dto = DtoSelecionado;

            if (HelperObject.IsNull(dto))
                return;

            LoaderProcessoService.MostrarLoader("Adicionando situação...");

            // The history entry is stamped with the local time and records the movement's current
            // `Situacao`, which is sent alongside the new status.
            await _service.Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoBaseDto>>(service => service.AdicionarHistoricoEStatusAsync(new HistoricoDto()
            {
                DataHora = DateTime.Now,
                MovimentacaoReferencia = dto.Id,
                Observacao = observacao,
                SituacaoMovimentacao = dto.Situacao
            }, status)).ContinueWith(task =>
            {
                // The continuation runs whether the call failed or succeeded; a fault is shown to
                // the user here and is not passed on to whoever awaits this method.
                if (task.IsFaulted)
                    HelperException.ShowLastException(task.Exception);
                else
                {
                    var item = task.Result;
                    // The notification text comes from the returned movement, for example
                    // `Movimentação: 120 - Conferido` for `Numero` 120 and an observation of
                    // `Conferido`.
                    Notificacao.MostrarNotificacao($"Movimentação: {item.Numero} - {item.Historico.Observacao}");

                    // The row in `Itens` is refreshed with the server's version of the movement;
                    // when `Itens` is null this step is skipped.
                    Itens?.Atualizar(item);
                }

            });
        }

        /// <summary>
        /// Follows the same steps as the status variant above but calls the default contract and
        /// changes no status.
        /// </summary>
        public async Task AdicionarHistorico(string observacao)
        {
            MovimentacaoBaseDto dto = await ObterItemSelecionadoAtualizado();

            if (HelperObject.IsNull(dto))
                dto = DtoSelecionado;

            if (HelperObject.IsNull(dto))
                return;

            LoaderProcessoService.MostrarLoader("Adicionando situação...");

            await _service.Canal(service => service.AdicionarHistoricoAsync(new HistoricoDto()
            {
                DataHora = DateTime.Now,
                MovimentacaoReferencia = dto.Id,
                Observacao = observacao,
                SituacaoMovimentacao = dto.Situacao
            })).ContinueWith(task =>
            {
                if (task.IsFaulted)
                    HelperException.ShowLastException(task.Exception);
                else
                {
                    var item = task.Result;
                    Notificacao.MostrarNotificacao($"Movimentação: {item.Numero} - {item.Historico.Observacao}");

                    Itens?.Atualizar(item);
                }

            });
        }

        /// <summary>
        /// Because of the `as` cast, this returns null when the service result is not a
        /// `MovimentacaoDto`.
        /// </summary>
        protected async Task<MovimentacaoDto> MesclarDocumentoAuxiliarVendaOrdemServico(MovimentacaoBaseDto movimentacaoBaseDto)
        {
            return await _service.Canal(service => service.MesclarDocumentoAuxiliarVendaOrdemServicoParaDto(movimentacaoBaseDto)) as MovimentacaoDto;
        }

        protected async Task<MovimentacaoGestaoEmpresarialDto> ObterMovimentacaoGestaoEmpresarial(string idMovimentacao)
        {
            return await _service.Canal(service => service.ObterMovimentacaoGestaoEmpresarial(idMovimentacao));
        }
        /// <summary>
        /// Converts the base DTO to `MovimentacaoDto` before sending it with the ids of the
        /// selected movements to be merged into it.
        /// </summary>
        protected async Task<MovimentacaoDto> MesclarDocumentoAuxiliarVendaOrdemServico(MovimentacaoBaseDto movimentacaoBaseDto, string[] idsMovimentacoesSeleciondas)
        {
            return await _service.Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoDto>>(service => service.MesclarDocumentoAuxiliarVendaOrdemServicoParaDto(HelperObject.To<MovimentacaoDto>(movimentacaoBaseDto), idsMovimentacoesSeleciondas));
        }
        /// <summary>
        /// Same shape as the service-order merge, but it calls the quote merge operation on the
        /// output-module contract.
        /// </summary>
        protected async Task<MovimentacaoDto> MesclarDocumentoAuxiliarVendaOrcamento(MovimentacaoBaseDto movimentacaoBaseDto, string[] idsMovimentacoesSeleciondas)
        {
            return await _service.Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoDto>>(service => service.MesclarDocumentoAuxiliarVendaOrcamentoParaDto(HelperObject.To<MovimentacaoDto>(movimentacaoBaseDto), idsMovimentacoesSeleciondas));
        }
        /// <summary>
        /// Imports the selected movements into the given one through the default contract of
        /// `TService`.
        /// </summary>
        protected async Task<MovimentacaoDto> ImportarServicos(MovimentacaoBaseDto movimentacaoBaseDto, string[] idsMovimentacoesSeleciondas)
        {
            return await _service.Canal(service => service.ImportarMovimentacoesParaDto(HelperObject.To<MovimentacaoDto>(movimentacaoBaseDto), idsMovimentacoesSeleciondas));
        }

        /// <summary>
        /// Entry point that returns nothing to await: it shows the loader, invoices the selected
        /// quotes, and prints only in the cases checked below.
        /// </summary>
        public async void FaturarDocumentoAuxiliarVendaOrcamento(MovimentacaoBaseDto movimentacaoBaseDto, TipoMovimentacao tipoMovimentacao, string[] idsMovimentacoesFaturar)
        {
            LoaderProcessoService.MostrarLoader("Emitindo...");

            var movimentacaoNota = await FaturarDocumentoAuxiliarVendaOrcamento(movimentacaoBaseDto, tipoMovimentacao, idsMovimentacoesFaturar);

            // Printing happens only when the result is a `MovimentacaoDto` and the type is
            // `NotaFiscal` or `NotaFiscalModeloDois`. The report is resolved by the name
            // `ModeloNotaFiscalPDV`, loaded with the result, and passed to the print service as a
            // one-item list.
            if (movimentacaoNota is MovimentacaoDto && (tipoMovimentacao == TipoMovimentacao.NotaFiscal || tipoMovimentacao == TipoMovimentacao.NotaFiscalModeloDois))
                _ioc.Resolve<INotaFiscalReportService>()
                    .ToPrint(new System.Collections.Generic.List<MelriRa.Infrastructure.Crosscutting.Report.Documents.INotaFiscalDocument>() { _ioc.Resolve<INotasFiscaisReport>(nameof(ModeloNotaFiscalPDV)).Carregar((MovimentacaoDto)movimentacaoNota) });
        }

        /// <summary>
        /// `Task` wrapper that sends the movement, target type and ids to the invoicing operation
        /// and returns the service's result.
        /// </summary>
        private async Task<MovimentacaoBaseDto> FaturarDocumentoAuxiliarVendaOrcamento(MovimentacaoBaseDto movimentacaoBaseDto, TipoMovimentacao tipoMovimentacao, string[] idsMovimentacoesFaturar)
        {
            return await _service.Canal(service => service.FaturarDocumentoAuxiliarVendaOrcamento(movimentacaoBaseDto, tipoMovimentacao, idsMovimentacoesFaturar));
        }

        private bool mesclandoDocumentoAuxiliarVendaOrdemServico = false;
        private bool mesclandoDocumentoAuxiliarVendaOrcamento = false;
        private bool importandoServicos = false;
        private bool importantoProdutosEServicos = false;
        private string viewAdicionarFicha;

        /// <summary>
        /// Shows a loader naming the sale type, merges the selected movements, and then may load
        /// the merged movement's business-management data.
        /// </summary>
        public async void MesclarDocumentoAuxiliarVendaOrdemServico(MovimentacaoBaseDto movimentacaoBaseDto, TipoDocumento tipoDocumento, TipoVenda tipoVenda, string[] idsMovimentacoesSeleciondas)
        {
            LoaderProcessoService.MostrarLoader($"Juntando {tipoVenda.GetDescription()}...");

            // `benetixio` is true for every `TipoVenda` except `OrdemServico`.
            var benetixio = !tipoVenda.Equals(TipoVenda.OrdemServico);

            var movimentacaoMesclada = (MovimentacaoDto)(await MesclarDocumentoAuxiliarVendaOrdemServico(movimentacaoBaseDto, idsMovimentacoesSeleciondas));

            // When true, the business-management data is requested by the merged movement's `Id`;
            // the returned value is awaited but not stored.
            if (benetixio == true)
                await ObterMovimentacaoGestaoEmpresarial(movimentacaoMesclada.Id);
        }

        public async void MesclarDocumentoAuxiliarVendaOrcamento(MovimentacaoBaseDto movimentacaoBaseDto, TipoDocumento tipoDocumento, TipoVenda tipoVenda, string[] idsMovimentacoesSeleciondas)
        {
            // The verb is singular for `TipoDocumento.Produto` and plural for any other document
            // type.
            var help = tipoDocumento == TipoDocumento.Produto ? "juntou" : "juntaram";

            // With one id and `Produto` the message reads `Produto juntou...`; with three ids and
            // another type it reads `Produtos juntaram...`.
            LoaderProcessoService.MostrarLoader($"Produto{(idsMovimentacoesSeleciondas.Length != 1 ? "s" : "")} {help}...");

            // Awaits the quote merge; the result is cast to `MovimentacaoDto` but not used
            // afterwards.
            var movimentacaoMesclada = (MovimentacaoDto)(await MesclarDocumentoAuxiliarVendaOrcamento(movimentacaoBaseDto, idsMovimentacoesSeleciondas));
        }
    }
}
