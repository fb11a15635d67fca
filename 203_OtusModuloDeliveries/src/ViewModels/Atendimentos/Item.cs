/*
 * Edits one line item of an order: wraps an ItemDto and exposes its product, quantity, price,
 * observation, seller, commission, discount and surcharge as bindable properties. Changes are
 * written back to the DTO, and an injected callback is then asked to recalculate the item. Loading
 * runs through ProjectedAsPartialViewModel, which copies the DTO into the properties and then
 * clears _inserindo; until then ObterItemCalculado does nothing. Quantity commands and edits go
 * through the Quantidade setter, which zeroes discount and surcharge and recalculates. Discount,
 * surcharge and price edits open dialogs, check limits and permissions, and recalculate through
 * the same ObterItemCalculado path, which _calculando keeps from re-entering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Module;

namespace Otus.Modulo.Deliveries.ViewModels.Atendimentos
{
    public class Item : ViewModelPartialBase<ItemDto>
    {
        /// <summary>
        /// Set for the length of ObterItemCalculado; while it is set, further recalculation and the
        /// discount and surcharge checks return at once.
        /// </summary>
        private bool _calculando;
        /// <summary>
        /// Starts true so that property sets made while loading from the DTO do not trigger a
        /// recalculation; ProjectedAsPartialViewModel clears it once loading is done.
        /// </summary>
        private bool _inserindo = true;

        /// <summary>
        /// Supplied by the owner; it receives the DTO after the view model values are copied into
        /// it and does the actual recalculation.
        /// </summary>
        private readonly Action<ItemDto> _recalcularItem;

        public Item(ItemDto dto, Action<ItemDto> recalcularItem) : base(dto)
        {
            _recalcularItem = recalcularItem;
            // All four quantity commands share PodeAlterarQuantidade, so PodeInformarQuantidade
            // enables or disables them together.
            AdicionarQuantidadeCommand = new DelegateCommand(AdicionarQuantidade, PodeAlterarQuantidade);
            AdicionarDecimoDeQuantidadeCommand = new DelegateCommand(AdicionarDecimoDeQuantidade, PodeAlterarQuantidade);
            RemoverQuantidadeCommand = new DelegateCommand(RemoverQuantidade, PodeAlterarQuantidade);
            RemoverDecimoDeQuantidadeCommand = new DelegateCommand(RemoverDecimoDeQuantidade, PodeAlterarQuantidade);
        }

        public void AlterarObservacao()
        {
            var observacao = Observacao;
            // The dialog is seeded with the current text; on anything but OK the observation is
            // left unchanged.
            if (DialogoFactory.MostrarDialogoEntradaString(ref observacao, "Observação", "Informe a observação", null, false, false, false, observacao) != MessageBoxResult.OK)
                return;

            Observacao = observacao;
        }

        public void AlterarPrecoUnitario()
        {
            // Price edits are refused when either the item or the logged-in user has a discount
            // limit above zero.
            if (Dto.LimiteDesconto > 0M)
            {
                DialogoFactory.MostrarDialogoConfirma("Alteração de preço não permitida para item com limite de desconto");
                return;
            }

            if (DadosSistema.LimiteDescontoUsuario > 0M)
            {
                DialogoFactory.MostrarDialogoConfirma("Alteração de preço não permitida usuário com limite de desconto");
                return;
            }

            try
            {
                // The entry starts at zero, and a cancelled dialog or a value of zero or less
                // leaves the price untouched.
                decimal preco = 0;
                if (DialogoFactory.MostrarDialogoEntradaDecimal(ref preco, "Valor",
                        "Informe o preço de venda unitário") != MessageBoxResult.OK || preco <= 0)
                    return;

                // Any existing discount or surcharge is cleared, with a notice, before the new
                // price is applied.
                if (Desconto > 0 || Acrescimo > 0)
                {
                    DialogoFactory.MostrarDialogoConfirma("Desconto/acréscimo do item será removido");
                    Desconto = 0;
                    Acrescimo = 0;
                }

                // PrecoUnitario has no change callback, so the recalculation has to be called
                // here.
                PrecoUnitario = preco;
                ObterItemCalculado();
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(string.Format("Falha ao alterar preço de venda do item {0}{1}", Environment.NewLine, ex.Message));
            }
        }

        public void AlterarVendedor()
        {
            // With no sellers available, no dialog is shown.
            var vendedores = ItensViewModel.GetVendedores();
            if (!vendedores.Any())
                return;

            // A "Nenhum" entry is prepended; it is built without an Id, so choosing it, like
            // closing the dialog, ends here unless PessoaDto gives Id a default.
            var vendedoresAux = new List<PessoaDto> { new PessoaDto { Nome = "Nenhum" } };
            vendedoresAux.AddRange(vendedores);

            var vendedor = DialogoFactory.MostrarDialogoComboBox("Informe o vendedor", "Vendedor", vendedoresAux, "Nome");
            if (string.IsNullOrEmpty(vendedor?.Id))
                return;

            try
            {
                // SetarVendedor is passed as the callback to ValidarPin rather than called
                // directly; any exception from the check or the assignment is shown to the user.
                CallbackSetVendedorEx.ValidarPin(vendedor, () => { SetarVendedor(vendedor); });
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        public void SetarVendedor(PessoaDto vendedor)
        {
            // Replacing a different seller already set requires the
            // PermitirRemoverTrocarVendedorTecnico permission; when that check returns null the
            // current seller stays. Picking the same Id, or a first seller, needs no check.
            if (Vendedor.IsExactlyObject() && Vendedor.Id != vendedor.Id && DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>() == null)
                return;

            Vendedor = vendedor;
            // The seller's commission replaces the item's only when it is above zero; otherwise
            // the current PercentualComissao is kept.
            if (Vendedor.Fisica.Vendedor?.PercentualComissao > 0)
                PercentualComissao = Vendedor.Fisica.Vendedor?.PercentualComissao ?? 0;
        }

        public void Cancelar()
        {
            Cancelado = true;
        }

        public bool Cancelado
        {
            get { return GetProperty(() => Cancelado); }
            set
            {
                // Mirrors the flag into the DTO right away instead of waiting for AtualizarDto.
                SetProperty(() => Cancelado, value, () =>
                {
                    Dto.Cancelado = Cancelado;
                });
            }
        }

        private bool PodeAlterarQuantidade()
        {
            return PodeInformarQuantidade;
        }

        private void RemoverDecimoDeQuantidade()
        {
            // Guarded so quantity stays above zero: 0.1 is refused, while 0.15 becomes 0.05.
            if (Quantidade <= 0.1M)
                return;

            Quantidade -= 0.1M;
        }

        private void RemoverQuantidade()
        {
            // The same guard for whole units: 1 stays 1, while 1.5 becomes 0.5.
            if (Quantidade <= 1)
                return;

            Quantidade -= 1;
        }

        private void AdicionarDecimoDeQuantidade()
        {
            Quantidade += 0.1M;
        }

        private void AdicionarQuantidade()
        {
            Quantidade += 1;
        }

        /// <summary>
        /// Runs from the Quantidade setter, so any quantity change clears discount and surcharge
        /// before recalculating.
        /// </summary>
        private void AlterouQuantidade()
        {
            Desconto = 0;
            Acrescimo = 0;
            ObterItemCalculado();
        }

        public void AplicarDesconto()
        {
            // The dialog gets the total before the current discount, e.g. net 90 with discount 10
            // passes 100. Its result replaces the discount before validation.
            Desconto = DialogoFactory.MostrarDialogoDesconto(Dto.TotalLiquido + Desconto);
            ValidarDesconto();
        }

        public void AplicarAcrescimo()
        {
            // Mirrors the discount case: the surcharge is subtracted from the net total so the
            // dialog sees the amount before it.
            Acrescimo = DialogoFactory.MostrarDialogoAcrescimo(Dto.TotalLiquido - Acrescimo);
            ValidarAcrescimo();
        }

        public void ObterItemCalculado()
        {
            // Skips while already recalculating, while loading, or for a negative quantity.
            if (_calculando || Quantidade < 0 || _inserindo)
                return;

            _calculando = true;
            var dto = Dto;
            // AtualizarDto writes into the same DTO instance, since dto holds the Dto reference.
            AtualizarDto(ref dto);
            _recalcularItem?.Invoke(dto);
            // Written after the callback so these two fields end up holding the current Desconto
            // and Acrescimo, whatever the callback left in them.
            Dto.DescontoDigitado = Desconto;
            Dto.TotalOutrasDespesas = Acrescimo;
            _calculando = false;
        }

        private void ValidarDesconto()
        {
            // With a zero total no percentage can be computed, so validation stops before the
            // division below.
            if (Total == 0)
                return;

            if (_calculando)
                return;

            // An out-of-range discount is reset to zero with a message. Validation then goes on
            // with the zero value and ends in a recalculation.
            if (Desconto >= Total || Desconto < 0)
            {
                Desconto = 0;
                _calculando = false;
                DialogoFactory.MostrarDialogoConfirma("Desconto inválido!");
            }

            // Discount as a percentage of Total, e.g. 15 off 200 gives 7.5.
            var valor = Desconto * 100 / Total;
            var limiteDesconto = Dto.LimiteDesconto;
            // The effective limit is the larger of the item limit and the user limit; when both
            // are zero, no limit is checked.
            if (DadosSistema.LimiteDescontoUsuario > limiteDesconto)
                limiteDesconto = DadosSistema.LimiteDescontoUsuario;

            if (limiteDesconto > 0 && valor > limiteDesconto)
            {
                var resultado = DialogoFactory.MostrarDialogoSimNao("Limite de desconto atingido. Continuar?");
                if (resultado.Equals(MessageBoxResult.Yes))
                {
                    // On Yes, a permission check decides; when it returns nothing, the discount is
                    // dropped.
                    var permissao = DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirVenderAcimaDoLimiteDeDesconto>();
                    if (permissao.IsNotNull())
                    {
                        // Accepted when the permission carries a real right (not DireitoDtoNull)
                        // or its own limit covers the percentage, e.g. a limit of 10 covers 7.5
                        // but not 12.
                        if (permissao.Direito.GetType() != typeof(DireitoDtoNull) || permissao.LimiteDesconto >= valor)
                        {
                            // The item limit is raised to the permission's limit before
                            // recalculating; with a real right it is then set to 99.99 for later
                            // checks.
                            Dto.LimiteDesconto = permissao.LimiteDesconto;
                            ObterItemCalculado();
                            if (permissao.Direito.GetType() != typeof(DireitoDtoNull))
                                Dto.LimiteDesconto = 99.99M;

                            return;
                        }

                        DialogoFactory.MostrarDialogoConfirma(string.Format("Excedido o limite de desconto do usuario informado : {0}%", permissao.LimiteDesconto));
                    }

                    // When the discount is refused or exceeds the permission's limit, it is zeroed
                    // and the method returns without recalculating.
                    Desconto = 0;
                    _calculando = false;
                    return;
                }
                else
                {
                    // On No, the discount is zeroed and control falls through to the recalculation
                    // below.
                    Desconto = 0;
                    _calculando = false;
                }
            }

            ObterItemCalculado();
        }

        private void ValidarAcrescimo()
        {
            // Same guards as for the discount: no check during a recalculation or on a zero total.
            if (_calculando || Total == 0)
                return;

            // Zero is accepted silently; a negative surcharge or one above Total is reported and
            // reset to zero without recalculating. A surcharge equal to Total passes.
            if (Acrescimo <= 0 || (Acrescimo > Total))
            {
                if (Acrescimo == 0)
                    return;

                DialogoFactory.MostrarDialogoConfirma("Acréscimo inválido!");
                Acrescimo = 0;
            }
            else
                ObterItemCalculado();
        }

        protected override void ProjectedAsPartialViewModel()
        {
            // Setting Quantidade here runs AlterouQuantidade, but on the first load the
            // recalculation is skipped because _inserindo is still true.
            Produto = Dto.ProdutoServico;
            NumeroItem = Dto.Numero;
            Quantidade = Dto.Quantidade;
            PrecoUnitario = Dto.PrecoUnitario;
            Total = Dto.TotalLiquido;
            // An empty typed observation in the DTO keeps the current Observacao instead of
            // clearing it.
            Observacao = string.IsNullOrEmpty(Dto.ObservacaoDigitada) ? Observacao : Dto.ObservacaoDigitada;
            Vendedor = Dto.VendedorResponsavel;
            // A commission already set, for example by SetarVendedor, is not overwritten by the
            // DTO.
            if (PercentualComissao == 0)
                PercentualComissao = Dto.PercentualComissao;
            _inserindo = false;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var item = dto as ItemDto;
            item.ProdutoServico = Produto;
            item.Numero = NumeroItem;
            item.Estoque.Quantidade = Quantidade;
            // The quantity for assembling compositions equals the item quantity only when the
            // MontarComposicaoAutomaticamente setting is true; a missing configuration counts as
            // false and gives zero.
            item.Estoque.QuantidadeParaMontarComposicao = DadosSistema.ConfiguracaoDto?.Saida?.MontarComposicaoAutomaticamente?.Valor ?? false ? Quantidade : 0;
            // The same price goes to both the informed price and the unit price fields.
            item.PrecoUnitarioInformado = item.PrecoUnitario = PrecoUnitario;
            item.TotalLiquido = Total;
            item.ObservacaoDigitada = Observacao.ToStringEmptyWhenNull();
            item.VendedorResponsavel = Vendedor;
            item.PercentualComissao = PercentualComissao;
            item.DescontoDigitado = Desconto;
            item.OutrasDespesasDigitado = Acrescimo;
            // Cancelado is taken from this view model's Dto, not from the dto argument.
            item.Cancelado = Dto.Cancelado;
        }

        public int NumeroItem
        {
            get { return GetProperty(() => NumeroItem); }
            set { SetProperty(() => NumeroItem, value); }
        }

        public ProdutoServicoDto Produto
        {
            get { return GetProperty(() => Produto); }
            set { SetProperty(() => Produto, value); }
        }

        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value, AlterouQuantidade); }
        }

        public decimal PrecoUnitario
        {
            get { return GetProperty(() => PrecoUnitario); }
            set { SetProperty(() => PrecoUnitario, value); }
        }

        public decimal Total
        {
            get { return GetProperty(() => Total); }
            set { SetProperty(() => Total, value); }
        }

        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }

        public string VendedorToText
        {
            get
            {
                // Empty text when there is no seller or the seller is a PessoaDtoNull.
                if (Vendedor != null && !Vendedor.Is<PessoaDtoNull>())
                    return string.Format("Vendedor: {0}", Vendedor.Nome);

                return string.Empty;
            }
        }

        public PessoaDto Vendedor
        {
            get { return GetProperty(() => Vendedor); }
            set
            {
                SetProperty(() => Vendedor, value, () =>
                {
                    // VendedorToText is derived from Vendedor, so its change is raised here.
                    RaisePropertyChanged(() => VendedorToText);
                });
            }
        }

        public decimal PercentualComissao
        {
            get { return GetProperty(() => PercentualComissao); }
            set { SetProperty(() => PercentualComissao, value); }
        }

        public decimal Desconto
        {
            get { return GetProperty(() => Desconto); }
            set { SetProperty(() => Desconto, value); }
        }

        public decimal Acrescimo
        {
            get { return GetProperty(() => Acrescimo); }
            set { SetProperty(() => Acrescimo, value); }
        }

        /// <summary>
        /// Gates all four quantity commands through PodeAlterarQuantidade.
        /// </summary>
        public bool PodeInformarQuantidade
        {
            get { return GetProperty(() => PodeInformarQuantidade); }
            set { SetProperty(() => PodeInformarQuantidade, value); }
        }

        public ICommand AdicionarQuantidadeCommand { get; set; }
        public ICommand AdicionarDecimoDeQuantidadeCommand { get; set; }
        public ICommand RemoverQuantidadeCommand { get; set; }
        public ICommand RemoverDecimoDeQuantidadeCommand { get; set; }
    }
}
