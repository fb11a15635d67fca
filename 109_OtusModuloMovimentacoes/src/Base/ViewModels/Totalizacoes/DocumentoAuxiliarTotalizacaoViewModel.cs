/*
 * Keeps the totals panel of a movement document in step with its MovimentacaoDto: it sums the
 * items into totals for the movement, discounts, other expenses, freight and insurance, and writes
 * the edited totals back to the DTO. Edits to the global discount, other expenses, freight or
 * insurance run change callbacks that check the value, copy it into the DTO and ask the owner for
 * a recalculation through an injected delegate. The _calculando flag is shared by those callbacks,
 * Totalizar and CancelarCalculando, and it stops a recalculation from being requested again while
 * one is pending. Cashback and the discount dialog both write TotalDescontoAplicado, so every
 * global discount passes through ValidarDesconto's limit and authorization checks.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.OrdensProducao;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Movimentacoes.Componentes.ViewModels.Itens;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Totalizacoes
{
    /// <summary>
    /// Setters follow the DevExpress GetProperty/SetProperty pattern, where the callback given to
    /// SetProperty runs only when the stored value actually changes, so assigning an unchanged
    /// value does not repeat validation or recalculation.
    /// </summary>
    public abstract class DocumentoAuxiliarTotalizacaoViewModel : Infraestrutura.ViewModels.ViewModelDtoBase<MovimentacaoDto>
    {    
        /// <summary>
        /// Recalculation callback supplied by the derived type; it is reached only through
        /// ObterMovimentacaoCalculada, so the _calculando guard always applies.
        /// </summary>
        private readonly Action _obterMovimentacaoCalculada;
        /// <summary>
        /// Raised by Totalizar and ObterMovimentacaoCalculada, and lowered only at the end of
        /// Totalizar, in ProjectedAsViewModel and in CancelarCalculando. While it is raised,
        /// recalculation requests are dropped and freight or insurance edits do not flag items.
        /// </summary>
        private bool _calculando;
        private readonly Func<CustosDto> _obterCustos;
        private readonly Func<MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes.AutorizacaoDto> _permitirVenderAcimaDoLimiteDeDesconto;
        /// <summary>
        /// Raised just before a cashback amount is added to the discount, so ValidarDesconto
        /// accepts that amount above the discount limit with a warning. It is cleared when that
        /// path runs or when ProjectedAsViewModel reloads.
        /// </summary>
        private bool _descontoPrioritario;

        protected DocumentoAuxiliarTotalizacaoViewModel(MovimentacaoDto dto, Action obterMovimentacaoCalculada, Func<CustosDto> obterCustos, Func<MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes.AutorizacaoDto> permitirVenderAcimaDoLimiteDeDesconto) : base(dto)
        {
            _obterMovimentacaoCalculada = obterMovimentacaoCalculada;
            _permitirVenderAcimaDoLimiteDeDesconto = permitirVenderAcimaDoLimiteDeDesconto;
            _obterCustos = obterCustos;

            // The discount dialog can run only while the system setting allows discounts; the
            // cashback and cost commands are gated by the properties below.
            CalcularDescontoCommand = new DelegateCommand(CalcularDesconto, () => DadosSistema.PermitirDesconto);
            DescontarCashbackCommand = new DelegateCommand(DescontarCashback, PodeDescontarCashback);
            ConsultarCustosCommand = new DelegateCommand(ConsultarCustos, PodeConsultarCustos);      
        }

        /// <summary>
        /// Cashback applies only to output movements that are not auxiliary documents.
        /// </summary>
        public bool PodeDescontarCashback
        {
            get { return !Dto.IsDocumentoAuxiliar && Dto.Saida; }
        }

        /// <summary>
        /// Costs are shown only for sales, and only to users who hold the right to see a product's
        /// cost price.
        /// </summary>
        public bool PodeConsultarCustos
        {
            get { return DadosSistema.VerificarPermissao<ProdutoServico, VisualizarPrecoCusto>() && Dto.Tipo == TipoMovimentacao.Venda; }
        }
     
        public virtual bool PermitirDesconto => !DadosSistema.PermitirDesconto;

        /// <summary>
        /// Gets the costs from the owner and shows cost, average cost and last purchase price as
        /// two-decimal currency in a right-aligned informational dialog.
        /// </summary>
        private void ConsultarCustos()
        {
            var custos = _obterCustos.Invoke();

            var mensagem = $"Custo: {custos.ValorCusto:c2}\nCusto médio: {custos.ValorCustoMedio:c2}\nCusto da última compra: {custos.ValorPrecoUltimaCompra:c2}";
            mensagem.MostrarDialogoConfirma(false, HorizontalAlignment.Right);
        }       

        private void CalcularDesconto()
        {
            // Only uncancelled items whose fiscal operation moves the financial side count toward
            // the product base.
            var totalProdutos = Dto.Itens.Where(x => !x.Cancelado && x.OperacaoFiscal.MovimentaFinanceiro).Sum(x => x.Total);

            // Both arguments add the current global discount back, so the dialog works from values
            // before the discount. For example, a TotalMovimentacao of 90 with 10 already applied
            // passes 100. The returned value goes through the setter and therefore through
            // ValidarDesconto.
            TotalDescontoAplicado = DialogoFactory.MostrarDialogoDesconto(TotalMovimentacao + TotalDescontoAplicado, totalProdutos + TotalFrete + TotalSeguro + TotalDescontoAplicado);
        }
        private void DescontarCashback()
        {
            // Any earlier cashback use is cleared first, so an attempt that stops at a check or is
            // declined leaves no cashback recorded.
            UtilizouCashbackNfe = false;
            ValorCashbackUtilizado = decimal.Zero;

            // Only the three output nature types are accepted.
            var naturezaValida =
                Dto.NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.MovimentacaoDeSaidaDentroDoEstado || 
                Dto.NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.MovimentacaoDeSaidaParaOutroEstado ||   
                Dto.NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.MovimentacaoComercioExterior;

            // A return (devolução) emission purpose is rejected whatever the nature is.
            if (Dto.FinalidadeEmissaoNfe.Codigo == MelriRa.Infrastructure.Crosscutting.Enum.Sped.FinalidadeEmissaoNfe.Devolucao || !naturezaValida)
            {
                "Finalidade de emissão/Natureza de operação inválida para descontar cashback!".MostrarDialogoConfirma(false);
                return;
            }

            // A null result means the cashback right was not granted, and the method stops without
            // a message.
            var autorizouUsuario = DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirDescontarCashback>();

            if (autorizouUsuario == null)
                return;

            // The client's balance is truncated, not rounded, to two decimals. A missing person or
            // client gives zero, which is rejected below after the message text has already been
            // started.
            var valorCashback = Dto.Pessoa?.Cliente?.TotalCashback.TruncarDuasCasasDecimais() ?? decimal.Zero;

            var mensagem = string.Empty;

            mensagem += $"O total de cashback do cliente é {valorCashback:C2}.\n";

            if (valorCashback <= decimal.Zero)
            {
                "Total de cashback inválido!".MostrarDialogoConfirma(false);
                return;
            }

            // When the configuration limits cashback with a positive percentage, the amount is
            // recomputed. SobreMovimentacao takes that percentage of the movement total, so 200 at
            // 10% gives 20.00. SobreCashback takes it of the balance, so 50 at 10% gives 5.00. Any
            // other limit type keeps the balance.
            if (DadosSistema.ConfiguracaoDto.Saida.LimitarUtilizacaoValorCashback.Valor && DadosSistema.ConfiguracaoDto.Saida.PercentualLimiteValorUtilizacaoCashBack.Valor > decimal.Zero)
            {
                switch (DadosSistema.ConfiguracaoDto.Saida.TiposLimiteValorCashback.Valor)
                {
                    case TiposLimiteValorCashback.SobreMovimentacao:
                        valorCashback = (TotalMovimentacao * DadosSistema.ConfiguracaoDto.Saida.PercentualLimiteValorUtilizacaoCashBack.Valor / 100).TruncarDuasCasasDecimais();
                        break;
                    case TiposLimiteValorCashback.SobreCashback:
                        valorCashback = (valorCashback * DadosSistema.ConfiguracaoDto.Saida.PercentualLimiteValorUtilizacaoCashBack.Valor / 100).TruncarDuasCasasDecimais();
                        break;
                }

                // The limited amount is capped at the client's full balance; the limit message is
                // added only when no cap was needed.
                if (valorCashback > (Dto.Pessoa?.Cliente?.TotalCashback ?? decimal.Zero))
                    valorCashback = Dto.Pessoa?.Cliente?.TotalCashback ?? decimal.Zero;
                else
                    mensagem += $"Máximo de cashback a ser utilizado nessa compra é {DadosSistema.ConfiguracaoDto.Saida.PercentualLimiteValorUtilizacaoCashBack.Valor}%, correspondente a {valorCashback:C2}.\n";
            }

            // Cashback that covers the whole movement is cut so that each uncancelled item keeps
            // 0.01. For example, a total of 30 with a balance of 50 and 3 items gives 30 - 0.03 =
            // 29.97.
            if (TotalMovimentacao <= valorCashback)
            {
                var valorMovimentacao = TotalMovimentacao;
                var valorMinimoItem = (decimal)0.01;
                var valorMinimoItemMovimentacao = Dto.Itens?.Count(x => !x.Cancelado) * valorMinimoItem;
                valorCashback = valorMovimentacao - (valorMinimoItemMovimentacao ?? 0);

                mensagem += "O valor mínimo do item deverá ser de R$ 0,01.\n";
            }

            // Any answer other than Yes ends the method without changes.
            if (DialogoFactory.MostrarDialogoSimNao($"{mensagem}\nDeseja utilizar o cashback até completar o desconto?", false, 0) != MessageBoxResult.Yes)
                return;

            // This must come before the discount assignment, because that assignment runs
            // ValidarDesconto, which reads the flag.
            _descontoPrioritario = true;

            // Cashback is added on top of any global discount already applied.
            TotalDescontoAplicado += valorCashback;
            UtilizouCashbackNfe = true;
            ValorCashbackUtilizado = valorCashback;

            // ValidarDesconto may have set the discount back to zero during the assignment above.
            // The discount then falls below the cashback value, and the cashback flag is turned
            // back off.
            if (TotalDescontoAplicado < valorCashback)
                UtilizouCashbackNfe = false;

            // Cleared after any confirmed use, including one that ValidarDesconto reset;
            // ProjectedAsViewModel sets it back to true.
            DescontarCashbackHabilitado = false;
        }

        public bool DescontarCashbackHabilitado
        {
            get { return GetProperty(() => DescontarCashbackHabilitado); }
            set { SetProperty(() => DescontarCashbackHabilitado, value); }
        }

        /// <summary>
        /// Handler for the owning movement's PropertyChanged. Whatever property changed, it
        /// re-announces PodeInformarValorFrete so bindings read the freight modality again.
        /// </summary>
        public void MovimentacaoViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => PodeInformarValorFrete);
        }

        /// <summary>
        /// False only for the no-freight-charge modality.
        /// </summary>
        public bool PodeInformarValorFrete => MelriRa.Infrastructure.Crosscutting.Enum.Sped.ModalidadeFrete.SemCobrancaDeFrete != Dto.ModalidadeFrete.Codigo;

        /// <summary>
        /// The guard is raised before the invoke and is not lowered here, so later edits request no
        /// recalculation until Totalizar finishes, ProjectedAsViewModel runs or CancelarCalculando
        /// is called.
        /// </summary>
        private void ObterMovimentacaoCalculada()
        {
            if (_calculando) return;

            _calculando = true;
            _obterMovimentacaoCalculada.Invoke();

        }

        public decimal TotalFrete
        {
            get { return GetProperty(() => TotalFrete); }
            set
            {
                SetProperty(() => TotalFrete, value, () =>
                {
                    // With only service items, or with no items at all because All is true on an
                    // empty list, freight is forced to zero. That nested assignment runs this
                    // callback again with 0 before the outer call continues.
                    if (Dto.Itens.All(x => x.ProdutoServico.IsServico))
                        TotalFrete = 0;

                    // On an edit made outside Totalizar or a pending recalculation, items not yet
                    // flagged as system-calculated and with no freight of their own are flagged
                    // CalculadoPeloSistema.
                    if (!_calculando)
                        foreach (var itemDto in Dto.Itens.Where(x => !x.CalculadoPeloSistema && x.Frete == 0))
                            itemDto.CalculadoPeloSistema = true;

                    // The DTO receives the final value before the recalculation request.
                    Dto.TotalFrete = TotalFrete;
                    ObterMovimentacaoCalculada();
                });
            }
        }

        /// <summary>
        /// Same flow as TotalFrete, applied to insurance and to each item's Seguro.
        /// </summary>
        public decimal TotalSeguro
        {
            get { return GetProperty(() => TotalSeguro); }
            set
            {
                SetProperty(() => TotalSeguro, value, () =>
                {
                    if (Dto.Itens.All(x => x.ProdutoServico.IsServico))
                        TotalSeguro = 0;

                    if (!_calculando)
                        foreach (var itemDto in Dto.Itens.Where(x => !x.CalculadoPeloSistema && x.Seguro == 0))
                            itemDto.CalculadoPeloSistema = true;

                    Dto.TotalSeguro = TotalSeguro;
                    ObterMovimentacaoCalculada();
                });
            }
        }

        public decimal TotalOutras
        {
            get { return GetProperty(() => TotalOutras); }
            set { SetProperty(() => TotalOutras, value); }
        }

        public decimal TotalDescontoItens
        {
            get { return GetProperty(() => TotalDescontoItens); }
            set { SetProperty(() => TotalDescontoItens, value); }
        }

        public decimal TotalOutrasDespesasItens
        {
            get { return GetProperty(() => TotalOutrasDespesasItens); }
            set { SetProperty(() => TotalOutrasDespesasItens, value); }
        }

        /// <summary>
        /// The applied-discount total is hidden for production and transfer movements.
        /// </summary>
        public bool MostrarTotalDescontoAplicado => Dto.Tipo != TipoMovimentacao.Producao &&
                                                    Dto.Tipo != TipoMovimentacao.Transferencia;

        public decimal TotalDescontoAplicado
        {
            get { return GetProperty(() => TotalDescontoAplicado); }
            // Every change of the global discount runs ValidarDesconto, including the resets to
            // zero made inside ValidarDesconto itself.
            set { SetProperty(() => TotalDescontoAplicado, value, ValidarDesconto); }
        }

        /// <summary>
        /// Runs after TotalOutrasDespesasAplicado changes. When the movement total plus any
        /// positive other expenses is zero, nothing is copied to the DTO and no recalculation is
        /// requested.
        /// </summary>
        private void ValidarOutrasDespesas()
        {
            var total = TotalMovimentacao;

            // Item lists that are empty or hold only services cannot carry other expenses; the
            // zeroing re-enters this method through the setter.
            if (Dto.Itens.All(x => x.ProdutoServico.IsServico))
                TotalOutrasDespesasAplicado = decimal.Zero;

            if (TotalOutrasDespesasAplicado > decimal.Zero)
                total = TotalMovimentacao + TotalOutrasDespesasAplicado;

            if (total == decimal.Zero)
                return;

            Dto.TotalOutrasDespesas = TotalOutrasDespesasAplicado;
            ObterMovimentacaoCalculada();
        }

        public decimal TotalOutrasDespesasAplicado
        {
            get { return GetProperty(() => TotalOutrasDespesasAplicado); }
            set { SetProperty(() => TotalOutrasDespesasAplicado, value, ValidarOutrasDespesas); }
        }

        public bool MostrarTotalOutrasDespesasAplicado => Dto.Tipo != TipoMovimentacao.Orcamento;

        public decimal TotalDescontos
        {
            get { return GetProperty(() => TotalDescontos); }
            set { SetProperty(() => TotalDescontos, value); }
        }

        /// <summary>
        /// Checks a newly set global discount against the movement and the discount limits. It then
        /// either copies the discount into the DTO and requests a recalculation, or sets it back to
        /// zero. Zeroing goes through the property setter, so this method runs again with zero.
        /// </summary>
        private void ValidarDesconto()
        {
            // The proportional discount already spread over the items is added back to get the
            // base before the global discount. For example, a TotalMovimentacao of 95 with 5
            // spread gives 100.
            var total = TotalMovimentacao;
            var desabilita = Dto.Itens.Sum(x => x.DescontoProporcional);

            if (desabilita > decimal.Zero)
            {
                total += desabilita;
            }

            // A zero base leaves the value unchecked and not copied to the DTO.
            if (total == decimal.Zero)
            {
                return;
            }

            // Each uncancelled item must keep at least 0.01. With a base of 100 and 3 items, the
            // discount must be zero or more, below 100, and leave at least 0.03.
            var valorMinimoItem = (decimal)0.01;
            var valorMinimoItemMovimentacao = Dto.Itens.Count(x => !x.Cancelado) * valorMinimoItem;

            if (TotalDescontoAplicado >= decimal.Zero && TotalDescontoAplicado < total && total - TotalDescontoAplicado >= valorMinimoItemMovimentacao)
            {
                var limiteDescontoDoUsuarioLogado = DadosSistema.LimiteDescontoUsuario;
                // Discount as a percentage of the base; 10 on a base of 100 gives 10.
                var percentualTotalDescontoAplicado = TotalDescontoAplicado * 100 / total;
                // The default allowance is the uncancelled items' own limit values minus the
                // discounts typed on the items.
                var descontoTotalDoProduto = Dto.Itens.Where(a => !a.Cancelado).Sum(a => a.ValorLimiteDesconto) - TotalDescontoItens;
                var descontoUsuario = Dto.Itens.Where(a => !a.Cancelado).Sum(a => a.TotalBruto * (limiteDescontoDoUsuarioLogado / 100)) - TotalDescontoItens;
                var descontoCadastrado = Dto.Itens.Where(a => !a.Cancelado).Sum(a => a.TotalBruto * (a.LimiteDesconto / 100)) - TotalDescontoItens;

                // When the logged user has a limit, the larger of the user-based and
                // item-registered allowances is used. For example, with two items of 100 gross, 5%
                // for the user gives 10 and 8% on the items gives 16. With 2 typed on the items,
                // 14 is chosen over 8.
                if (limiteDescontoDoUsuarioLogado > 0)
                    descontoTotalDoProduto = descontoUsuario > descontoCadastrado
                        ? descontoUsuario
                        : descontoCadastrado;

                // On this path only an output above the allowance needs confirmation. The
                // authorization delegate is then invoked in every case and its result is recorded
                // on the items.
                if (DadosSistema.PodeAplicarDescontoAcimaLimite)
                {
                    if (TotalDescontoAplicado > descontoTotalDoProduto && Dto.Saida)
                    {
                        var mensagemDialogo = DialogoFactory.MostrarDialogoSimNao("Limite de desconto atingido. Continuar?", false, 0);
                        if (!mensagemDialogo.Equals(MessageBoxResult.Yes))
                        {
                            // Declining zeroes the discount and stops.
                            TotalDescontoAplicado = decimal.Zero;
                            return;
                        }
                    }

                    var autorizouUsuario = _permitirVenderAcimaDoLimiteDeDesconto.Invoke();

                    // Every item, cancelled ones included, receives the authorization.
                    foreach (var item in Dto.Itens)
                    {
                        var autorizacoes = item.Autorizacoes.ToListEmptyWhenNull();
                        autorizacoes.Add(autorizouUsuario);
                        item.Autorizacoes = autorizacoes;

                        // An item's limit rises to the applied percentage but never drops below
                        // its own value, except that a zero percentage sets it to zero. For
                        // example, 10% applied to an item limited to 8% gives 10, while an item
                        // limited to 12% keeps 12.
                        item.LimiteDesconto = percentualTotalDescontoAplicado == 0
                            ? 0
                            : percentualTotalDescontoAplicado < item.LimiteDesconto
                                ? item.LimiteDesconto
                                : percentualTotalDescontoAplicado;
                    }

                    Dto.TotalDescontoAplicado = TotalDescontoAplicado;
                    ObterMovimentacaoCalculada();
                }
                else
                {
                    if (TotalDescontoAplicado > descontoTotalDoProduto && Dto.Saida)
                    {
                        // A cashback discount is accepted above the allowance with a warning, and
                        // the priority flag is used up.
                        if (_descontoPrioritario)
                        {
                            "Atenção! Desconto de cashback ultrapassa o limite de desconto, porém, ele é prioritário.".MostrarDialogoConfirma(false);
                            Dto.TotalDescontoAplicado = TotalDescontoAplicado;
                            ObterMovimentacaoCalculada();

                            _descontoPrioritario = false;
                        }
                        else
                        {
                            // Otherwise a confirmation and then an authorization are required.
                            // Declining reports an invalid discount and zeroes it; a null
                            // authorization zeroes it without a message.
                            var dialogResult = DialogoFactory.MostrarDialogoSimNao("Limite de desconto atingido. Continuar?", false, 0);
                            if (dialogResult.Equals(MessageBoxResult.Yes))
                            {
                                var autorizacao = _permitirVenderAcimaDoLimiteDeDesconto.Invoke();
                                if (autorizacao.IsNotNull())
                                {
                                    // The allowance is recomputed from the authorizer's percentage
                                    // over the gross totals of the uncancelled items. The discount
                                    // passes if the authorizer holds a right other than the null
                                    // right object, or if that allowance covers the discount.
                                    descontoTotalDoProduto = Dto.Itens.Where(a => !a.Cancelado).Sum(a => a.TotalBruto * (autorizacao.LimiteDesconto / 100)) - TotalDescontoItens;
                                    // Verifica se usuario informado possui direito de acesso ou limite de desconto maior ou igual a movimentacao
                                    if (autorizacao.Direito.GetType() != typeof(DireitoDtoNull) || descontoTotalDoProduto >= TotalDescontoAplicado)
                                    {
                                        Dto.TotalDescontoAplicado = TotalDescontoAplicado;
                                        foreach (ItemDto item in Dto.Itens)
                                        {
                                            // Here every item's limit is overwritten with the
                                            // applied percentage, unlike the path above, which
                                            // keeps larger item limits.
                                            item.LimiteDesconto = percentualTotalDescontoAplicado;
                                        }
                                        ObterMovimentacaoCalculada();
                                    }
                                    else
                                    {
                                        $"Excedido o limite de desconto do usuario informado : {autorizacao.LimiteDesconto}%".MostrarDialogoConfirma(false);
                                        TotalDescontoAplicado = decimal.Zero;
                                    }
                                }
                                else
                                {
                                    TotalDescontoAplicado = decimal.Zero;
                                }
                            }
                            else
                            {
                                "Desconto inválido!".MostrarDialogoConfirma(false);
                                TotalDescontoAplicado = decimal.Zero;
                            }
                        }
                    }
                    else
                    {
                        // A discount within the allowance, or one on an entry movement, is
                        // accepted without prompts.
                        Dto.TotalDescontoAplicado = TotalDescontoAplicado;
                        ObterMovimentacaoCalculada();
                    }
                }
            }
            else
            {
                "Desconto inválido!".MostrarDialogoConfirma(false);
                // Reached for a negative discount, one not below the base, or one leaving less
                // than 0.01 per item.
                TotalDescontoAplicado = decimal.Zero;
            }
        }

        /// <summary>
        /// When a recalculation is pending, this zeroes the global discount and then lowers the
        /// guard. Zeroing runs ValidarDesconto, and any recalculation request it makes is dropped
        /// because the guard is still raised.
        /// </summary>
        public void CancelarCalculando()
        {
            if (!_calculando)
                return;

            TotalDescontoAplicado = decimal.Zero;
            _calculando = false;
        }

        public decimal TotalIcmsDesonerado
        {
            get { return GetProperty(() => TotalIcmsDesonerado); }
            set { SetProperty(() => TotalIcmsDesonerado, value); }
        }

        /// <summary>
        /// Every change is mirrored into Dto.Total.
        /// </summary>
        public decimal TotalMovimentacao
        {
            get { return GetProperty(() => TotalMovimentacao); }
            set { SetProperty(() => TotalMovimentacao, value, () => Dto.Total = TotalMovimentacao); }
        }

        public Visibility MostrarTotalIcmsDesonerado
        {
            get { return GetProperty(() => MostrarTotalIcmsDesonerado); }
            set { SetProperty(() => MostrarTotalIcmsDesonerado, value); }
        }

        public Visibility MostrarAvisoApenasDecontoAplicadoServico
        {
            get { return GetProperty(() => MostrarAvisoApenasDecontoAplicadoServico); }
            set { SetProperty(() => MostrarAvisoApenasDecontoAplicadoServico, value); }
        }

        public bool MostrarTotalCustoAdicional
        {
            get { return GetProperty(() => MostrarTotalCustoAdicional); }
            set { SetProperty(() => MostrarTotalCustoAdicional, value); }
        }
    
        public bool UtilizouCashbackNfe
        {
            get { return GetProperty(() => UtilizouCashbackNfe); }
            set { SetProperty(() => UtilizouCashbackNfe, value); }
        }

        public decimal ValorCashbackUtilizado
        {
            get { return GetProperty(() => ValorCashbackUtilizado); }
            set { SetProperty(() => ValorCashbackUtilizado, value); }
        }

        public ICommand CalcularDescontoCommand { get; set; }
        public ICommand DescontarCashbackCommand { get; set; }
        public ICommand ConsultarCustosCommand { get; set; }

        /// <summary>
        /// Rebuilds all totals from the items. The guard is raised first, so the setter callbacks
        /// for discount, other expenses, freight and insurance neither request recalculations nor
        /// flag items while the totals load.
        /// </summary>
        public virtual void Totalizar()
        {
            _calculando = true;
            // Only uncancelled items whose fiscal operation composes the invoice total are summed;
            // an empty selection sets every total to zero.
            var itens = Dto.Itens.Where(x => !x.Cancelado && x.OperacaoFiscal.CompoeTotalNota).ToListEmptyWhenNull();

            TotalMovimentacao = itens.Sum(x => x.TotalLiquido);
            TotalDescontoAplicado = itens.Sum(x => x.DescontoProporcional);
            TotalOutrasDespesasAplicado = itens.Sum(x => x.OutrasDespesasProporcional);

            TotalDescontoItens = itens.Sum(x => x.DescontoDigitado);
            TotalOutrasDespesasItens = itens.Sum(x => x.OutrasDespesasDigitado);
            
            // Each combined total adds the global share spread over the items to the amounts typed
            // on the items.
            TotalDescontos = TotalDescontoAplicado + TotalDescontoItens;
            TotalOutras = TotalOutrasDespesasAplicado + TotalOutrasDespesasItens;

            TotalFrete = itens.Sum(x => x.Frete);
            TotalSeguro = itens.Sum(x => x.Seguro);

            // The financial total uses a different filter, items that move the financial side, so
            // it can differ from the movement total.
            Dto.TotalFinanceiro = Dto.Itens.Where(x => !x.Cancelado && x.OperacaoFiscal.MovimentaFinanceiro).Sum(x => x.TotalLiquido);

            // Lowering the guard here also clears any guard left raised by
            // ObterMovimentacaoCalculada.
            _calculando = false;
        }

        /// <summary>
        /// Loads the totals from the DTO. The movement total comes from Dto.Total rather than from
        /// the items. The proportional sums include cancelled items, while the typed discount sum
        /// excludes them.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            TotalMovimentacao = Dto.Total;
            TotalDescontoAplicado = Dto.Itens.Sum(x => x.DescontoProporcional);
            TotalDescontoItens = Dto.Itens.Where(x => !x.Cancelado).Sum(x => x.DescontoDigitado);
            TotalDescontos = TotalDescontoAplicado + TotalDescontoItens;
            TotalOutrasDespesasAplicado = Dto.Itens.Sum(x => x.OutrasDespesasProporcional);
            TotalOutrasDespesasItens = Dto.Itens.Sum(x => x.OutrasDespesasDigitado);
            TotalOutras = TotalOutrasDespesasAplicado + TotalOutrasDespesasItens;
            TotalFrete = Dto.TotalFrete;
            TotalSeguro = Dto.TotalSeguro;
            DescontarCashbackHabilitado = true;
            // The guard and cashback priority are reset after the assignments above, so a guard
            // raised by their callbacks is cleared too.
            _calculando = false;
            _descontoPrioritario = false;
            // Additional cost is shown for production and production-order movements, and the
            // service-discount notice for quotes and sales.
            MostrarTotalCustoAdicional = Dto.Tipo == TipoMovimentacao.Producao || Dto.Tipo == TipoMovimentacao.OrdemProducao;
            MostrarAvisoApenasDecontoAplicadoServico = (Dto.Tipo == TipoMovimentacao.Orcamento ||
                                                        Dto.Tipo == TipoMovimentacao.Venda)
                                                            ? Visibility.Visible
                                                            : Visibility.Collapsed;
        }

        /// <summary>
        /// Copies the panel's totals and cashback state onto the given DTO before handing it to the
        /// base implementation; a DTO that is not a MovimentacaoDto is left untouched.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var documento = dto as MovimentacaoDto;

            if (documento.IsNull()) 
                return;

            documento.TotalDescontoAplicado = TotalDescontoAplicado;
            documento.TotalFrete = TotalFrete;
            documento.Total = TotalMovimentacao;
            documento.TotalOutrasDespesas = TotalOutrasDespesasAplicado;
            documento.TotalSeguro = TotalSeguro;
            documento.UtilizouCashback = UtilizouCashbackNfe;
            documento.ValorCashbackUtilizado = ValorCashbackUtilizado;

            base.AtualizarDto(ref documento);
        }
    }
}
