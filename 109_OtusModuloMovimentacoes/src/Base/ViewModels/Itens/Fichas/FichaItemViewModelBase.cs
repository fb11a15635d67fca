/*
 * Hosts the edit form for one movement item by composing child view models over the same ItemDto:
 * identification, values, additional data, CBS/IBS tax-reform data and, for export operations,
 * export details. The full constructor wires the values child's recalculation to an injected
 * callback, which hands the calculated item back to Totalizar, and Totalizar pushes the totals
 * into the children. Child PropertyChanged events are re-raised on this instance.
 * DadosCbsIbsViewModel exists only after ProjectedAsViewModel, and both Totalizar and AtualizarDto
 * dereference it. AtualizarDto then lets each child write into a target ItemDto in a fixed order.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.ClientesFornecedores;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Application.Main.Dto.Cadastros.Tabelas;
using MelriRa.Application.Main.Dto.Cadastros.Tributacoes;
using MelriRa.Application.Main.Dto.Estoque;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Adicionais;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Exportacoes;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Valores;
using Prism.Interactivity.InteractionRequest;
using Prism.Regions;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Fichas {
    public class FichaItemViewModelBase : FichaManutencaoDetalheNavegacaoBase<ItemDto, NavigationBase> {
        /// <summary>
        /// The parent movement, assigned only by the full constructor. Its flags set the item's
        /// initial CalculadoPeloSistema, decide whether Exportacao is created, and decide whether
        /// PIS/COFINS are copied back in AtualizarDto.
        /// </summary>
        protected MovimentacaoDto Movimentacao;
        /// <summary>
        /// Kept here so AbrirApoioEstrategicoVenda can maximize or restore the resolution and
        /// navigate; it is assigned only by the full constructor.
        /// </summary>
        private readonly NavigationBase Navegar;

        public FichaItemViewModelBase(ItemDto baseDto, NavigationBase navigationBase) : base(baseDto, navigationBase) { }

        public FichaItemViewModelBase(ItemDto baseDto, Action<ItemDto, Action<ItemDto>> obterItemCalculado,
            Action<string, Action<ProdutoServicoEmpresaDto>> obterProdutoServicoEmpresa, MovimentacaoDto movimentacaoDto,
            Func<AutorizacaoDto> permitirVenderEstoqueSaldoNegativo, Func<AutorizacaoDto> permitirVenderAcimaDoLimiteDeDesconto,
            Func<ItemDto, CustosDto> obterCustosItem, NavigationBase navigationBase) : base(baseDto, navigationBase) {
            Navegar = navigationBase;

            Movimentacao = movimentacaoDto;
            // The item takes the movement's calculated-by-system flag before any child view model
            // is built over Dto.
            Dto.CalculadoPeloSistema = Movimentacao.CalculadoPeloSistema;

            IdentificacaoViewModel = new IdentificacaoViewModel(Dto, Movimentacao);
            IdentificacaoViewModel.PropertyChanged += IdentificacaoViewModelOnPropertyChanged;

            // The CalcularItem delegate passes Dto to obterItemCalculado with Totalizar as the
            // completion callback, so the recalculated item flows back through Totalizar into the
            // children.
            ValoresViewModel = FluentFactory<ValoresFactory>.Init().SetarItemDto(Dto)
                .SetarMovimentacao(Movimentacao).SetarCalcularItem(() => {
                    obterItemCalculado.Invoke(Dto, Totalizar);
                }).SetarObterProdutoServicoEmpresa(obterProdutoServicoEmpresa)
                .SetarPermitirVenderEstoqueSaldoNegativo(permitirVenderEstoqueSaldoNegativo)
                .SetarPermitirVenderAcimaDoLimiteDeDesconto(permitirVenderAcimaDoLimiteDeDesconto)
                .SetarObterCustosItem(obterCustosItem).Criar();

            ValoresViewModel.PropertyChanged += DadosTotalizacaoViewModelOnPropertyChanged;

            DadosAdicionaisViewModel = FluentFactory<DadosAdicionaisFactory>.Init().SetarItemDto(Dto)
                .SetarMovimentacao(Movimentacao).Criar();

            // The command's enabled state comes from PodeAbrirApoioEstrategicoVenda.
            AbrirApoioEstrategicoCommand = new AsyncCommand(AbrirApoioEstrategicoVenda, PodeAbrirApoioEstrategicoVenda);
        }

        public ICommand AbrirApoioEstrategicoCommand { get; set; }

        /// <summary>
        /// All three must hold: the user can run an administrator or industry-administrator
        /// function, holds the permission to view strategic support on outbound movements, and the
        /// item's Saida flag is set.
        /// </summary>
        private bool PodeAbrirApoioEstrategicoVenda() {
            return DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria))
                   && DadosSistema.VerificarPermissao<MovimentacaoSaida, PermitirVisualizarApoioEstrategico>()
                   && Dto.Saida;
        }

        /// <summary>
        /// Fetches the analysis from the outbound movement service using current cost, a zero
        /// decimal, and new default profit and break-even formulas. It then maximizes the
        /// resolution and navigates, passing a fresh Guid as ID and a VoltarAction that restores
        /// the resolution.
        /// </summary>
        private async Task AbrirApoioEstrategicoVenda() {
            var apoioEstrategicoVendaFichaDto = await DadosSistema.GetService().Canal<IMovimentacaoSaidaModuleService, Task<ApoioEstrategicoVendaDto>>(x =>
                x.ObterApoioEstrategicoVendasPorItem(Movimentacao, Dto, TipoPrecoCustoRelatorio.CustoAtual, decimal.Zero, new FormulaLucroLiquidoDto(), new FormulaPontoEquilibrioDto()));

            Navegar.Resolucao.To<ResolucaoBase>().Maximizar();
            Navegar.Navegar("ApoioEstrategicoVendaFichaView", result => {

            }, new NavigationParameters {
                {"ID", Guid.NewGuid().ToString()},
                {
                    "VoltarAction", new Action(() => {
                        Navegar.Resolucao.To<ResolucaoBase>().Restaurar();
                    })
                },
                {"Resolucao", Navegar.Resolucao},
                {"ItemDto", Dto},
                {"Dto", apoioEstrategicoVendaFichaDto}
            });
        }

        /// <summary>
        /// Commission reprocessing runs only for a TabelaPreco change, and only when the ?. chain
        /// yields a non-null target. Every change is then re-raised as a change of
        /// ValoresViewModel.
        /// </summary>
        private void DadosTotalizacaoViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName.Equals(nameof(DadosBasicosPedidoDto.TabelaPreco)))
                DadosAdicionaisViewModel.To<DadosAdicionaisVendedorViewModel>()?.ProcessarComissaoTabelaPreco(
                    ValoresViewModel.To<ValoresSaidaViewModel>()?.TabelaPreco,
                    ValoresViewModel?.ProdutoServicoEmpresaDto);

            RaisePropertyChanged(() => ValoresViewModel);
        }

        /// <summary>
        /// Every identification change is re-raised on the parent. An OperacaoFiscal change also
        /// revalidates quantity in the values child.
        /// </summary>
        private void IdentificacaoViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e) {
            RaisePropertyChanged(() => IdentificacaoViewModel);

            if (e.PropertyName.Equals(nameof(ItemDto.OperacaoFiscal))) {
                ValoresViewModel.ValidarQuantidade();
            }
        }

        [ValidAttribute] public IdentificacaoViewModel IdentificacaoViewModel {
            get { return GetProperty(() => IdentificacaoViewModel); }
            set { SetProperty(() => IdentificacaoViewModel, value); }
        }

        [ValidAttribute] public ValoresViewModel ValoresViewModel {
            get { return GetProperty(() => ValoresViewModel); }
            set { SetProperty(() => ValoresViewModel, value); }
        }

        [ValidAttribute] public DadosAdicionaisViewModel DadosAdicionaisViewModel {
            get { return GetProperty(() => DadosAdicionaisViewModel); }
            set { SetProperty(() => DadosAdicionaisViewModel, value); }
        }

        /// <summary>
        /// Created in ProjectedAsViewModel rather than the constructor, so it is null until
        /// projection.
        /// </summary>
        public SituacaoTributariaReformaViewModel DadosCbsIbsViewModel {
            get { return GetProperty(() => DadosCbsIbsViewModel); }
            set { SetProperty(() => DadosCbsIbsViewModel, value); }
        }

        /// <summary>
        /// Set only when the movement's nature of operation has base type Exportacao; otherwise it
        /// stays null, hence the ?. calls.
        /// </summary>
        public ExportacaoViewModel Exportacao {
            get { return GetProperty(() => Exportacao); }
            set { SetProperty(() => Exportacao, value); }
        }

        /// <summary>
        /// A null calculated item is ignored. Totals go to the values and additional-data children,
        /// and the CBS/IBS percentage child receives the item's reform percentage. The original
        /// percentage and the discount limit are taken from the calculated item; Dto itself
        /// receives only ValorLimiteDesconto.
        /// </summary>
        protected virtual void Totalizar(ItemDto itemDto) {
            if (itemDto.IsNull()) return;

            ValoresViewModel.Totalizar(itemDto);
            DadosAdicionaisViewModel.Totalizar(itemDto);
            DadosCbsIbsViewModel.PercentualViewModel.ViewModel.Totalizar(itemDto.PercentualReformaTributaria);
            PercentualReformaTributariaOriginal = itemDto.PercentualReformaTributariaOriginal;
            Dto.ValorLimiteDesconto = itemDto.ValorLimiteDesconto;
        }

        /// <summary>
        /// DadosCbsIbsViewModel and Exportacao are built here from the current Dto and
        /// Movimentacao, so each call replaces them with fresh instances before they are projected.
        /// </summary>
        public override void ProjectedAsViewModel() {
            IdentificacaoViewModel.ProjectedAsViewModel();
            ValoresViewModel.ProjectedAsViewModel();
            DadosAdicionaisViewModel.ProjectedAsViewModel();

            DadosCbsIbsViewModel = FluentFactory<SituacaoTributariaReformaFactory>.Init().SetarItemDto(Dto)
                .SetarMovimentacaoDto(Movimentacao).Criar();

            DadosCbsIbsViewModel.ProjectedAsViewModel();

            if(Movimentacao.NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.Exportacao)
                Exportacao = new ExportacaoViewModel(Dto);

            PercentualReformaTributariaOriginal = Dto.PercentualReformaTributariaOriginal;
            
            Exportacao?.ProjectedAsViewModel();
        }

        /// <summary>
        /// Snapshot of the item's original reform percentage. It is refreshed on projection, from
        /// the calculated item in Totalizar, and from Dto in AtualizarDto.
        /// </summary>
        public PercentualReformaTributariaDto PercentualReformaTributariaOriginal { get; private set; }

        /// <summary>
        /// A target that is not an ItemDto is ignored, because the as cast yields null. Children
        /// write in order: identification, CBS/IBS, values, then additional data; if two of them
        /// set the same field, the later write stands.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto) {
            var itemDto = dto as ItemDto;
            if (itemDto.IsNull()) return;

            itemDto.CalculadoPeloSistema = Dto.CalculadoPeloSistema;

            IdentificacaoViewModel.AtualizarDto(ref itemDto);
            DadosCbsIbsViewModel.AtualizarDto(ref itemDto);
            ValoresViewModel.AtualizarDto(ref itemDto);
            DadosAdicionaisViewModel.AtualizarDto(ref itemDto);

            // For DAV movements and for fiscal or non-fiscal quotations, Dto's PIS and COFINS
            // overwrite whatever the children wrote.
            if (Movimentacao.Dav || Movimentacao.Tipo == TipoMovimentacao.OrcamentoNaoFiscal || Movimentacao.Tipo == TipoMovimentacao.OrcamentoFiscal) {
                itemDto.Pis = Dto.Pis;
                itemDto.Cofins = Dto.Cofins;
            }

            Exportacao?.AtualizarDto(ref itemDto);

            PercentualReformaTributariaOriginal = Dto.PercentualReformaTributariaOriginal;
            itemDto.DepartamentoReferencia = Dto.DepartamentoReferencia;
            // The base update runs last, after every item-specific field has been set.
            base.AtualizarDto(ref itemDto);
        }

        /// <summary>
        /// Handlers are detached before the children are disposed, so no child event reaches this
        /// instance during disposal.
        /// </summary>
        public override void Dispose() {
            IdentificacaoViewModel.PropertyChanged -= IdentificacaoViewModelOnPropertyChanged;
            ValoresViewModel.PropertyChanged -= DadosTotalizacaoViewModelOnPropertyChanged;

            IdentificacaoViewModel.Dispose();
            ValoresViewModel.Dispose();
            DadosAdicionaisViewModel.Dispose();

            base.Dispose();
        }
    }
}
