/*
 * Lets the user pick a produced product, lists the produced products the product service returns
 * for it, and recalculates cost for all of them. A product arrives either from the selection list
 * opened by PesquisarProdutoCommand, whose callback is PreencherProdutoProduzido, or from a
 * "ProdutoServicoEmpresaDto" navigation parameter handled by OnParametroInformado. Both paths fill
 * ProdutoServicoEmpresa and rebuild ProdutosProduzidos. AtualizarPrecoCustoTodaCadeiaCommand then
 * runs each item's AtualizarCusto in turn, and is enabled only while that list has items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Models;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Prism.Regions;

namespace Otus.Modulo.AtualizacoesCustoMateriaPrima.ViewModels
{
    public class AtualizacaoCustoMateriaPrimaFichaViewModel : NavigationBase
    {
        public AtualizacaoCustoMateriaPrimaFichaViewModel() : base(String.Empty)
        {
            // Subscribing here means a parameter passed on navigation fills the screen the same
            // way a manual selection does.
            ParametroInformado += OnParametroInformado;
            PesquisarProdutoCommand = new DelegateCommand(PesquisarProduto);
            AtualizarPrecoCustoTodaCadeiaCommand = new AsyncCommand(AtualizarPrecoCustoTodaCadeia, PodeAtualizarPrecoCustoTodaCadeia);
        }

        public Lista<ProdutoProduzidoViewModel> ProdutosProduzidos
        {
            get => GetProperty(() => ProdutosProduzidos);
            set => SetProperty(() => ProdutosProduzidos, value);
        }

        public ProdutoServicoEmpresaDto ProdutoServicoEmpresa
        {
            get => GetProperty(() => ProdutoServicoEmpresa);
            set => SetProperty(() => ProdutoServicoEmpresa, value);
        }

        public ICommand PesquisarProdutoCommand { get; set; }

        public ICommand AtualizarPrecoCustoTodaCadeiaCommand { get; set; }

        private void PesquisarProduto()
        {
            // The predicate restricts accepted records to TipoProdutoServico.ProdutoProduzido, and
            // PreencherProdutoProduzido receives the chosen DTO.
            Navegar(new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView",
                PreencherProdutoProduzido, x => x.ProdutoServico.Tipo == TipoProdutoServico.ProdutoProduzido,
                "Selecione um registro do tipo 'Produto produzido'!", HorizontalAlignment.Center));
        }

        private void PreencherProdutoProduzido(ProdutoServicoEmpresaDto dto)
        {
            ProdutoServicoEmpresa = dto;

            var items = DadosSistema.GetService().Canal<IProdutoServicoModuleService,
                    IEnumerable<ProdutoServicoEmpresaDto>>(service =>
                    service.ObterProdutosProduzidos(dto.Id.ToString()))
                .Reverse();

            // A fresh list replaces the previous one, so items from an earlier selection are
            // dropped, not merged.
            ProdutosProduzidos = new Lista<ProdutoProduzidoViewModel>();
            foreach (var produto in items)
                ProdutosProduzidos.Adicionar(ProdutoProduzidoViewModel.Init().ComProdutoServicoEmpresa(produto).Criar());

            ProdutosProduzidos.PosicionarNoPrimeiro();
        }

        private async Task AtualizarPrecoCustoTodaCadeia()
        {
            // Items are awaited one at a time, so each item's save and any sale-price prompt
            // finish before the next item starts.
            foreach (var produtoProduzido in ProdutosProduzidos.Itens)
                await produtoProduzido.AtualizarCusto();
        }

        private bool PodeAtualizarPrecoCustoTodaCadeia()
        {
            return ProdutosProduzidos?.Itens?.Any() == true;
        }

        private void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            var produtoServicoEmpresaDto = navigationParameters["ProdutoServicoEmpresaDto"] as ProdutoServicoEmpresaDto;

            if (HelperObject.IsNotNull(produtoServicoEmpresaDto))
            {
                PreencherProdutoProduzido(produtoServicoEmpresaDto);
            }
        }
    }
}
