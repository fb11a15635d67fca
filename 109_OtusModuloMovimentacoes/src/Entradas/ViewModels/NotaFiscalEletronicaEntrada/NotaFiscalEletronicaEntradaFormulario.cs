/*
 * Drives the entry-side electronic invoice form: it builds the tabs, gives the general-information
 * view model callbacks into this class, and reacts to property changes on the principal view
 * model. Two flows open a view through `_navegarView` and then wait for a published event. One
 * relates imported items and runs only when the issue purpose code is 4. The other maps each item
 * CFOP to a correspondent operation and then recalculates the movement. The two pending
 * subscriptions and the stored rural-producer callback are shared state, and `Dispose` releases
 * any subscription still waiting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Abas;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Totalizacoes;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Transportes;
using Otus.Modulo.Movimentacoes.Events;
using Prism.Regions;

namespace Otus.Modulo.Movimentacoes.Entradas.ViewModels.NotaFiscalEletronicaEntrada
{
    public class NotaFiscalEletronicaEntradaFormulario : MovimentacaoEntradaDocumentoFiscalFormulario<NotaFiscalEletronicaEntradaViewModel, DocumentoFiscalTotalizacaoProdutoServicoViewModel, TransporteVolumesVeiculoViewModel>
    {
        /// <summary>
        /// Receives the current declarations, the form's `Dto` and a setter for the returned list;
        /// `DeclararImportacao` is the only caller.
        /// </summary>
        private readonly Action<IEnumerable<DeclaracaoImportacaoDto>, MovimentacaoDto, Action<IEnumerable<DeclaracaoImportacaoDto>>> _declararImportacao;
        private readonly Action<NavigationParameters, string> _navegarView;
        private readonly IEventPublisher _eventPublisher;
        /// <summary>
        /// Stays null until the general-information view model calls
        /// `ReferenciarDocumentoFiscalProdutorRural`; until then, property changes skip notifying
        /// it.
        /// </summary>
        private Action<bool, PessoaDto> _podeReferenciarDocumentoFiscalProdutorRural;
        private ObservacaoDocumentoFiscalViewModel _dadosAdicionais;
        private readonly InformacoesGeraisNotaFiscalEletronicaViewModel _informacoesGeraisViewModel;
        /// <summary>
        /// Subscriptions to the events published when the relation views save; each handler
        /// disposes its own subscription on the first event, and `Dispose` clears any still
        /// pending.
        /// </summary>
        private IDisposable _disposableGravouRelacaoCfopsEvent;
        private IDisposable _disposableGravouRelacaoImportacaoEvent;

        public NotaFiscalEletronicaEntradaFormulario(
            MovimentacaoDto dto,
            IWService service,
            IAutenticacaoService autenticacaoService,
            Action<string, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico,
            Action<ISelecaoCommandParameter, Action> navegarEstoque,
            Action<IEnumerable<DeclaracaoImportacaoDto>, MovimentacaoDto, Action<IEnumerable<DeclaracaoImportacaoDto>>> declararImportacao,
            Action<NavigationParameters, string> navegarView,
            IEventPublisher eventPublisher,
            NavigationBase navigationBase)
            : base(dto, service, autenticacaoService, pesquisarProdutoServico, navegarEstoque, navigationBase)
        {
            _declararImportacao = declararImportacao;
            _navegarView = navegarView;
            _eventPublisher = eventPublisher;

            // Callbacks passed in order: referencing movements, the selection check that throws,
            // registration of the rural-producer callback, and toggling validation on
            // referenced-movement tabs.
            _informacoesGeraisViewModel = new InformacoesGeraisNotaFiscalEletronicaViewModel(Dto, 
                async idsMovimentacoes => { await ReferenciarMovimentacoes(idsMovimentacoes); },
                ValidarMovimentacoesSelecionadasParaReferenciar, 
                ReferenciarDocumentoFiscalProdutorRural, 
                Validar);

            // Runs after `_informacoesGeraisViewModel` is assigned, because the
            // general-information tab wraps that instance.
            AdicionarAbas();
        }

        private void AdicionarAbas()
        {
            // Kept in a field so `OnObterMovimentacaoCalculada` can push the recalculated `Dto`
            // into it.
            _dadosAdicionais = new ObservacaoDocumentoFiscalViewModel(Dto);
            AdicionarProjetarAbas(new CabecalhoAbaViewModel(PrincipalViewModel),
                new InformacoesGeraisAbaViewModel(_informacoesGeraisViewModel),
                new ItensAbaViewModel(ItensViewModel),
                new TotalizacaoAbaViewModel(TotalizacaoViewModel),
                new PagamentoAbaViewModel(PagamentoViewModel),
                new DadosAdicionaisAbaViewModel(_dadosAdicionais),
                new DadosAgropecuariosAbaViewModel(new NotaFiscalEletronicaAgropecuarioViewModel(Dto.DadosAgropecuarios)));

            // For a devolution, the CFOP relation view opens only after a 500 ms background wait,
            // through `ThreadPrincipal`. `AtualizarIndicadorOperacao` is called in the
            // continuation itself, outside `ThreadPrincipal.Executar`.
            if (!string.IsNullOrEmpty(Dto.DevolucaoId))
            {
                Task.Factory.StartNew(() =>
                {
                    System.Threading.Thread.Sleep(500);

                }).ContinueWith(f =>
                {
                    ThreadPrincipal.Executar(() => { RelacionarCfops(Dto); });
                    _informacoesGeraisViewModel?.AtualizarIndicadorOperacao();
                });
            }
        }

        public override void OnObterMovimentacaoCalculada()
        {
            base.OnObterMovimentacaoCalculada();
            // The base recalculation runs first, so the additional-data view sees the updated
            // `Dto`.
            _dadosAdicionais.UpdateModel(Dto);
        }

        protected override ItensMovimentacaoEntradaViewModel CriarItensViewModel()
        {
                // Passes the local `DeclararImportacao`, so import-declaration requests from the
                // items view go through `_declararImportacao` together with this form's `Dto`.
                return new ItensNotaFiscalEletronicaEntradaViewModel(Dto, PesquisarProdutoServico, CriarItem, ObterItemCalculado, NavegarEstoque, DeclararImportacao, ObterMovimentacaoCalculada);            
        }

        protected override void PrincipalViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            base.PrincipalViewModelOnPropertyChanged(sender, propertyChangedEventArgs);

            // Once the callback is registered, it is re-invoked whenever the operation nature or
            // the person changes, with whether the nature's base type is `EntradaDevolucaoRural`.
            if (HelperObject.IsNotNull(_podeReferenciarDocumentoFiscalProdutorRural))
            {
                if (propertyChangedEventArgs.PropertyName
                    .Equals(nameof(NotaFiscalEletronicaEntradaViewModel.NaturezasOperacao)) || propertyChangedEventArgs.PropertyName.Equals(nameof(NotaFiscalEletronicaEntradaViewModel.PessoaDetalheViewModel)))
                {
                    _podeReferenciarDocumentoFiscalProdutorRural(Dto.NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.EntradaDevolucaoRural, Dto.Pessoa);
                }                
            }

            // A person change refreshes both the operation indicator and the buyer-presence
            // indicator on the general-information view.
            if (propertyChangedEventArgs.PropertyName
                .Equals(nameof(NotaFiscalEletronicaEntradaViewModel.PessoaDetalheViewModel)))
            {
                _informacoesGeraisViewModel?.AtualizarIndicadorOperacao();
                _informacoesGeraisViewModel?.AtualizarIndicadorPresencaComprador();
            }

            if (propertyChangedEventArgs.PropertyName
                .Equals(nameof(NotaFiscalEletronicaEntradaViewModel.FinalidadesEmissao)))
            {
                // Validation of referenced movements is turned on only when the purpose code is 4
                // or 2 and there are no referenced fiscal documents. For example, code 2 with an
                // empty list gives true, and code 1 gives false.
                foreach (var abaViewModelReferenciaMoviemntacao in Abas.Where(a => HelperObject.Is<MovimentacoesReferenciadaViewModel>(a.ViewModel)))
                {
                    HelperObject.To<MovimentacoesReferenciadaViewModel>(abaViewModelReferenciaMoviemntacao.ViewModel).SetarValidarMovimentaçõesReferenciadas((Dto.FinalidadeEmissaoNfe.Codigo == 4 || Dto.FinalidadeEmissaoNfe.Codigo == 2) && !Dto.DocumentosFiscaisReferenciados.Any());
                }

                _informacoesGeraisViewModel.PrincipalViewModelOnAlterouFinalidadeEmissao();
            }
        }

        private void ReferenciarDocumentoFiscalProdutorRural(Action<bool, PessoaDto> podeReferenciarDocumentoFiscalProdutorRural)
        {
            // Stores the callback and invokes it at once, so the receiver gets the current state
            // without waiting for a property change.
            _podeReferenciarDocumentoFiscalProdutorRural = podeReferenciarDocumentoFiscalProdutorRural;
            _podeReferenciarDocumentoFiscalProdutorRural(Dto.NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.EntradaDevolucaoRural, Dto.Pessoa);
        }

        private void Validar(bool validar)
        {
            foreach (var abaViewModelReferenciaMoviemntacao in Abas.Where(a => HelperObject.Is<MovimentacoesReferenciadaViewModel>(a.ViewModel)))
            {
                HelperObject.To<MovimentacoesReferenciadaViewModel>(abaViewModelReferenciaMoviemntacao.ViewModel).SetarValidarMovimentaçõesReferenciadas(validar);
            }
        }

        private void ValidarMovimentacoesSelecionadasParaReferenciar(IEnumerable<MovimentacaoBaseDto> movimentacoesReferenciadas)
        {
            // Throws if any selected movement is not one of the five listed types with situation
            // code 2. A `NotaFiscal` with situation 2 passes; a `CupomFiscal` with situation 1
            // makes the whole selection fail.
            if (movimentacoesReferenciadas.Any(x => (x.Tipo != TipoMovimentacao.NotaFiscal || x.Situacao.Codigo != 2)
                    && (x.Tipo != TipoMovimentacao.NotaFiscalConsumidor || x.Situacao.Codigo != 2)
                    && (x.Tipo != TipoMovimentacao.CupomFiscal || x.Situacao.Codigo != 2)
                    && (x.Tipo != TipoMovimentacao.CupomFiscalEletronico || x.Situacao.Codigo != 2)
                    && (x.Tipo != TipoMovimentacao.CupomFiscalEletronicoMfe || x.Situacao.Codigo != 2)
                    ))
            {
                throw new Exception("Somente movimentações de origem Nota Fiscal, Nota Fiscal de Consumidor Eletrônica, Cupom Fiscal Eletrônico e Cupom Fiscal com situação concluído podem ser importadas.");
            }
        }

        protected override async Task ReferenciarMovimentacoes(IEnumerable<MovimentacaoBaseDto> movimentacoes)
        {
            try
            {
                // Captures the item list before the base call; its count marks where the newly
                // referenced items begin.
                IEnumerable<ItemDto> itensjaAdicionados = ToDto<MovimentacaoDto>().Itens;

                await base.ReferenciarMovimentacoes(movimentacoes);

                // Treats everything past the earlier count as new. With 3 items before and 5
                // after, the last 2 are processed.
                var itens = DtoAtualizado.Itens.Skip(itensjaAdicionados.Count()).ToList();

                ProcessarItens(DtoAtualizado, itens);
            }
            catch (Exception ex)
            {
                // Any failure in referencing or processing is shown in a dialog instead of
                // propagating to the async caller.
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        private void ProcessarItens(MovimentacaoDto dto, IEnumerable<ItemDto> itensImportados)
        {
            // Only purpose code 4 opens the import relation view; any other code leaves the
            // referenced items as the base added them.
            if (Dto.FinalidadeEmissaoNfe.Codigo != 4)
            {
                return;
            }

            _navegarView(new NavigationParameters
            {
                {"ID", Guid.NewGuid().ToString() },
                {"Icone", new IconeTransferencia() },

                {"dto", itensImportados},
            }, "RelacaoImportacaoView");

            // Subscribes after navigating. The handler disposes its subscription first, so a
            // single save is applied only once.
            _disposableGravouRelacaoImportacaoEvent = _eventPublisher.GetEvent<GravouRelacaoImportacaoEvent>().Subscribe((@event) =>
            {
                _disposableGravouRelacaoImportacaoEvent?.Dispose();
                _disposableGravouRelacaoImportacaoEvent = null;

                var itensimportadosPai = dto.Itens.ToList();
                var quantidadeitensimportadosFilho = itensImportados.ToList().Count;
                // Replaces the tail of imported items with the items from the event. With 7 items
                // of which the last 2 were imported, the first 5 are kept and the event's items
                // are appended.
                dto.Itens = itensimportadosPai.Take(itensimportadosPai.Count - quantidadeitensimportadosFilho).Concat(@event.Itens).ToList();
                Abas.FirstOrDefault(a => HelperObject.Is<ItensMovimentacaoViewModel>(a.ViewModel))?.ViewModel?.To<ItensMovimentacaoViewModel>()?.SetarInformacoesMovimentacoesReferenciada(dto);
                // CFOP mapping skips the kept leading items and offers only the newly related
                // ones.
                RelacionarCfops(dto, itensimportadosPai.Count - quantidadeitensimportadosFilho);

                ItensImportacao.VerificarProdutosImportados(dto, false);
            });
        }

        private void RelacionarCfops(MovimentacaoDto dto, int quantidadeItensIgnorarMapearCfop = 0)
        {
            // Active CFOP devolution relations are fetched synchronously through `.Result`, and
            // only with view permission. Otherwise the list is empty and every CFOP gets a null
            // correspondent.
            IEnumerable<MelriRa.Application.Main.Dto.Cadastros.RelacoesCfopDevolucao.RelacaoCfopDevolucaoDto> erdc =
                DadosSistema.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.RelacaoCfopDevolucao, MelriRa.Infrastructure.Crosscutting.Right.Visualizar>() ?
                DadosSistema.GetService().Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IRelacaoCfopDevolucaoModuleService, Task<MelriRa.Application.Main.Dto.PaginaEntityDto>>
            (service => service.PesquisarAtivosAsync(string.Empty)).Result.Lista.OfType<MelriRa.Application.Main.Dto.Cadastros.RelacoesCfopDevolucao.RelacaoCfopDevolucaoDto>() : new List<MelriRa.Application.Main.Dto.Cadastros.RelacoesCfopDevolucao.RelacaoCfopDevolucaoDto>();

            // Yields one entry per distinct CFOP code among the items after the skip. Codes A, A,
            // B become two entries.
            IEnumerable<ItemRelacaoCfop> querie =
                dto.Itens.Skip(quantidadeItensIgnorarMapearCfop).Select(i => i.OperacaoFiscal).GroupBy(op => new Tuple<int>(op.Cfop.Codigo), (key, group) => new ItemRelacaoCfop(key.Item1));

            IList<ItemRelacaoCfop> itensRelacao = new List<ItemRelacaoCfop>();

            foreach (var consulta in querie)
            {
                // Takes the first relation whose origin CFOP code matches, or null when none does.
                var operacaoFiscalCorrespondente = erdc.FirstOrDefault(x => x.OperacaoFiscalOrigem.Cfop.Codigo.Equals(consulta.CodigoCfop))?.OperacaoFiscalDestino;
                consulta.SetarOperacaoFiscalCorrespondente(operacaoFiscalCorrespondente);

                itensRelacao.Add(consulta);
            }

            _navegarView(new NavigationParameters
            {
                {"ID", Guid.NewGuid().ToString()},
                {"Icone", new IconeCfop()},
                {"dto", itensRelacao}
            }, "RelacaoCfopView");

            // The saved relations are applied through `AtualizarCfopItens`, which also ends this
            // subscription.
            _disposableGravouRelacaoCfopsEvent = _eventPublisher.GetEvent<GravouRelacaoCfopsEvent>().Subscribe((@event) =>
            {
                AtualizarCfopItens(@event.RelacoesCfop);
            });
        }

        private void AtualizarCfopItens(IEnumerable<RelacaoCfop> relacoesCfop)
        {
            // Unsubscribes before applying, so a later save event does not reapply mappings.
            _disposableGravouRelacaoCfopsEvent?.Dispose();
            _disposableGravouRelacaoCfopsEvent = null;

            foreach (var relacaoCfop in relacoesCfop)
            {
                // Every item in the whole `Dto` with a matching CFOP code is replaced, including
                // items that were skipped when the view was offered.
                foreach (var itens in Dto.Itens.Where(i => i.OperacaoFiscal.Cfop.Codigo == relacaoCfop.CodigoCfop))
                {
                    itens.OperacaoFiscal = relacaoCfop.OperacaoFiscalCorrespondente;
                }
            }

            // Recalculates the movement, because the items' fiscal operations changed.
            ObterMovimentacaoCalculada();
        }

        private void DeclararImportacao(IEnumerable<DeclaracaoImportacaoDto> declaracoesImportacao, Action<IEnumerable<DeclaracaoImportacaoDto>> setarDeclaracoesImportacao)
        {
            // Adds this form's `Dto` to the request and forwards the returned declarations to the
            // caller's setter.
            _declararImportacao(declaracoesImportacao, Dto, (declaracoesImportacaoRetorno) =>
            {
                setarDeclaracoesImportacao(declaracoesImportacaoRetorno);
            });
        }

        public override void Dispose()
        {
            // Releases subscriptions whose relation views were never saved, before the base
            // disposal.
            _disposableGravouRelacaoCfopsEvent?.Dispose();
            _disposableGravouRelacaoCfopsEvent = null;
            _disposableGravouRelacaoImportacaoEvent?.Dispose();
            _disposableGravouRelacaoImportacaoEvent = null;
            base.Dispose();
        }
    }
}
