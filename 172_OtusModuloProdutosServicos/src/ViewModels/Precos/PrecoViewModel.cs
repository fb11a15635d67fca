/*
 * Abstract view model for the price fields of a ProdutoServicoEmpresaDto. PrecoCusto, PrecoVenda
 * and PercentualLucro are linked: a new sale price recomputes the profit percentage, and a new
 * percentage recomputes the sale price. Commands clear stored cost or sale calculations and, for
 * composition products, sum component costs on a background thread. ProjectedAsViewModel loads the
 * fields, AtualizarDto writes them back, and the selection parameters open calculation list views
 * and apply the chosen result.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Application.Main.Dto.Cadastros.CalculosPrecoCusto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Precos
{
    public abstract class PrecoViewModel : ViewModelDtoBase<ProdutoServicoEmpresaDto>
    {
        #region Atributos

        /// <summary>
        /// Supplies the current components for the composition cost. A null delegate or an empty
        /// result ends in the "Nenhum componente informado." error.
        /// </summary>
        private readonly Func<IEnumerable<ComponenteDto>> _obterComponentesFunc;

        /// <summary>
        /// Guard shared by CalcularPrecoVenda and CalcularPercentualLucro. While one of them
        /// assigns its target property, the other returns at once from the change callback, so a
        /// price change does not bounce back and forth.
        /// </summary>
        private bool _recalculandoPreco;

        #endregion

        #region Construtor

        protected PrecoViewModel(
            ProdutoServicoEmpresaDto dto,
            Func<IEnumerable<ComponenteDto>> obterComponentesFunc)
            : base(dto)
        {
            _obterComponentesFunc = obterComponentesFunc;
            RemoverCalculoPrecoCustoCommand = new DelegateCommand(RemoverCalculoPrecoCusto);
            RemoverCalculoPrecoVendaCommand = new DelegateCommand(RemoverCalculoPrecoVenda);
            // Only the composition command has a can-execute check; the two remove commands are
            // always enabled.
            CalcularPrecoCustoComposicaoCommand = new AsyncCommand(CalcularPrecoCustoComposicao, PodeCalcularPrecoCustoComposicao);
        }

        #endregion

        #region Metodos privados

        /// <summary>
        /// The property and the Dto get null-object instances rather than null, so member reads
        /// such as Dto.CalculoPrecoVenda.Percentual in ProjectedAsViewModel still work after a
        /// removal.
        /// </summary>
        private void RemoverCalculoPrecoCusto()
        {
            CalculoPrecoCusto = new CalculoPrecoCustoDtoNull();
            Dto.CalculoPrecoCusto = new CalculoPrecoCustoDtoNull();
        }

        private void RemoverCalculoPrecoVenda()
        {
            CalculoPrecoVenda = new AlteracaoPrecoDtoNull();
            Dto.CalculoPrecoVenda = new AlteracaoPrecoDtoNull();
            // MargemLucroAplicada mirrors the Percentual of the chosen sale calculation, so it is
            // reset together with it.
            MargemLucroAplicada = decimal.Zero;
        }

        private bool PodeCalcularPrecoCustoComposicao()
        {
            return Dto.ProdutoServico.Tipo == TipoProdutoServico.Composicao;
        }

        /// <summary>
        /// Asks for confirmation, then shows a loader and sums ValorCusto × Quantidade over the
        /// components on a new thread. Example: components costing 10 with quantity 2 and 5 with
        /// quantity 3 give PrecoCusto 35. The returned task is already complete, so awaiting the
        /// command does not wait for the sum.
        /// </summary>
        private Task CalcularPrecoCustoComposicao()
        {
            var resultado = DialogoFactory.MostrarDialogoSimNao("Deseja calcular o preco de custo de acordo com os componentes informados?");
            if (resultado != MessageBoxResult.Yes)
                return Task.CompletedTask;

            LoaderProcessoService.MostrarLoader("Processando...");
            new Thread(() =>
            {
                try
                {
                    var componentes = _obterComponentesFunc?.Invoke() ?? Enumerable.Empty<ComponenteDto>();
                    if (!componentes.Any())
                        throw new Exception("Nenhum componente informado.");

                    var servico = DadosSistema.GetService();

                    var precoCustoComponentes = 0m;
                    foreach (var componente in componentes)
                    {
                        // Makes one service call per component, looked up by ProdutoReferencia.
                        var produtoServico = servico.Canal<IProdutoServicoModuleService, ProdutoServicoEmpresaDto>(
                            componenteService => componenteService.ObterProdutoServicoEmpresaPorIdentificador(componente.ProdutoReferencia));

                        precoCustoComponentes += produtoServico.ValorCusto * componente.Quantidade;
                    }

                    // Assigned only after every component has been priced, so any failure leaves
                    // the previous cost in place.
                    PrecoCusto = precoCustoComponentes;
                }
                catch (Exception ex)
                {
                    HelperException.ShowLastException(ex);
                }
                finally
                {
                    // Hidden in finally, so the loader goes away after success and failure alike.
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                }
            }).Start();

            return Task.CompletedTask;
        }

        #endregion

        #region SelecaoCommandParameter

        /// <summary>
        /// Built anew on every read, carrying the current PrecoCusto; PrecoCusto raises a change
        /// for this property so that bindings get the new cost. On selection, PrecoVenda takes
        /// ValorCalculado, which in turn recomputes PercentualLucro.
        /// </summary>
        public virtual SelecaoCommandParameter<AlteracaoPrecoDto> PrecoVendaCommandParameter
        {
            get
            {
                return new SelecaoPersonalizadoCommandParameter<AlteracaoPrecoDto>("CalculoPrecoVendaListaView",
                    alteracaoPreco =>
                    {
                        CalculoPrecoVenda = alteracaoPreco;
                        MargemLucroAplicada = alteracaoPreco.Percentual;
                        PrecoVenda = alteracaoPreco.ValorCalculado;
                    }, new ParametroNumerico(PrecoCusto));
            }
        }

        /// <summary>
        /// Only records the chosen cost calculation; unlike the sale selection, it leaves
        /// PrecoCusto unchanged.
        /// </summary>
        public SelecaoCommandParameter<CalculoPrecoCustoDto> PrecoCustoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<CalculoPrecoCustoDto>("CalculoPrecoCustoListaView",
                    calculoPrecoCusto => CalculoPrecoCusto = calculoPrecoCusto, enviarDtoEmViewModel: true);
            }
        }

        #endregion

        #region Preco

        [NaoPermitirValorMenorZeroAttribute(ErrorMessage = "O 'Preço de custo' não pode ser menor que zero.")]
        public decimal PrecoCusto
        {
            get { return GetProperty(() => PrecoCusto); }
            set
            {
                SetProperty(() => PrecoCusto, value, () =>
                {
                    RaisePropertyChanged(() => PrecoVendaCommandParameter);
                });
            }
        }

        /// <summary>
        /// Each change also goes straight into Dto.Preco.PrecoVendaVigente. A PrecoDtoNull is first
        /// replaced with a new PrecoDto.
        /// </summary>
        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "O 'Preço de venda' deve ser maior que zero.")]
        public decimal PrecoVenda
        {
            get { return GetProperty(() => PrecoVenda); }
            set
            {
                SetProperty(() => PrecoVenda, value, () =>
                {
                    CalcularPercentualLucro();
                    if (Dto.Preco.Is<PrecoDtoNull>())
                        Dto.Preco = new PrecoDto();

                    Dto.Preco.PrecoVendaVigente = value;
                });
            }
        }

        public decimal PercentualLucro
        {
            get { return GetProperty(() => PercentualLucro); }
            set
            {
                SetProperty(() => PercentualLucro, value, CalcularPrecoVenda);
            }
        }

        #endregion

        #region Metodos

        /// <summary>
        /// PrecoVenda = PrecoCusto × (1 + PercentualLucro / 100); for example, cost 50 at 20% gives
        /// 60. With a zero cost nothing happens, so the percentage alone cannot set a price.
        /// </summary>
        public void CalcularPrecoVenda()
        {
            if (_recalculandoPreco)
                return;

            if (PrecoCusto != decimal.Zero)
            {
                _recalculandoPreco = true;
                PrecoVenda = ((PrecoCusto * PercentualLucro) / 100) + PrecoCusto;
                _recalculandoPreco = false;
            }
        }

        /// <summary>
        /// Inverse of CalcularPrecoVenda: (PrecoVenda − PrecoCusto) × 100 / PrecoCusto. Example:
        /// cost 30 and price 40 give 33.333…, which the ceiling turns into 33.3333333334. The
        /// zero-cost check prevents division by zero.
        /// </summary>
        public void CalcularPercentualLucro()
        {
            if (_recalculandoPreco)
                return;

            if (PrecoCusto != decimal.Zero)
            {
                _recalculandoPreco = true;
                var percentualLucro = (PrecoVenda - PrecoCusto) * 100 / PrecoCusto;

                //ceiling : Arredonda sempre para cima
                PercentualLucro = Math.Ceiling(percentualLucro * 10000000000) / 10000000000;
                _recalculandoPreco = false;
            }
        }

        #endregion

        #region Entity

        public CalculoPrecoCustoDto CalculoPrecoCusto
        {
            get { return GetProperty(() => CalculoPrecoCusto); }
            set { SetProperty(() => CalculoPrecoCusto, value); }
        }

        public AlteracaoPrecoDto CalculoPrecoVenda
        {
            get { return GetProperty(() => CalculoPrecoVenda); }
            set { SetProperty(() => CalculoPrecoVenda, value); }
        }

        /// <summary>
        /// Plain property without change notification; it is set from the chosen sale calculation
        /// and zeroed when that calculation is removed.
        /// </summary>
        public decimal MargemLucroAplicada { get; set; }

        [NaoPermitirValorMenorZeroAttribute(ErrorMessage = "O 'Percentual de limite de desconto' não pode ser menor que zero.")]
        public decimal PercentualLimiteDesconto
        {
            get { return GetProperty(() => PercentualLimiteDesconto); }
            set { SetProperty(() => PercentualLimiteDesconto, value); }
        }

        [NaoPermitirValorMenorZeroAttribute(ErrorMessage = "O 'Percentual de comissão' não pode ser menor que zero.")]
        public decimal PercentualComissao
        {
            get { return GetProperty(() => PercentualComissao); }
            set { SetProperty(() => PercentualComissao, value); }
        }

        public bool IsComposicao
        {
            get { return GetProperty(() => IsComposicao); }
            set { SetProperty(() => IsComposicao, value); }
        }

        #endregion

        #region Override

        /// <summary>
        /// PrecoCusto loads before PrecoVenda, so PrecoVenda's callback derives the percentage from
        /// the loaded cost. PercentualLucro is never read from the Dto, only derived.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            PrecoCusto = Dto.Preco.Custo.Valor;
            PrecoVenda = Dto.Preco.Venda.Valor;
            CalculoPrecoCusto = Dto.CalculoPrecoCusto;
            CalculoPrecoVenda = Dto.CalculoPrecoVenda;
            MargemLucroAplicada = Dto.CalculoPrecoVenda.Percentual;
            PercentualLimiteDesconto = Dto.LimiteDesconto;
            PercentualComissao = Dto.PercentualComissao;
            IsComposicao = Dto.ProdutoServico.Tipo == TipoProdutoServico.Composicao;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Dtos of other types are ignored. Null-object price parts are replaced by new
            // instances so the values below land on real objects. PercentualLucro and IsComposicao
            // are not written back.
            var produtoservicoEmpresaDto = dto as ProdutoServicoEmpresaDto;
            if (produtoservicoEmpresaDto == null) return;

            if (produtoservicoEmpresaDto.Preco.Is<PrecoDtoNull>()) produtoservicoEmpresaDto.Preco = new PrecoDto();
            if (produtoservicoEmpresaDto.Preco.Custo.Is<PrecoBaseDtoNull>())
                produtoservicoEmpresaDto.Preco.Custo = new PrecoBaseDto();

            if (produtoservicoEmpresaDto.Preco.Venda.Is<PrecoBaseDtoNull>())
                produtoservicoEmpresaDto.Preco.Venda = new PrecoBaseDto();

            produtoservicoEmpresaDto.Preco.Custo.Valor = PrecoCusto;
            produtoservicoEmpresaDto.Preco.Venda.Valor = PrecoVenda;
            produtoservicoEmpresaDto.CalculoPrecoCusto = CalculoPrecoCusto;
            produtoservicoEmpresaDto.CalculoPrecoVenda = CalculoPrecoVenda;
            produtoservicoEmpresaDto.MargemLucroAplicada = MargemLucroAplicada;
            produtoservicoEmpresaDto.LimiteDesconto = PercentualLimiteDesconto;
            produtoservicoEmpresaDto.PercentualComissao = PercentualComissao;

            base.AtualizarDto(ref produtoservicoEmpresaDto);
        }

        #endregion

        #region Commands

        public ICommand RemoverCalculoPrecoCustoCommand { get; set; }

        public ICommand RemoverCalculoPrecoVendaCommand { get; set; }

        public ICommand CalcularPrecoCustoComposicaoCommand { get; set; }

        /// <summary>
        /// Re-evaluated through DadosSistema.PodeExecutarFuncao on every read, and raises no change
        /// notification.
        /// </summary>
        public bool MostrarPercentualLimiteDesconto
        {
            get
            {
                return DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria));
            }
        }

        #endregion
    }
}
