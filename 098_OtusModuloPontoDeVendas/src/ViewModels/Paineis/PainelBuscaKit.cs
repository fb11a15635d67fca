/*
 * Searches kits and, on Enter, expands the selected kit into separate sale items, one per kit
 * component, scaled by the quantity typed in the search information. ComposicaoDisponivel gates
 * both ObterPreco and ExpandirKit. A kit counts as usable only when it has at least one item and
 * every item has a company product or service. Prices come from the kit's own item prices or from
 * each product's current sale price, depending on the kit's UtilizarPrecoDosItensAoVender flag.
 * The panel also offers a ribbon entry bound to a K key gesture.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Kits;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Vendas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
	public class PainelBuscaKit :
		PainelBuscaBase<PainelBuscaKit, KitLocal, InformacaoBuscaKit>,
		IAtalhos,
		IItemMenuRibbon
	{
		public PainelBuscaKit()
		{
		}

	    public PainelBuscaKit(ISessaoService sessaoService, IKitRepositoryRead kitRepositoryRead, Seletor<IPainel> seletor) : base(seletor)
	    {
	        SessaoService = sessaoService;
            KitRepositoryRead = kitRepositoryRead;
            Lista.SetarCabecalho(Cabecalho<CabecalhoKit>.Criar());
	    }

	    public ISessaoService SessaoService { get; }
        public IKitRepositoryRead KitRepositoryRead { get; }

        public override string Titulo => "Importar kit";

        public override void EnterMethod()
        {
            if (!Lista.PossuiItemSelecionado)
                return;

            // Navigation back to the base panel happens whether or not the expansion succeeds. On
            // failure nothing is sold and only the warning dialog is shown.
            Seletor.VoltarTudo();

            if (!ExpandirKit(Lista.ItemSelecionado.Kit, Informacao.Quantidade))
                DialogoFactory.MostrarDialogoConfirma("Kit não importado: um dos produtos da composição não está disponível nesta empresa.", false, HorizontalAlignment.Center);
        }

        /// <summary>
        /// Returns false for a null kit, for a null or empty item list, and when any single item
        /// lacks ProdutoServicoEmpresa.
        /// </summary>
        public bool ComposicaoDisponivel(Kit kit)
        {
            if (HelperObject.IsNull(kit))
                return false;

            var itens = kit.Itens.ToListEmptyWhenNull();
            if (itens.Any())
                return itens.All(x => HelperObject.IsNotNull(x.ProdutoServicoEmpresa));

            return false;
        }

        /// <summary>
        /// Gives the price of one kit as the sum of item quantity times unit price. For example,
        /// items 2 × 5.00 and 1 × 3.00 give 13.00. Returns 0 when the composition is not usable.
        /// </summary>
        public decimal ObterPreco(Kit kit)
        {
            if (ComposicaoDisponivel(kit))
                return kit.Itens.Sum(itemKit => itemKit.Quantidade * (kit.UtilizarPrecoDosItensAoVender ? itemKit.PrecoVenda : itemKit.ProdutoServicoEmpresa.Preco.PrecoVendaVigente));

            return 0;
        }

        public bool ExpandirKit(Kit kit, decimal quantidade)
        {
            // The check runs before the loop, so either every component is sold or none is.
            if (!ComposicaoDisponivel(kit))
                return false;

            foreach (var itemKit in kit.Itens)
            {
                var produtoServicoLocal = FluentFactory<ProdutoServicoLocalFactory>.Init()
                                                                                   .ComSeletor(Seletor)
                                                                                   .ComProdutoServicoEmpresa(itemKit.ProdutoServicoEmpresa)
                                                                                   .ComPermissaoEstoqueNegativo(DadosSistema.ConfiguracaoDto.Saida.PermitirEstoqueNegativo.Valor)
                                                                                   .Criar();

                // Only when the kit flag is set does the item's own price replace the price the
                // local product got from the factory.
                if (kit.UtilizarPrecoDosItensAoVender)
                    produtoServicoLocal = produtoServicoLocal.SetarPrecoUnitario(itemKit.PrecoVenda);

                // Kit quantity multiplies each component. For example, an item quantity of 2 with
                // 3 kits sells 6.
                var quantidadeItem = itemKit.Quantidade * quantidade;
                var produtoEmpresa = HelperObject.To<ProdutoEmpresa>(itemKit.ProdutoServicoEmpresa);
                // The sale is fractional only for a weighable product whose unit of measure is not
                // a plain unit. When produtoEmpresa is null, the fallbacks give false && true, so
                // the sale is never fractional.
                var fracionado = (produtoEmpresa?.Produto.Pesavel ?? false) && !(produtoEmpresa?.Produto.UnidadeMedida.IsUnidade ?? false);
                produtoServicoLocal.Vender(quantidadeItem, fracionado);
            }

            return true;
        }

        public IReadOnlyCollection<string> Atalhos => new List<string>
                                                          {
                                                              "[ Enter ] Selecionar o kit"
                                                          };

        public KeyGestureCustom Key => new KeyGestureControl(System.Windows.Input.Key.K);

	    public string ToolTip => Titulo;
    }
}
