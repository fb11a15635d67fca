/*
 * Builds the totals step of a delivery sale: it loads freight options, the default
 * chart-of-accounts and cost-centre entries, and the payment choices, then keeps the discount and
 * freight totals in step with the wrapped MovimentacaoDto. ProjectedAsViewModel must run before
 * the other members, because it creates Fretes and OpcoesPagamento and hooks the freight-selection
 * event. A discount is entered through CalcularDescontoCommand, checked by ValidarDesconto against
 * per-item and per-user limits, and may need an over-limit authorization from
 * IAutenticacaoService. AtualizarDto then writes the chosen account, cost centre, freight and
 * payment back into the caller's DTO.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Fretes;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Simuladores;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Module.Common;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Deliveries.ViewModels.Atendimentos
{
    public class TotalizacaoViewModel :
        ViewModelDtoBase<MovimentacaoDto>
    {
        /// <summary>
        /// Gateway for the remote module services; every server call in this class goes through its
        /// Canal method with the contract type as a generic argument.
        /// </summary>
        private readonly IWService _service;
        private readonly IAutenticacaoService _autenticacaoService;

        #region Contrutor de obejto.
        public TotalizacaoViewModel(MovimentacaoDto dto, IWService service,
            IAutenticacaoService autenticacaoService) : base(dto)
        {
            _autenticacaoService = autenticacaoService;
            _service = service;

            // The command can execute only while the system setting allows discounts.
            CalcularDescontoCommand = new DelegateCommand(CalcularDesconto, () => DadosSistema.PermitirDesconto);
        }

        /// <summary>
        /// Runs as async void, so callers cannot await it; any exception is caught below and shown
        /// to the user.
        /// </summary>
        public async override void ProjectedAsViewModel()
        {
            try
            {
                // If the configuration has no default entry account, a PlanoContaDtoNull
                // null-object is used instead of calling the server.
                PlanoContaDto planoConta = HelperObject.IsNotNull(DadosSistema.ConfiguracaoDto.Financeiro.PlanoContaEntradaPadrao) ?
                    await _service.Canal<IPlanoContaModuleService, Task<PlanoContaDto>>(async service => await service.ObterPorCodigoUnicoAsync(DadosSistema.ConfiguracaoDto.Financeiro.PlanoContaEntradaPadrao.Referencia)) :
                    new PlanoContaDtoNull();

                CentroCustoDto centroCusto = HelperObject.IsNotNull(DadosSistema.ConfiguracaoDto.Financeiro.CentroCustoEntradaPadrao) ?
                    await _service.Canal<ICentroCustoModuleService, Task<CentroCustoDto>>(async service => await service.ObterPorCodigoUnicoAsync(DadosSistema.ConfiguracaoDto.Financeiro.CentroCustoEntradaPadrao.Referencia)) :
                    new CentroCustoDtoNull();

                // Assigning Total runs OnAlterouTotal (on change), which decides whether freight
                // is charged before the totals are computed below.
                Total = Dto.Total;

                Fretes = new Lista<FreteDto>();

                // Fetches page 1 with a page size of short.MaxValue (32767), so in practice every
                // active freight comes back in one call.
                var pagina = await _service.Canal<IFreteModuleService, Task<PaginaEntityDto>>
                    (async service => await service.PesquisarAtivosAsync(string.Empty, 1, short.MaxValue));

                Fretes.Adicionar(pagina.Lista.Cast<FreteDto>());
                Fretes.PosicionarNoPrimeiro();
                // Changing the selected freight recomputes TotalComFrete through AtualizarTotal.
                Fretes.AlterouItemSelecionadoEvent += FretesOnAlterouItemSelecionadoEvent;

                // The DTO's own account wins unless it is the null-object; the setter also fills
                // PlanoContaDescricao.
                PlanoConta = HelperObject.Is<PlanoContaDtoNull>(Dto.PlanoContaPadrao) ?
                                                                planoConta : Dto.PlanoContaPadrao;


                CentroCusto = HelperObject.Is<CentroCustoDtoNull>(Dto.CentroCustoPadrao) ?
                                          centroCusto : Dto.CentroCustoPadrao;


                AtualizarTotal();
                // Totalizar sets TotalDescontoAplicado through its setter, so ValidarDesconto runs
                // whenever the summed proportional discount differs from the current value.
                Totalizar();

                #region Botoes Dto.DescricaoTipoPagamentoDelivery

                OpcoesPagamento = new Lista<IViewModelDtoBase>();

                // Dinheiro receives a delegate rather than a number, so it reads the current total
                // with freight each time it needs it.
                OpcoesPagamento.Adicionar(new Dinheiro(RetornarTotalComFrete), new Cartao(), new Pix(), new Outros());

                // A stored "Cartão" selects the last option in the list; any other value selects
                // the first one, Dinheiro.
                if (Dto.DescricaoTipoPagamentoDelivery.Equals("Cartão"))
                {
                    OpcoesPagamento.PosicionarNoUltimo();
                }
                else
                {
                    OpcoesPagamento.PosicionarNoPrimeiro();
                }

                OpcoesPagamento.ItemSelecionado.ProjectedAsViewModel();

                #endregion
            }
            catch (Exception ex)
            {
                ex.MostrarMensagem();
            }
        }
        #endregion

        public decimal TotalDescontoItens
        {
            // Sum of the discounts typed on the counted items; AtualizarTotal and Totalizar
            // recompute it.
            get { return GetProperty(() => TotalDescontoItens); }
            set { SetProperty(() => TotalDescontoItens, value); }
        }

        /// <summary>
        /// Hidden for internal movements and internal stock transfers.
        /// </summary>
        public bool MostrarTotalDescontoAplicado =>
            Dto.Tipo is not TipoMovimentacao.Interna &&
            Dto.Tipo is not TipoMovimentacao.TransferenciaEstoqueInterno;

        public decimal TotalDescontos
        {
            get { return GetProperty(() => TotalDescontos); }
            set { SetProperty(() => TotalDescontos, value); }
        }

        /// <summary>
        /// Returns the negation of the system setting, so it is true when discounts are not
        /// allowed.
        /// </summary>
        public virtual bool PermitirDesconto => !DadosSistema.PermitirDesconto;

        /// <summary>
        /// The dialog starts from the current Total with a zero discount; assigning the result
        /// starts validation.
        /// </summary>
        private void CalcularDesconto() => 
            TotalDescontoAplicado = DialogoFactory.MostrarDialogoDesconto(Total, decimal.Zero);

        public decimal TotalDescontoAplicado
        {
            get { return GetProperty(() => TotalDescontoAplicado); }
            // ValidarDesconto runs after a change, and it may reset the value to zero or accept it
            // into the DTO.
            set { SetProperty(() => TotalDescontoAplicado, value, ValidarDesconto); }
        }

        /// <summary>
        /// Accepts, rejects or escalates the discount just set. Every rejection shows a message and
        /// resets TotalDescontoAplicado to zero.
        /// </summary>
        private void ValidarDesconto()
        {
            var totalOriginal = Total;
            // With a zero total there is nothing to check, and the value is left as set.
            if (totalOriginal == decimal.Zero) return;
            // Every non-cancelled item must keep at least 0.01 after the discount. For example,
            // with 3 items and Total 10.00, a discount of 9.98 leaves 0.02, which is below 0.03,
            // so it is rejected.
            var qtdItensTotal = Dto.Itens.Count(x => !x.Cancelado) * (decimal)0.01;
            var valPraMaisAoCalcular =  totalOriginal - TotalDescontoAplicado >= qtdItensTotal;

            if (TotalDescontoAplicado >= decimal.Zero &&
                TotalDescontoAplicado < totalOriginal && valPraMaisAoCalcular)
            {

                // The user's limit is a percentage; zero means the user has no limit of their own.
                var limiteDeDescontoUsuario = DadosSistema.LimiteDescontoUsuario;

                // Starting ceiling: the sum of the items' ValorLimiteDesconto, less the discounts
                // already typed on items.
                var limiteMaximoDesconto = 
                    Dto.Itens.Where(a => !a.Cancelado).Sum(a => a.ValorLimiteDesconto) -
                        TotalDescontoItens;
                var totalBrutoLimiteUsuario =
                    Dto.Itens.Where(a => !a.Cancelado).Sum(a => a.TotalBruto * (limiteDeDescontoUsuario / 100)) -
                        TotalDescontoItens;
                var totalBruto =
                    Dto.Itens.Where(a => !a.Cancelado).Sum(a => a.TotalBruto * (a.LimiteDesconto / 100)) -
                        TotalDescontoItens;
                
                // With a user limit, the ceiling becomes the larger of the user-based and
                // item-based figures. For example, with items of 100 and 50 gross, a user limit of
                // 10%, item limits of 5% and 2 already discounted, the figures are 15−2=13 and
                // 7.5−2=5.5, so the ceiling is 13.
                if (limiteDeDescontoUsuario > decimal.Zero)
                {
                    limiteMaximoDesconto = totalBrutoLimiteUsuario > totalBruto ? totalBrutoLimiteUsuario : totalBruto;
                }


                // The ceiling applies only to outgoing movements (Dto.Saida); any other discount
                // that passes the range checks goes to the else branch and is accepted.
                if (TotalDescontoAplicado > limiteMaximoDesconto && Dto.Saida)
                {
                    // If the user answers No, control falls through to the "Desconto inválido!"
                    // message at the end.
                    if (DialogoFactory.MostrarDialogoSimNao("Limite de desconto atingido. Continuar?").Equals(MessageBoxResult.Yes))
                    {
                        var autorizacao = PermitirVenderAcimaDoLimiteDeDesconto();
                        if (autorizacao.IsNotNull())
                        {
                            // The ceiling is recomputed from the authorizing user's percentage
                            // applied to the gross value of the counted items.
                            limiteMaximoDesconto = Dto.Itens.Where(a => !a.Cancelado).Sum(a => a.TotalBruto * (autorizacao.LimiteDesconto / 100)) -
                             TotalDescontoItens;
                            // The discount is accepted when the permission was granted (Direito is
                            // not the null-object) or the new ceiling covers it.
                            if (!(autorizacao.Direito.GetType() == typeof(DireitoDtoNull)) || limiteMaximoDesconto >= TotalDescontoAplicado)
                            {
                                Dto.TotalDescontoAplicado = TotalDescontoAplicado;
                                if (!(autorizacao.Direito.GetType() == typeof(DireitoDtoNull)))
                                {
                                    // With a granted permission, every item, cancelled ones
                                    // included, records the authorization and has its limit raised
                                    // to 99.99%.
                                    foreach (var itemDto in Dto.Itens)
                                    {
                                        var autorizacoes = itemDto.Autorizacoes.ToListEmptyWhenNull();
                                        autorizacoes.Add(autorizacao);
                                        itemDto.Autorizacoes = autorizacoes;
                                        itemDto.LimiteDesconto = (decimal)99.99;
                                    }
                                }
                                else
                                {
                                    foreach (var item in Dto.Itens)
                                    {
                                        // Without the permission, each item only inherits the
                                        // authorizing user's percentage.
                                        item.LimiteDesconto = autorizacao.LimiteDesconto;
                                    }
                                }
                                // This accepting path returns without calling AtualizarTotal.
                                return;
                            }
                        }
                        // autorizacao can be null here, and then the message shows no percentage.
                        DialogoFactory.MostrarDialogoConfirma("Excedido o limite de desconto do usuario informado : " + autorizacao?.LimiteDesconto + "%");
                        TotalDescontoAplicado = decimal.Zero;
                        return;
                    }
                }
                else
                {
                    // Within the limit, or not an outgoing movement: the discount is stored and
                    // the totals with freight are refreshed.
                    Dto.TotalDescontoAplicado = TotalDescontoAplicado;
                    AtualizarTotal();
                    return;
                }
            }

            DialogoFactory.MostrarDialogoConfirma("Desconto inválido!");
            TotalDescontoAplicado = decimal.Zero;
        }

        /// <summary>
        /// Asks the authentication service whether a user may sell above the discount limit on
        /// outgoing movements; the result may be null.
        /// </summary>
        private AutorizacaoDto PermitirVenderAcimaDoLimiteDeDesconto()
        {
            var autorizacao =
                _autenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida,
                    PermitirVenderAcimaDoLimiteDeDesconto>();
            return autorizacao;
        }

        public Func<decimal> RetornarTotalComFrete
        {
            get
            {
                // Each read refreshes the totals first, then returns a closure that reads
                // TotalComFrete when it is invoked, not a fixed value.
                AtualizarTotal();
                return () => TotalComFrete;
            }
        }

        /// <summary>
        /// Writes the screen choices into the caller's MovimentacaoDto before the base class copies
        /// its own data.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoOriginal = dto as MovimentacaoDto;
            

            dtoOriginal.PlanoContaPadrao = PlanoConta;
            dtoOriginal.CentroCustoPadrao = CentroCusto;


            // When freight is not charged, TotalFrete on the DTO is left as it was rather than set
            // to zero.
            if (AdicionarFrete)
                dtoOriginal.TotalFrete = Fretes?.ItemSelecionado?.Valor ?? decimal.Zero;

            // Options that do not implement IBasePagamento are stored as "Não informado"; only
            // "Dinheiro" also stores the amount used to work out change.
            dtoOriginal.DescricaoTipoPagamentoDelivery = OpcoesPagamento.ItemSelecionado.To<IBasePagamento>()?.Descricao ?? "Não informado";
            if (dtoOriginal.DescricaoTipoPagamentoDelivery.Equals("Dinheiro"))
            {
                dtoOriginal.ValorParaCalculoTroco = OpcoesPagamento.ItemSelecionado.To<Dinheiro>()?.ValorParaCalculoTroco ?? decimal.Zero;
            }

            base.AtualizarDto(ref dto);

            
        }

        public Lista<IViewModelDtoBase> OpcoesPagamento
        {
            get { return GetProperty(() => OpcoesPagamento); }
            set { SetProperty(() => OpcoesPagamento, value); }
        }

        private void FretesOnAlterouItemSelecionadoEvent(object sender, FreteDto freteDto) => AtualizarTotal();

        public bool AdicionarFrete
        {
            get { return GetProperty(() => AdicionarFrete); }
            set { SetProperty(() => AdicionarFrete, value); }
        }

        /// <summary>
        /// Recomputes the total with freight and the discount totals. For example, Total 50,
        /// freight 8 and an applied discount of 5 give TotalComFrete 53; without freight it is 45.
        /// </summary>
        public void AtualizarTotal()
        {
            if (AdicionarFrete)
                TotalComFrete = Total + (Fretes?.ItemSelecionado?.Valor ?? decimal.Zero) - TotalDescontoAplicado;
            else
                TotalComFrete = Total - TotalDescontoAplicado;

            // Only non-cancelled items whose fiscal operation counts toward the invoice total are
            // included.
            var itensNota = Dto.Itens.Where(x => !x.Cancelado && x.OperacaoFiscal.CompoeTotalNota).ToListEmptyWhenNull();
            TotalDescontoItens = itensNota.Sum(x => x.DescontoDigitado);
            TotalDescontos = TotalDescontoItens + TotalDescontoAplicado;
        }

        /// <summary>
        /// Realiza o totalizador de itens de uma movimentação
        /// </summary>
        public void Totalizar()
        {
            var itensNota = Dto.Itens.Where(x => !x.Cancelado && x.OperacaoFiscal.CompoeTotalNota).ToListEmptyWhenNull();
            TotalDescontoAplicado = itensNota.Sum(x => x.DescontoProporcional);
            TotalDescontoItens = itensNota.Sum(x => x.DescontoDigitado);
            TotalDescontos = TotalDescontoItens + TotalDescontoAplicado;
        }

        public Lista<FreteDto> Fretes
        {
            get { return GetProperty(() => Fretes); }
            set { SetProperty(() => Fretes, value); }
        }

        public PlanoContaDto PlanoConta
        {
            get { return GetProperty(() => PlanoConta); }
            // Mirrors the description into a required string, so an account with an empty
            // description fails validation.
            set { SetProperty(() => PlanoConta, value, () => PlanoContaDescricao = value.Descricao); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "Campo 'Plano de contas' é obrigatório!")]
        public string PlanoContaDescricao
        {
            get { return GetProperty(() => PlanoContaDescricao); }
            set { SetProperty(() => PlanoContaDescricao, value); }
        }

        public CentroCustoDto CentroCusto
        {
            get { return GetProperty(() => CentroCusto); }
            // Same mirroring for the cost centre, so the [Required] rule on CentroCustoDescricao
            // applies to it.
            set { SetProperty(() => CentroCusto, value, () => CentroCustoDescricao = value.Descricao); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "Campo 'Centro de custos' é obrigatório!")]
        public string CentroCustoDescricao
        {
            get { return GetProperty(() => CentroCustoDescricao); }
            set { SetProperty(() => CentroCustoDescricao, value); }
        }

        public decimal TotalComFrete
        {
            get { return GetProperty(() => TotalComFrete); }
            set { SetProperty(() => TotalComFrete, value); }
        }

        public decimal Total
        {
            get { return GetProperty(() => Total); }
            set { SetProperty(() => Total, value, OnAlterouTotal); }
        }

        /// <summary>
        /// Freight is charged unless free delivery is enabled and the total reaches the minimum.
        /// For example, with free delivery on and a minimum of 100, a total of 80 charges freight
        /// and a total of 120 does not.
        /// </summary>
        private void OnAlterouTotal()
        {
            AdicionarFrete = !DadosSistema.ConfiguracaoDto.Saida.DeliveryEntregaGratis.Valor ||
              Total < DadosSistema.ConfiguracaoDto.Saida.ValorMinimoDeliveryEntregaGratis.Valor;
        }

        public ISelecaoCommandParameter FreteCommandParameter
        {
            get
            {
                // Opens "FreteListaView"; a returned freight replaces any entry with the same Id,
                // so the list never holds two entries with one Id.
                return new SelecaoCommandParameter<FreteDto>("FreteListaView", dto =>
                {
                    if (Fretes.Existe(x => x.Id == dto.Id))
                    {
                        Fretes.Remover(Fretes.Itens.FirstOrDefault(x => x.Id == dto.Id));
                    }

                    Fretes.Adicionar(dto);

                }, true);
            }
        }

        public ISelecaoCommandParameter PlanoContaCommandParameter
        {
            get
            {
                // The chosen account replaces the current one, and its description follows through
                // the setter.
                return new SelecaoCommandParameter<PlanoContaDto>("PlanoContaListaView", dto =>
                {
                    PlanoConta = dto;
                }, true);
            }
        }

        public ISelecaoCommandParameter CentroCustoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<CentroCustoDto>("CentroCustoListaView", dto =>
                {
                    CentroCusto = dto;
                }, true);
            }
        }

        public ICommand CalcularDescontoCommand { get; set; }

        public override void Dispose()
        {
            // Detaches the handler attached in ProjectedAsViewModel, so the list no longer calls
            // back into this instance.
            Fretes.AlterouItemSelecionadoEvent -= FretesOnAlterouItemSelecionadoEvent;
            base.Dispose();
        }
    }
}
