/*
 * Drives the purchase invoice entry form on top of the shared fiscal entry form base. The
 * constructor builds the tabs, re-checks imported products, warns about fuel items with
 * zero-quantity tanks, and hooks property changes on the document and person detail view models.
 * Whenever number, series, sub-series or person change, the form asks the purchase service whether
 * the note is already registered. When the movement carries a DevolucaoId, a deferred step loads
 * active CFOP return relations and opens RelacaoCfopView. A one-shot subscription then waits for
 * GravouRelacaoCfopsEvent to rewrite the items' fiscal operations and recalculate the movement
 * locally through the projection layer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Beneficios;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Movimentacoes.Base.Notificacao;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Abas;
using Prism.Regions;
using System.Threading;
using MelriRa.Infrastructure.Crosscutting.Model.TiposPrioridadesMovimentacao;
using Otus.Modulo.Movimentacoes.Base;
using Otus.Modulo.Movimentacoes.Base.ViewModels.ItensImportacao;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Totalizacoes;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Transportes;
using Otus.Modulo.Movimentacoes.Events;
using Otus.Infraestrutura.Models.Icones;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesCfopDevolucao;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;

namespace Otus.Modulo.Movimentacoes.Entradas.ViewModels.NotaFiscalCompra
{
    public class NotaFiscalCompraFormulario : MovimentacaoEntradaDocumentoFiscalFormulario<NotaFiscalCompraViewModel, DocumentoFiscalTotalizacaoProdutoServicoViewModel, TransporteVolumesViewModel>
    {
        /// <summary>
        /// Service channel used here for the duplicate-note check; the same instance is also handed
        /// to the base form.
        /// </summary>
        private readonly IWService _service;
        /// <summary>
        /// Callback that opens a view by name with navigation parameters; used only to open
        /// RelacaoCfopView.
        /// </summary>
        private readonly Action<NavigationParameters, string> _navegarView;
        /// <summary>
        /// Holds the GravouRelacaoCfopsEvent subscription created in RelacionarCfops;
        /// AtualizarCfopItens disposes and clears it on the first event, so only one result is
        /// applied.
        /// </summary>
        private IDisposable _disposable;
        /// <summary>
        /// Kept so VerificarNotaCadastrada can refresh the adjustment-registration visibility; it
        /// is also the model shown in the additional data tab.
        /// </summary>
        private ObservacaoDocumentoFiscalViewModel _observacaoDocumentoFiscalViewModel;

        public NotaFiscalCompraFormulario(MovimentacaoDto dto,
            IWService service,
            IAutenticacaoService autenticacaoService,
            Action<string, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico,
            Action<ISelecaoCommandParameter, Action> navegarEstoque,
            Action<NavigationParameters, string> navegarView,
            NavigationBase navigationBase) :
            base(
                dto, service, autenticacaoService, pesquisarProdutoServico, navegarEstoque, navigationBase)
        {
            _navegarView = navegarView;
            _service = service;

            // Must run before the handlers below are attached, because VerificarNotaCadastrada
            // dereferences _observacaoDocumentoFiscalViewModel, which CriarAbas creates.
            CriarAbas();

            ItensImportacao.VerificarProdutosImportados(dto, false);
            VerificarCombustivelImportadoSemTanques();
            // Both handlers are removed again in Dispose.
            PrincipalViewModel.DocumentoFiscalViewModel.PropertyChanged += VerificarNotaCadastrada;
            PrincipalViewModel.PessoaDetalheViewModel.PropertyChanged += VerificarNotaCadastrada;

            // CFOP relation is only offered for movements with a DevolucaoId; otherwise
            // construction ends here.
            if (string.IsNullOrEmpty(Dto.DevolucaoId))
                return;

            // Waits 500 ms on a background task, then marshals to the main thread, so
            // RelacionarCfops runs after the constructor has returned and on the thread that owns
            // the UI.
            Task.Factory.StartNew(() => Thread.Sleep(500))
                .ContinueWith(x =>
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        RelacionarCfops(Dto);
                    });
                });
        }

        private void RelacionarCfops(MovimentacaoDto dto)
        {
            // Loads page 1 of active relations with an empty filter and a page size of
            // short.MaxValue (32767), blocking on .Result until the service answers.
            var relacoesCfopDevolucao = DadosSistema.GetService().Canal<IRelacaoCfopDevolucaoModuleService, Task<PaginaEntityDto>>(service => service.PesquisarAtivosAsync(string.Empty, 1, short.MaxValue)).Result.Lista.OfType<RelacaoCfopDevolucaoDto>();

            // Groups the items' fiscal operations by CFOP code, giving one ItemRelacaoCfop per
            // distinct code; items with codes A, A, B yield two entries.
            var cfops = dto.Itens.Select(i => i.OperacaoFiscal)
                .GroupBy(op => new Tuple<int>(op.Cfop.Codigo), (key, group) => new ItemRelacaoCfop(key.Item1));

            var itensCfop = new List<ItemRelacaoCfop>();
            foreach (var relacaoCfop in cfops)
            {
                // Uses the first relation whose origin CFOP code matches; when none match, the
                // destination passed on is null.
                var operacaoFiscalDestino = relacoesCfopDevolucao.FirstOrDefault(x => x.OperacaoFiscalOrigem.Cfop.Codigo.Equals(relacaoCfop.CodigoCfop))?.OperacaoFiscalDestino;
                relacaoCfop.SetarOperacaoFiscalCorrespondente(operacaoFiscalDestino);
                itensCfop.Add(relacaoCfop);
            }
            // A new Guid is used as ID on each call.
            _navegarView(new NavigationParameters
            {
                { "ID", Guid.NewGuid().ToString() },
                { "Icone", new IconeCfop() },
                { "dto", itensCfop }
            }, "RelacaoCfopView");
            // Subscribes only after the view has been opened; the saved relations come back
            // through this event.
            _disposable = DadosSistema.GetEventPublisher().GetEvent<GravouRelacaoCfopsEvent>().Subscribe(@event => { AtualizarCfopItens(@event.RelacoesCfop); });
        }

        /// <summary>
        /// Drops the subscription first, so later events are ignored. Then, for each relation, it
        /// replaces OperacaoFiscal on every item whose current CFOP code equals the relation's
        /// code, and finally recalculates the movement.
        /// </summary>
        private void AtualizarCfopItens(IEnumerable<RelacaoCfop> relacoesCfop)
        {
            _disposable?.Dispose();
            _disposable = null;
            foreach (var relacaoCfop in relacoesCfop)
            {
                foreach (var item in Dto.Itens.Where(i => i.OperacaoFiscal.Cfop.Codigo == relacaoCfop.CodigoCfop))
                {
                    item.OperacaoFiscal = relacaoCfop.OperacaoFiscalCorrespondente;
                }
            }
            ObterMovimentacaoCalculada();
        }

        /// <summary>
        /// Shows one confirmation dialog listing, as "code - description" lines, every fuel item
        /// that has at least one tank with quantity zero; no dialog appears when no item qualifies.
        /// </summary>
        private void VerificarCombustivelImportadoSemTanques()
        {
            var itens = Dto.Itens.Where(i => i.ProdutoServico.Tipo == TipoProdutoServico.Combustivel && i.Tanques.Any(x => x.Quantidade == 0)).ToListEmptyWhenNull();
            if (!itens.Any()) return;
            var mensagem = itens.Aggregate("", (current, itemDto) => current + string.Format("{0} - {1}\n", itemDto.ProdutoServico.CodigoInterno, itemDto.ProdutoServico.Descricao));

            DialogoFactory.MostrarDialogoConfirma(string.Format("Os seguintes itens estão cadastrados como 'Combustível' porém foram importados sem informação de quantidade:\n{0}", mensagem), false, HorizontalAlignment.Center);
        }

        /// <summary>
        /// A ModeloSelecionado change only refreshes visibility. The duplicate check runs only for
        /// SubSerie, Numero, Serie or NomePessoa changes, and only when the number is nonzero and
        /// the series and person id are not blank.
        /// </summary>
        private void VerificarNotaCadastrada(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName.Equals("ModeloSelecionado"))
            {
                _observacaoDocumentoFiscalViewModel.AtualizarVisibilidadeGerarRegistroAjuste();
            }

            if (!args.PropertyName.Equals("SubSerie")
                && !args.PropertyName.Equals("Numero")
                && !args.PropertyName.Equals("Serie")
                && !args.PropertyName.Equals("NomePessoa"))
                return;

            if (Dto.Numero == 0 || string.IsNullOrWhiteSpace(Dto.Serie) || string.IsNullOrWhiteSpace(Dto.Pessoa.Id))
            {
                return;
            }

            // Any exception raised by the service call is shown to the user as a dialog with its
            // message instead of propagating.
            try
            {
                _service.Canal<ICompraModuleService>(service =>
                {
                    service.VerificarNotaJaCadastrada(Dto);
                });
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message, false, HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// After the base links the selected movements, imported products are checked again, this
        /// time against the updated dto.
        /// </summary>
        protected override async Task ReferenciarMovimentacoes(IEnumerable<MovimentacaoBaseDto> movimentacoes)
        {
            await base.ReferenciarMovimentacoes(movimentacoes);
            ItensImportacao.VerificarProdutosImportados(DtoAtualizado, false);
        }

        protected override void PrincipalViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // The duplicate check runs before the base handling of the same change.
            VerificarNotaCadastrada(sender, propertyChangedEventArgs);
            base.PrincipalViewModelOnPropertyChanged(sender, propertyChangedEventArgs);
        }

        /// <summary>
        /// Tab order is header, general information, items, totals, payment, additional data. The
        /// referencing tab receives ValidarMovimentacoesSelecionadasParaReferenciar, which rejects
        /// a selection by throwing.
        /// </summary>
        private void CriarAbas()
        {
            _observacaoDocumentoFiscalViewModel = new ObservacaoDocumentoFiscalViewModel(Dto);
            AdicionarProjetarAbas(new CabecalhoAbaViewModel(PrincipalViewModel),
                new InformacoesGeraisAbaViewModel(new MovimentacoesReferenciadaViewModel(Dto,
                async idsMovimentacoes => { await ReferenciarMovimentacoes(idsMovimentacoes); },
                ValidarMovimentacoesSelecionadasParaReferenciar)),
                new ItensAbaViewModel(ItensViewModel),
                new TotalizacaoAbaViewModel(TotalizacaoViewModel),
                new PagamentoAbaViewModel(PagamentoViewModel),
                new DadosAdicionaisAbaViewModel(_observacaoDocumentoFiscalViewModel));
        }

        /// <summary>
        /// Throws when any selected movement is not a purchase order, and then when any has a
        /// situation that does not map to IPendente. An empty selection passes both checks.
        /// </summary>
        private void ValidarMovimentacoesSelecionadasParaReferenciar(IEnumerable<MovimentacaoBaseDto> movimentacoesReferenciadas)
        {
            if (movimentacoesReferenciadas.Any(x => x.Tipo != TipoMovimentacao.PedidoCompra))
            {
                throw new Exception("Somente movimentações de origem Pedido de Compra podem ser importadas.");
            }

            if (movimentacoesReferenciadas.Any(x => x.Situacao.Codigo.ObterPorCodigo().IsNot<IPendente>()))
            {
                throw new Exception("Somente movimentações de origem Pedido de Compra com situação 'Aguardando' podem ser importadas.");
            }
        }

        public override void Dispose()
        {
            PrincipalViewModel.DocumentoFiscalViewModel.PropertyChanged -= VerificarNotaCadastrada;
            PrincipalViewModel.PessoaDetalheViewModel.PropertyChanged -= VerificarNotaCadastrada;
            base.Dispose();
        }

        /// <summary>
        /// Flags every item as calculated by the system before projecting, and clears the flag on
        /// the returned items. Only Itens, ObservacaoCalculo, Total and TotalFinanceiro are copied
        /// back into Dto. On any failure the totalization's calculating state is cancelled and the
        /// exception is shown.
        /// </summary>
        public override void ObterMovimentacaoCalculada()
        {
            try
            {
                foreach (var item in Dto.Itens)
                {
                    item.CalculadoPeloSistema = true;
                }
                // Morphs Dto into the domain model using the current user name and the
                // configuration for the logged company, then projects the result back to a dto;
                // this is where totals are computed.
                var dto = MelriRa.Application.Core.Projections.MovimentacoesProjection.MovimentacaoProjection.ProjectedAsDto(MelriRa.Application.Core.Projections.MovimentacoesProjection.MovimentacaoProjection.Morfar(Dto, DadosSistema.NomeUsuario, MelriRa.Application.Core.Projections.AuxiliaresProjection.ConfiguracaoProjection.Morfar(DadosSistema.ConfiguracaoDto, DadosSistema.EmpresaLogada.Id)));
                foreach (var itemDto in dto.Itens)
                {
                    itemDto.CalculadoPeloSistema = false;
                }

                Dto.Itens = dto.Itens;
                Dto.ObservacaoCalculo = dto.ObservacaoCalculo;
                Dto.Total = dto.Total;
                Dto.TotalFinanceiro = dto.TotalFinanceiro;
                OnObterMovimentacaoCalculada();
            }
            catch (Exception e)
            {
                TotalizacaoViewModel.CancelarCalculando();
                HelperException.ShowLastException(e);
            }
        }
    }
}
