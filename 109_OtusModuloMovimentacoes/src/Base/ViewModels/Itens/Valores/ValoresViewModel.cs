/*
 * Holds the editable money and quantity values of one movement item and keeps them in step with
 * the wrapped ItemDto. Each editable setter writes its value into the Dto and then calls
 * CalcularTotaisItem. That method either computes the totals locally or runs the injected
 * calculation callback, depending on Dto.CalculadoPeloSistema. The Calculando flag is shared by
 * all these paths: while it is set, recalculation and discount validation are skipped.
 * ProjectedAsViewModel must run first to load the values and the unit list, AtualizarDto copies
 * the values back into an ItemDto, and Totalizar takes in totals produced elsewhere.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Valores
{
    public abstract class ValoresViewModel : ViewModelDtoBase<ItemDto>
    {
        /// <summary>
        /// The movement that owns this item; its Tipo decides which commands apply, and its Saida
        /// flag turns on the below-cost price check.
        /// </summary>
        protected MovimentacaoDto MovimentacaoDto;
        /// <summary>
        /// Whole-item calculation callback, called only from ObterItemCalculado while Calculando is
        /// set.
        /// </summary>
        private readonly Action _calcularItem;
        /// <summary>
        /// Returns the cost figures of an item; used to show costs and to block sales priced below
        /// cost.
        /// </summary>
        private readonly Func<ItemDto, CustosDto> _obterCustosItem;               
        public ProdutoServicoEmpresaDto ProdutoServicoEmpresaDto
        {
            get { return GetProperty(() => ProdutoServicoEmpresaDto); }
            set { SetProperty(() => ProdutoServicoEmpresaDto, value); }
        }
        /// <summary>
        /// Filled with the company product's stock when the product data arrives in the constructor
        /// callback.
        /// </summary>
        protected EstoqueDto EstoqueProdutoEmpresaDto;
        /// <summary>
        /// Costs can be viewed only with the price-cost permission, and only on entry invoice
        /// documents.
        /// </summary>
        public bool PodeConsultarCustos
        {
            get { return DadosSistema.VerificarPermissao<ProdutoServico, VisualizarPrecoCusto>()
                                  && MovimentacaoDto.Tipo == TipoMovimentacao.EntradaNotaFiscalDocumentoEntrada; }
        }
        /// <summary>
        /// Manual recalculation applies only to sale quotes, sale orders and purchase orders.
        /// </summary>
        public bool PodeCalcularTotaisItem
        {
            get { return MovimentacaoDto.Tipo == TipoMovimentacao.OrcamentoVenda ||
                         MovimentacaoDto.Tipo == TipoMovimentacao.PedidoVenda ||
                         MovimentacaoDto.Tipo == TipoMovimentacao.PedidoCompra; }
        }
        /// <summary>
        /// obterProdutoServicoEmpresa is given the product id and a callback that receives the
        /// company product data.
        /// </summary>
        protected ValoresViewModel(ItemDto itemDto, MovimentacaoDto movimentacaoDto, Action calcularItem, Action<string, 
            Action<ProdutoServicoEmpresaDto>> obterProdutoServicoEmpresa, Func<ItemDto, CustosDto> obterCustosItem) : base(itemDto)
        {
            MovimentacaoDto = movimentacaoDto;
            _calcularItem = calcularItem;
            _obterCustosItem = obterCustosItem;            

            // Services and null-object products skip the lookup. Stock is stored before
            // ProdutoServicoEmpresaDto is set, so listeners of that property already see the
            // stock.
            if(HelperObject.IsNot<ProdutoDtoNull>(itemDto.ProdutoServico.Produto))
                obterProdutoServicoEmpresa(itemDto.ProdutoServico.Id, dto =>
                {
                    EstoqueProdutoEmpresaDto = dto.ProdutoEmpresa.Estoque;
                    ProdutoServicoEmpresaDto = dto;
                });

            // The discount command can run only while the system settings allow discounts.
            CalcularDescontoCommand = new DelegateCommand(CalcularDesconto, () => DadosSistema.PermitirDesconto);
            ConsultarCustosCommand = new DelegateCommand(ConsultarCustos, PodeConsultarCustos);
            RecalcularTotaisCommand = new DelegateCommand(CalcularTotaisItem, PodeCalcularTotaisItem);
        }

        /// <summary>
        /// Shows cost, average cost and last purchase cost, each in two-decimal currency format, in
        /// one right-aligned confirmation dialog.
        /// </summary>
        private void ConsultarCustos()
        {
            var custoDto = _obterCustosItem(Dto);
            DialogoFactory.MostrarDialogoConfirma
                (string.Format("Custo: {0:c2}\nCusto médio: {1:c2}\nCusto da última compra: {2:c2}",
                        custoDto.ValorCusto, custoDto.ValorCustoMedio, custoDto.ValorPrecoUltimaCompra),
                    false, HorizontalAlignment.Right);
        }

        #region Propriedades

        #region Propriedades imagem

        /// <summary>
        /// Guard flag: while it is true, CalcularTotaisItem, ObterItemCalculado and ValidarDesconto
        /// return at once, so cascading setter calls do not recalculate.
        /// </summary>
        public bool Calculando { get; set; }

        public ICommand CalcularDescontoCommand { get; set; }

        public ICommand ConsultarCustosCommand { get; set; }

        public ICommand RecalcularTotaisCommand { get; set; }

        #endregion

        private void CalcularDesconto()
        {
            // The dialog gets TotalBruto as its base and zero as its starting value. The result
            // goes through the Desconto setter, which stores it and recalculates.
            Desconto = DialogoFactory.MostrarDialogoDesconto(TotalBruto, decimal.Zero);
        }

        /// <summary>
        /// Tipo estoque  serve para mostrar campos adicionais de quantidade de acordo com o tipo de estoque.
        /// </summary>
        public TipoEstoqueBaseViewModel TipoEstoque
        {
            get { return GetProperty(() => TipoEstoque); }
            set { SetProperty(() => TipoEstoque, value); }
        }

        /// <summary>
        /// Verifica se produto informado no internes e o mesmo esta cadastrado como combustível.
        /// </summary>
        public bool Combustivel
        {
            get { return Dto.ProdutoServico.Tipo == TipoProdutoServico.Combustivel; }
        }

        /// <summary>
        /// Verifica se as informações do produto informado, abre a movimentação 
        /// compra de combustível, caso a propriedade "Combustível" for verdadeira.
        /// </summary>
        public bool PodeNavegarCompraCombustivel { get; set; }

        /// <summary>
        /// Verifica se as informações do produto, pode ser informado a quantidade.
        /// </summary>
        public bool PodeInformarQuantidade
        {
            get { return GetProperty(() => PodeInformarQuantidade); }
            set { SetProperty(() => PodeInformarQuantidade, value); }
        }

        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set
            {
                // SetProperty runs this callback only when the value actually changes. Validation
                // comes first, then both the entered and the stock quantity are copied, then
                // totals are recalculated and the discount is checked against the new gross total.
                SetProperty(() => Quantidade, value, () =>
                {
                    ValidarQuantidade();
                    Dto.QuantidadeInformada = Quantidade;
                    Dto.Estoque.Quantidade = Quantidade;

                    CalcularTotaisItem();
                    ValidarDesconto();
                });
            }
        }        

        /// <summary>
        /// Passed to TipoEstoque so the stock-type view model can push its own quantity into this
        /// item.
        /// </summary>
        private void SetarQuantidade()
        {
            Quantidade = TipoEstoque.Quantidade;
        }

        public bool PodeAlterarQuantidadeCondicaoEspecialFatorConversaoSaida
        {
            // True only when the item has neither a special condition nor an output conversion
            // factor, meaning both are null objects.
            get { return HelperObject.Is<CondicaoEspecialDtoNull>(Dto.CondicaoEspecial) &&
                         HelperObject.Is<FatorConversaoSaidaDtoNull>(Dto.FatorConversaoSaidaUtilizado); }
        }

        /// <summary>
        /// Verifica se a propriedade deve ser exibido no layout.
        /// </summary>
        public virtual bool PodeAlterarPreco { get; protected set; }

        public virtual bool PermitirDesconto
        {
            get { return !DadosSistema.PermitirDesconto; }
        }

        public virtual bool PodeAlterarPrecoDav { get; protected set; }
        
        public string QuantidadeEmHorasDisplay
        {
            get
            {
                var quantidadeHoras = (int)Quantidade;                
                var quantidadeMinutos = (int)Math.Round((Quantidade - (int)Quantidade) * 100, MidpointRounding.AwayFromZero) * 60;
                // Shown as hours padded to three digits and minutes padded to two, separated by a
                // colon.
                return string.Format("{0}:{1}",
                    HelperInteger.ToStringLeftZero(quantidadeHoras, 3), 
                    HelperInteger.ToStringLeftZero(quantidadeMinutos, 2));
            }
            set
            {
                // Hours come from the left three characters and minutes from the right two. For
                // example, "002:30" gives 2 × 60 + 30 = 150 minutes, so Quantidade becomes 2.5.
                var quantidadeHoraInformada = HelperString.ToInt(HelperString.CopiarTexto(value, Sentido.daEsquerdaParaDireita, 3));
                var quantidadeMinutoInformado = HelperString.ToInt(HelperString.CopiarTexto(value, Sentido.daDireitaParaEsquerda, 2));
                var quantidadeTotalMinuto = quantidadeHoraInformada * 60 + quantidadeMinutoInformado;
                Quantidade = (decimal)quantidadeTotalMinuto / 60;
            }
        }

        public DateTime QuantidadeEmHora
        {
            get
            {
                // For hour units the getter rebuilds the stored time from Quantidade. It rounds to
                // whole minutes and goes through the setter, so reading the value can change
                // Quantidade. For example, 1.25 gives 75 minutes, which is 01:15 and maps back to
                // 1.25, while 1.2345 gives 74 minutes and Quantidade becomes about 1.2333.
                if (MostrarQuantidadeEmHora)
                    QuantidadeEmHora = Convert.ToDateTime(TimeSpan.FromMinutes((double)Math.Round(Quantidade * 60)).ToString());
                return GetProperty(() => QuantidadeEmHora);
            }
            set
            {
                if (MostrarQuantidadeEmHora)
                    Quantidade = (decimal)value.TimeOfDay.TotalMinutes / 60;
                SetProperty(() => QuantidadeEmHora, value);
            }
        }

        public bool MostrarQuantidadeEmHora
        {
            // False until ProjectedAsViewModel has built the unit list, and also when no unit is
            // selected.
            get { return UnidadesMedida?.ItemSelecionado?.IsHora == true; }
        }

        public decimal Preco
        {
            get { return GetProperty(() => Preco); }
            set
            {
                // On output movements the new price is checked against the item's cost. A current
                // price of zero skips the check, so the first load of the price is never blocked.
                // A null permission result means the user lacks the permission, so the value is
                // dropped after the warning.
                if (MovimentacaoDto.Saida)
                {
                    var custo = _obterCustosItem(Dto);
                    if (Preco != decimal.Zero && value < custo.ValorCusto &&
                        DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirVenderAbaixoPrecoCusto>() == null)
                    {
                        DialogoFactory.MostrarDialogoConfirma("Venda com preço abaixo do preço de custo não permitida.", false, HorizontalAlignment.Center);
                        return;
                    }
                }
                SetProperty(() => Preco, value, () =>
                {
                    Dto.PrecoUnitarioInformado = Preco;

                    CalcularTotaisItem();
                });
            }
        }

        public decimal Desconto
        {
            get { return GetProperty(() => Desconto); }
            set
            {
                // The typed discount feeds Dto.DescontoDigitado. The proportional share is held
                // separately in DescontoProporcional.
                SetProperty(() => Desconto, value, () =>
                {
                    Dto.DescontoDigitado = Desconto;

                    CalcularTotaisItem();
                });
            }
        }

        public decimal DescontoProporcional
        {
            // Proportional values do not trigger recalculation, and they reach the Dto only
            // through AtualizarDto.
            get { return GetProperty(() => DescontoProporcional); }
            set { SetProperty(() => DescontoProporcional, value); }
        }

        public decimal Frete
        {
            get { return GetProperty(() => Frete); }
            set
            {
                // Frete, Seguro and OutrasDespesas follow one pattern: copy into the Dto, then
                // recalculate the totals.
                SetProperty(() => Frete, value, () =>
                {
                    Dto.Frete = Frete;

                    CalcularTotaisItem();
                });
            }
        }

        public decimal Seguro
        {
            get { return GetProperty(() => Seguro); }
            set
            {
                SetProperty(() => Seguro, value, () =>
                {
                    Dto.Seguro = Seguro;

                    CalcularTotaisItem();
                });
            }
        }

        public decimal OutrasDespesas
        {
            get { return GetProperty(() => OutrasDespesas); }
            set
            {
                SetProperty(() => OutrasDespesas, value, () =>
                {
                    Dto.OutrasDespesasDigitado = OutrasDespesas;

                    CalcularTotaisItem();
                });
            }
        }

        public bool IsServico => Dto?.ProdutoServico?.IsServico == true;
        
        public decimal OutrasDespesasProporcional
        {
            get { return GetProperty(() => OutrasDespesasProporcional); }
            set { SetProperty(() => OutrasDespesasProporcional, value); }
        }

        /// <summary>
        /// Validation rejects zero and negative gross totals. The setter only copies the value into
        /// the Dto, so CalcularItemDigitado can assign it without starting another calculation.
        /// </summary>
        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "O 'Total bruto' deve ser maior que zero.")]
        public decimal TotalBruto
        {
            get { return GetProperty(() => TotalBruto); }
            set
            {
                SetProperty(() => TotalBruto, value, () =>
                {
                    Dto.TotalBruto = TotalBruto;
                });
            }
        }

        public decimal Total
        {
            get { return GetProperty(() => Total); }
            set
            {
                SetProperty(() => Total, value, () =>
                {
                    Dto.Total = Total;
                });
            }
        }

        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "O 'Total líquido' deve ser maior que zero.")]
        public decimal TotalLiquido
        {
            get { return GetProperty(() => TotalLiquido); }
            set
            {
                SetProperty(() => TotalLiquido, value, () =>
                {
                    Dto.TotalLiquido = TotalLiquido;
                    // For manually calculated items, Total mirrors TotalLiquido. For
                    // system-calculated items, Total is kept as loaded or passed to Totalizar.
                    if (Dto.CalculadoPeloSistema) return;
                    Total = TotalLiquido;
                });
            }
        }

        public decimal TotalDesconto
        {
            // Typed plus proportional discount. ValidarDesconto requires it to stay below
            // TotalBruto.
            get { return DescontoProporcional + Desconto; }
        }

        public decimal TotalOutrasDespesas
        {
            get { return OutrasDespesasProporcional + OutrasDespesas; }
        }

        /// <summary>
        /// Runtime class name of the concrete subclass.
        /// </summary>
        public string Tipo => GetType().Name;

        #endregion
        #region Métodos
        
        /// <summary>
        /// Implemented by subclasses; called on every quantity change, before the quantity is
        /// copied into the Dto.
        /// </summary>
        public abstract void ValidarQuantidade();
        protected virtual void CalcularTotaisItem()
        {
            // A zero quantity or zero price means nothing can be totalled yet. The discount is
            // validated before either calculation path runs.
            if(Quantidade == decimal.Zero || Preco == decimal.Zero || Calculando)
                return;
            ValidarDesconto();
            if (Dto.CalculadoPeloSistema)
                ObterItemCalculado();
            else
                CalcularItemDigitado();
        }

        protected virtual void CalcularItemDigitado()
        {
            // Example: a quantity of 2 at a price of 10 gives a gross total of 20. With a discount
            // of 3, a proportional discount of 1 and freight of 5, the net total is 20 − 4 + 5 =
            // 21, before the ST, IPI, PIS/COFINS ST, relieved ICMS and poverty fund terms are
            // applied.
            TotalBruto = Quantidade * Preco;
            TotalLiquido = TotalBruto - TotalDesconto + TotalOutrasDespesas + Frete + Seguro + Dto.Percentual.ValorSt + Dto.Ipi.Valor + Dto.ValorPisCofinsStIncidirTotal
                           - Dto.Percentual.ValorICMSDesonerado + Dto.Percentual.ValorFundoCombatePobrezaStInterno;
        }

        protected void ObterItemCalculado()
        {
            // Setting the flag around the callback means any property changes the callback makes
            // only store values and start no nested calculation.
            if (Calculando) return;

            Calculando = true;
            _calcularItem();
            Calculando = false;
        }

        public virtual void ValidarDesconto()
        {
            // Skipped before totals exist (Total is zero) and during calculations.
            if(Total == decimal.Zero)
                return;
            if(Calculando)
                return;
            // Example: a gross total of 20 with discounts totalling 20 fails, because the total
            // discount must be strictly smaller than the gross total. Resetting Desconto goes
            // through its setter, which recalculates the totals.
            if(TotalDesconto < TotalBruto && Desconto >= decimal.Zero)
                return;
            Desconto = decimal.Zero;
            Calculando = false;
            DialogoFactory.MostrarDialogoConfirma("Desconto inválido!", false, HorizontalAlignment.Center);
        }
        #endregion
        
        #region Método herança
        
        /// <summary>
        /// Called only for items whose stock is not normal, to build the view model that shows the
        /// extra quantity fields.
        /// </summary>
        protected abstract TipoEstoqueBaseViewModel CriarTipoEstoque();
        public Lista<UnidadeMedidaDto> UnidadesMedida
        {
            get { return GetProperty(() => UnidadesMedida); }
            set { SetProperty(() => UnidadesMedida, value); }
        }
        public FatorConversaoSaidaDto FatorConversaoSaidaUtilizado
        {
            get { return GetProperty(() => FatorConversaoSaidaUtilizado); }
            set { SetProperty(() => FatorConversaoSaidaUtilizado, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // The list is created only once, and then it takes the movement's units, with the
            // item's own unit preselected.
            if(HelperObject.IsNull(UnidadesMedida))
                UnidadesMedida = new Lista<UnidadeMedidaDto>();
            UnidadesMedida.Adicionar(MovimentacaoDto.UnidadesMedida);
            UnidadesMedida.Posicionar(x => x.Id == Dto.UnidadeMedida.Id);
            UnidadesMedida.AlterouItemSelecionadoEvent += UnidadesMedidaOnAlterouItemSelecionadoEvent;

            // The flag is set during loading, so each setter copies its value into the Dto without
            // recalculating or validating the discount. ValidarQuantidade and the below-cost price
            // check are not covered by the flag.
            Calculando = true;
            Quantidade = Dto.QuantidadeInformada;
            Preco = Dto.PrecoUnitarioInformado;
            Desconto = Dto.DescontoDigitado;
            DescontoProporcional = Dto.DescontoProporcional;
            Frete = Dto.Frete;
            Seguro = Dto.Seguro;
            OutrasDespesas = Dto.OutrasDespesasDigitado;
            OutrasDespesasProporcional = Dto.OutrasDespesasProporcional;
            TotalBruto = Dto.TotalBruto;
            Total = Dto.Total;
            // TotalLiquido is assigned after Total, so on manually calculated items it overwrites
            // Total with the net value.
            TotalLiquido = Dto.TotalLiquido;
            FatorConversaoSaidaUtilizado = Dto.FatorConversaoSaidaUtilizado;
            if(!Dto.Estoque.IsNormal)
            {
                // The quantity callback and change handler are attached before the child is
                // projected, so changes made during its projection already flow back into
                // Quantidade and Dto.Estoque.
                TipoEstoque = CriarTipoEstoque();
                TipoEstoque.ActionSetarQuantidade(SetarQuantidade);
                TipoEstoque.PropertyChanged += TipoEstoqueOnPropertyChanged;
                TipoEstoque.ProjectedAsViewModel();
            }
            else
                Dto.Estoque.Quantidade = Dto.QuantidadeInformada;
            Calculando = false;
        }

        private void UnidadesMedidaOnAlterouItemSelecionadoEvent(object sender, UnidadeMedidaDto unidadeMedidaDto)
        {
            // Bindings that depend on the selected unit being an hour unit refresh here.
            RaisePropertyChanged(() => MostrarQuantidadeEmHora);
        }

        private void TipoEstoqueOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Any property change in the stock-type view model copies its quantity and its stock
            // Dto into this item.
            Quantidade = TipoEstoque.Quantidade;
            Dto.Estoque = TipoEstoque.Dto;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Nothing happens unless the target is an ItemDto. UnidadesMedida must already be
            // loaded, because its selected unit is read.
            var itemDto = dto as ItemDto;
            if(HelperObject.IsNull(itemDto))
                return;
            itemDto.UnidadeMedida = UnidadesMedida.ItemSelecionado;
            itemDto.QuantidadeInformada = Quantidade;
            itemDto.PrecoUnitarioInformado = Preco;
            itemDto.DescontoDigitado = Desconto;
            itemDto.DescontoProporcional = DescontoProporcional;
            // Combined totals are rebuilt from their parts. For example, a typed discount of 3
            // plus a proportional discount of 1 is stored as 4.
            itemDto.TotalDesconto = Desconto + DescontoProporcional;
            itemDto.Frete = Frete;
            itemDto.Seguro = Seguro;
            itemDto.OutrasDespesasProporcional = OutrasDespesasProporcional;
            itemDto.OutrasDespesasDigitado = OutrasDespesas;
            itemDto.TotalOutrasDespesas = OutrasDespesas + OutrasDespesasProporcional;
            itemDto.TotalBruto = TotalBruto;
            itemDto.Total = Total;
            itemDto.TotalLiquido = TotalLiquido;
            // When a stock-type view model exists, its Dto becomes the item's stock and its
            // entered stock. Otherwise the entered stock is a null object.
            itemDto.Estoque = HelperObject.IsNull(TipoEstoque) ? Dto.Estoque : TipoEstoque.Dto;
            itemDto.EstoqueInformado = HelperObject.IsNull(TipoEstoque) ? new EstoqueDtoNull() : TipoEstoque.Dto;
            // Fields that have no view-model property are copied straight from the wrapped Dto.
            itemDto.Quantidade = Dto.Quantidade;
            itemDto.PrecoUnitario = Dto.PrecoUnitario;
            itemDto.LimiteDesconto = Dto.LimiteDesconto;
            itemDto.ValorLimiteDesconto = Dto.ValorLimiteDesconto;
            itemDto.Tanques = Dto.Tanques;
            itemDto.AbastecimentoReferencia = Dto.AbastecimentoReferencia;
            itemDto.NumeroBico = Dto.NumeroBico;
            itemDto.NumeroBomba = Dto.NumeroBomba;
            itemDto.NumeroTanque = Dto?.NumeroTanque ?? string.Empty;
            itemDto.EncerranteInicial = Dto.EncerranteInicial;
            itemDto.EncerranteFinal = Dto.EncerranteFinal;
            itemDto.ValorAbastecimento = Dto.ValorAbastecimento;
            itemDto.PesoBruto = Dto.PesoBruto;
            itemDto.PesoLiquido = Dto.PesoLiquido;
            // Weight totals scale with the current quantity. For example, 3 units at 1.5 gives
            // 4.5.
            itemDto.TotalPesoLiquido = Quantidade * Dto.PesoLiquido;
            itemDto.TotalPesoBruto = Quantidade * Dto.PesoBruto;
            itemDto.CasasDecimaisQuantidade = Dto.CasasDecimaisQuantidade;
            itemDto.CasasDecimaisValorUnitario = Dto.CasasDecimaisValorUnitario;
            itemDto.DescontarValorIcmsDesonerado = Dto.DescontarValorIcmsDesonerado;
            itemDto.FatorConversaoSaidaUtilizado = Dto.FatorConversaoSaidaUtilizado;
            itemDto.FormulaDifal = Dto.FormulaDifal;
        }

        public void Totalizar(ItemDto itemDto)
        {
            // Copies totals computed elsewhere into the properties. Outside Calculando, the
            // Desconto, Frete, Seguro and OutrasDespesas setters can start another recalculation.
            DescontoProporcional = itemDto.DescontoProporcional;
            Desconto = itemDto.DescontoDigitado;
            TotalBruto = itemDto.TotalBruto;
            Total = itemDto.Total;
            TotalLiquido = itemDto.TotalLiquido;
            Frete = itemDto.Frete;
            Seguro = itemDto.Seguro;
            OutrasDespesasProporcional = itemDto.OutrasDespesasProporcional;
            OutrasDespesas = itemDto.OutrasDespesasDigitado;
            // Quantity, unit price and total discount have no matching property, so they go
            // straight into the Dto.
            Dto.Quantidade = itemDto.Quantidade;
            Dto.PrecoUnitario = itemDto.PrecoUnitario;
            Dto.TotalDesconto = itemDto.TotalDesconto;
        }

        public override void Dispose()
        {
            if(HelperObject.IsNotNull(TipoEstoque))
            {
                // The handler is detached before the child is disposed, so its disposal cannot
                // push a quantity back into this item.
                TipoEstoque.PropertyChanged -= TipoEstoqueOnPropertyChanged;
                TipoEstoque.Dispose();
            }
            base.Dispose();
        }

        #endregion
    }
}
