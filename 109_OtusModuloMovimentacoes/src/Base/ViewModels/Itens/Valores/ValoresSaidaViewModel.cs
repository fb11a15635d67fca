/*
 * Values view model for outgoing items, layered on the shared base. Quantity is checked against
 * minimum stock, which only warns, and against the available balance. The discount is checked
 * against the item and user limits. When the balance or the discount limit is exceeded, the user
 * is asked and a supplied authorisation callback runs; the result is appended to Dto.Autorizacoes
 * through the Autorizacao property. Choosing a price table reloads the product-company record and
 * takes that table's price, and removing the table restores the typed price. ProjectedAsViewModel
 * reads the table from Dto, and AtualizarDto writes the table and the authorisations back.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using DevExpress.Mvvm;
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesViewModel;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais.SeriaisViewModel;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;
using Otus.Infraestrutura.Models;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Valores
{
    public class ValoresSaidaViewModel
        : ValoresViewModel
    {
        /// <summary>
        /// Kept here as well as in the base so that picking a price table can reload the
        /// product-company record.
        /// </summary>
        private readonly Action<string, Action<ProdutoServicoEmpresaDto>> _obterProdutoServicoEmpresa;
        private readonly Func<AutorizacaoDto> _permitirVenderEstoqueSaldoNegativo;
        private readonly Func<AutorizacaoDto> _permitirVenderAcimaDoLimiteDeDesconto;

        public ValoresSaidaViewModel(ItemDto itemDto, MovimentacaoDto movimentacaoDto, Action calcularItem, Action<string, Action<ProdutoServicoEmpresaDto>> obterProdutoServicoEmpresa, Func<AutorizacaoDto> permitirVenderEstoqueSaldoNegativo, Func<AutorizacaoDto> permitirVenderAcimaDoLimiteDeDesconto, Func<ItemDto, CustosDto> obterCustosItem) : base(itemDto, movimentacaoDto, calcularItem, obterProdutoServicoEmpresa, obterCustosItem)
        {
            _obterProdutoServicoEmpresa = obterProdutoServicoEmpresa;
            _permitirVenderEstoqueSaldoNegativo = permitirVenderEstoqueSaldoNegativo;
            _permitirVenderAcimaDoLimiteDeDesconto = permitirVenderAcimaDoLimiteDeDesconto;
            RemoverTabelaPrecoCommand = new DelegateCommand(RemoverTabelaPreco);
        }

        /// <summary>
        /// Price is editable only when discounts are enabled and both the item's and the user's
        /// discount limits are 0.
        /// </summary>
        public override bool PodeAlterarPreco => DadosSistema.PermitirDesconto && Dto.LimiteDesconto == 0 && DadosSistema.LimiteDescontoUsuario == 0;

        /// <summary>
        /// For non-DAV movements this equals PodeAlterarPreco; on a DAV it is also blocked when
        /// IsPafEcf is set.
        /// </summary>
        public override bool PodeAlterarPrecoDav => !MovimentacaoDto.Dav ? PodeAlterarPreco : PodeAlterarPreco && !DadosSistema.IsPafEcf;

        /// <summary>
        /// The minimum-stock alert runs first and only warns. PodeValidarQuantidade then decides
        /// whether the balance check applies at all.
        /// </summary>
        public override void ValidarQuantidade()
        {
            ValidarQuantidadeMinima();

            if (!PodeValidarQuantidade())
                return;

            // Composition items with normal stock, when automatic assembly is configured, are
            // checked against what can be assembled, and no authorisation is asked for.
            if (Dto.ProdutoServico.Tipo == TipoProdutoServico.Composicao && Dto.Estoque.IsNormal && DadosSistema.ConfiguracaoDto.Saida.MontarComposicaoAutomaticamente.Valor)
            {
                if (Quantidade > EstoqueProdutoEmpresaDto.QuantidadeDisponivelParaVenderComposicao)
                {
                    Quantidade = 0;
                    DialogoFactory.MostrarDialogoConfirma("A quantidade informada é superior a quantidade disponível para montar!");
                }

                // Negative stock counts as 0. Stock 3 with Quantidade 5 leaves 2 to assemble, and
                // stock -1 with Quantidade 5 leaves 5. If Quantidade was just reset to 0, nothing
                // is set.
                var quantidade = EstoqueProdutoEmpresaDto.Quantidade < 0 ? 0 : EstoqueProdutoEmpresaDto.Quantidade;
                if (Quantidade > 0 && quantidade < Quantidade)
                    Dto.Estoque.QuantidadeParaMontarComposicao = Quantidade - quantidade;

                return;
            }

            // Quantidade already exceeds QuantidadeSaldo here. Only if it still fits the physical
            // stock does the user get the yes/no prompt; otherwise a plain warning is shown.
            if (Quantidade <= EstoqueProdutoEmpresaDto.Quantidade)
            {
                if (DialogoFactory.MostrarDialogoSimNao(MessagemQuantidadeSaldoNegativa()).Equals(MessageBoxResult.Yes))
                {
                    // A non-null result keeps the entered quantity; assigning it also appends it
                    // to Dto.Autorizacoes.
                    Autorizacao = _permitirVenderEstoqueSaldoNegativo();

                    if (Autorizacao.IsNotNull())
                        return;
                }
            }
            else
                DialogoFactory.MostrarDialogoConfirma($"{Dto.ProdutoServico.Descricao} atingiu estoque negativo!");               

            // Reached when the user declines, when the callback returns null, or when stock is
            // exceeded outright. Authorisations with Direito.Codigo 31 are dropped and, except on
            // Devolucao movements, the quantity is cleared.
            Dto.Autorizacoes = Dto.Autorizacoes.Where(x => x.Direito.Codigo != 31).ToList();

            if (MovimentacaoDto.Tipo != TipoMovimentacao.Devolucao)
                Quantidade = 0;
        }

        /// <summary>
        /// Warns without changing anything, and is skipped when there is no stock record, the
        /// minimum is 0 or the alert setting is off. Example: stock 10, minimum 3 and Quantidade 7
        /// leave 3, which is &lt;= 3, so the warning shows; Quantidade 6 leaves 4, so it does not.
        /// </summary>
        private void ValidarQuantidadeMinima()
        {
            if (EstoqueProdutoEmpresaDto.IsNull() || EstoqueProdutoEmpresaDto.QuantidadeMinima == 0) 
                return;

            if (DadosSistema.ConfiguracaoDto.Saida.AlertarQuantidadeMinimaMaximaAtingida.Valor == false) 
                return;

            if (EstoqueProdutoEmpresaDto.Quantidade - Quantidade <= EstoqueProdutoEmpresaDto.QuantidadeMinima)
                DialogoFactory.MostrarDialogoConfirma($"Quantidade mínima em estoque atingida. Quantidade mínima: {EstoqueProdutoEmpresaDto.QuantidadeMinima}.");
        }

        /// <summary>
        /// True only when a stock record exists, negative stock is not allowed for this movement
        /// type, the quantity is nonzero, the fiscal operation moves stock, and Quantidade exceeds
        /// QuantidadeSaldo.
        /// </summary>
        private bool PodeValidarQuantidade()
        {
            if (EstoqueProdutoEmpresaDto.IsNotNull())
            {
                if (DadosSistema.RetornarPermitirEstoqueNegativoPorTipoMovimentacao(MovimentacaoDto.Tipo) == false)
                {
                    if (Quantidade != 0 && Dto.OperacaoFiscal.MovimentaEstoque)
                    {
                        // An existing Direito.Codigo 31 authorisation with the quantity unchanged
                        // from Dto means this quantity was already authorised, so it is not
                        // checked again.
                        if (!Dto.Autorizacoes.All(x => x.Direito.Codigo != 31) && Quantidade == Dto.Quantidade)
                            return false;

                        return Quantidade > EstoqueProdutoEmpresaDto.QuantidadeSaldo;
                    }
                }
            }

            return false;
        }

        private string MessagemQuantidadeSaldoNegativa()
        {
            return  $"{Dto.ProdutoServico.Descricao} atingiu quantidade saldo negativa! " +
                    $"Porém, a quantidade em estoque é de {EstoqueProdutoEmpresaDto.Quantidade}. " +
                    $"Continuar?";
        }

        protected override TipoEstoqueBaseViewModel CriarTipoEstoque()
        {
            return new TipoEstoqueSaidaViewModel(Dto.Estoque, EstoqueProdutoEmpresaDto).ObterTipoEstoque().ViewModelBase;
        }

        public AutorizacaoDto Autorizacao
        {
            get { return GetProperty(() => Autorizacao); }
            set { SetProperty(() => Autorizacao, value, PreencherAutorizacoes); }
        }

        /// <summary>
        /// Appends the current Autorizacao to the list built from Dto.Autorizacoes and assigns the
        /// list back, unless the Autorizacao is null or an AutorizacaoDtoNull.
        /// </summary>
        private void PreencherAutorizacoes()
        {
            var autorizacoesPreenchidas = Dto.Autorizacoes.ToListEmptyWhenNull();

            if (Autorizacao.IsNull() || Autorizacao.Is<AutorizacaoDtoNull>())
                return;

            autorizacoesPreenchidas.Add(Autorizacao);

            Dto.Autorizacoes = autorizacoesPreenchidas;
        }

        /// <summary>
        /// The null-object table reaches Dto.TabelaPreco through the setter, and the price falls
        /// back to Dto.PrecoUnitarioInformado.
        /// </summary>
        private void RemoverTabelaPreco()
        {
            TabelaPreco = new TabelaPrecoDtoNull();
            Preco = Dto.PrecoUnitarioInformado;
        }

        public TabelaPrecoDto TabelaPreco
        {
            get { return GetProperty(() => TabelaPreco); }
            set { SetProperty(() => TabelaPreco, value, () =>
            {
                Dto.TabelaPreco = TabelaPreco;
            }); }
        }

        public SelecaoCommandParameter<TabelaPrecoDto> TabelaPrecoCommandParameter
        {
            get
            {
                // A new parameter is built on each read. The callback must store the table before
                // requesting the record, because PreencherPrecoTabelaPreco looks up the price by
                // TabelaPreco.Id.
                return new SelecaoCommandParameter<TabelaPrecoDto>("TabelaPrecoListaView", tabelaPreco =>
                {
                    TabelaPreco = tabelaPreco;

                    _obterProdutoServicoEmpresa(Dto.ProdutoServico.Id, PreencherPrecoTabelaPreco);
                }, true);
            }
        }

        private void PreencherPrecoTabelaPreco(ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
        {
            // Uses the price of the entry whose TabelaPrecoReferencia equals the selected table's
            // Id.
            Preco = produtoServicoEmpresaDto.Preco.ItensTabelaPreco.FirstOrDefault(x => x.TabelaPrecoReferencia == TabelaPreco.Id).Preco;
        }

        protected override void CalcularItemDigitado()
        {
            // Pushes the on-screen values into Dto first, so the base calculation works from what
            // the user typed.
            Dto.Quantidade = Quantidade;
            Dto.PrecoUnitario = Preco;        

            base.CalcularItemDigitado();
        }

        public override void ValidarDesconto()
        {
            // A zero total has nothing to validate, and values are not checked while a calculation
            // is running.
            if (Total == 0)
                return;

            if (Calculando)
                return;

            if (TotalDesconto >= TotalBruto)
            {
                DialogoFactory.MostrarDialogoConfirma("Desconto inválido!");
                Desconto = 0;
                return;
            }

            var limiteDescontoUsuario = DadosSistema.LimiteDescontoUsuario;
            // Percentage of the gross total: TotalDesconto 30 on TotalBruto 200 gives 15.
            var pctDesconto = (TotalDesconto * 100) / TotalBruto;
            var limiteDesconto = Dto.LimiteDesconto;

            // The user's limit wins only when it is positive and larger: item 10 with user 12
            // gives 12, and item 10 with user 8 keeps 10. A limit of 0 skips the check.
            if (limiteDescontoUsuario > 0 && limiteDescontoUsuario > Dto.LimiteDesconto)
                limiteDesconto = limiteDescontoUsuario;

            if (limiteDesconto > 0 && pctDesconto > limiteDesconto)
            {
                if (DialogoFactory.MostrarDialogoSimNao("Limite de desconto atingido. Continuar?").Equals(MessageBoxResult.Yes))
                {
                    // An authorisation with a real Direito is recorded and accepted. One with a
                    // DireitoDtoNull is accepted only if its own LimiteDesconto covers the
                    // percentage; 20 covers 15. On acceptance, Dto.LimiteDesconto is raised to the
                    // percentage.
                    var permitirDescontoAcima = _permitirVenderAcimaDoLimiteDeDesconto();

                    if (permitirDescontoAcima.IsNotNull())
                    {
                        if (permitirDescontoAcima.Direito.GetType() != typeof(DireitoDtoNull))
                            Autorizacao = permitirDescontoAcima;

                        if (permitirDescontoAcima.Direito.GetType() != typeof(DireitoDtoNull) || permitirDescontoAcima.LimiteDesconto >= pctDesconto)
                        {
                            Dto.LimiteDesconto = pctDesconto;
                            return;
                        }

                        DialogoFactory.MostrarDialogoConfirma(string.Format("Excedido o limite de desconto do usuário informado: {0}%", permitirDescontoAcima.LimiteDesconto));
                    }
                }

                // Declining, a null authorisation or an insufficient limit all clear the discount.
                Desconto = 0;
            }

            // This final guard also catches a negative Desconto: it resets the discount, clears
            // Calculando and warns.
            if (TotalDesconto < TotalBruto && Desconto >= 0)
                return;

            Desconto = 0;
            Calculando = false;
            DialogoFactory.MostrarDialogoConfirma("Desconto inválido!");
        }

        public ICommand RemoverTabelaPrecoCommand { get; set; }

        public override void ProjectedAsViewModel()
        {
            TabelaPreco = Dto.TabelaPreco;
            // Quantity is editable only with no stock type and no output conversion factor (a
            // FatorConversaoSaidaDtoNull); fuel purchase navigation never applies to outgoing
            // items.
            PodeInformarQuantidade = TipoEstoque == null && Dto.FatorConversaoSaidaUtilizado.Is<FatorConversaoSaidaDtoNull>();
            PodeNavegarCompraCombustivel = false;

            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Only an ItemDto is updated; any other type returns without calling the base. The
            // table and the authorisations are written before the base update runs.
            var itemDto = dto as ItemDto;

            if (itemDto.IsNull())
                return;

            itemDto.TabelaPreco = TabelaPreco;
            itemDto.Autorizacoes = Dto.Autorizacoes;
 
            base.AtualizarDto(ref itemDto);
        }

        /// <summary>
        /// True when the user can run functions of the Gerencial, Administrador or
        /// AdministradorIndustria types, or when additional module 24 is present.
        /// </summary>
        public bool MostrarTabelaPreco => DadosSistema.PodeExecutarFuncao(new[] { typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria) }) || DadosSistema.ContemModuloAdicional(24);
    }
}
