/*
 * Screen logic for replacing one raw material with another in the products made from it. The user
 * looks up an origin and a destination product, either directly by identifier or through a
 * validated list view. Choosing the origin loads the produced items, and choosing the destination
 * passes it to each of them. The update command then sorts the selected items, reports the ones it
 * skips, sends the rest to the product service with an optional quantity, and refreshes those
 * items from the returned data.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
using Otus.Infraestrutura.Models;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.SubstituicoesMateriaPrima.ViewModels
{
	public class SubstituicaoMateriaPrimaFichaViewModel : NavigationBase
	{
        /// <summary>
        /// Item-type codes accepted for a raw material; each read builds a new set. Used both by
        /// the list view's validator and by the text in its message.
        /// </summary>
        public IReadOnlyCollection<int> TiposItemValidosMateriaPrima => new HashSet<int> { 0, 1, 2, 3, 4, 5, 10, 9 };

        /// <summary>
        /// Builds the validation message list from the item-type value objects whose code is in the
        /// accepted set: one " - description" entry per type, joined with a comma and a line break.
        /// </summary>
        private string _tiposItensValidosMateriaPrima => string.Join($",{Environment.NewLine}",
                                                                     ValueObjectService<TipoItem, TipoItemValueObjectRepository>.ValueObjectRepository.Dados
                                                                                        .Where(x => TiposItemValidosMateriaPrima.Contains(x.Codigo))
                                                                                        .Select(x => $" - {x.Descricao}"));
        /// <summary>
        /// The update command's can-execute predicate is PodeAtualizarPrecoCustoTodaCadeia, so its
        /// availability depends on the list, the destination, the selection and the quantity.
        /// </summary>
        public SubstituicaoMateriaPrimaFichaViewModel() : base(string.Empty)
        {
            SelecionarCommand = new DelegateCommand(Selecionar);
            AlterarQuantidadeCommand = new DelegateCommand(DeveAlterarQuantidade);
            PesquisarProdutoOrigemCommand = new DelegateCommand(PesquisarProdutoOrigem);
            PesquisarProdutoDestinoCommand = new DelegateCommand(PesquisarProdutoDestino);
            AtualizarMateriaPrimaSelecionadosCommand = new DelegateCommand(AtualizarMateriaPrimaSelecionados, PodeAtualizarPrecoCustoTodaCadeia);
            Quantidade = 0;
        }

        private void PesquisarProdutoOrigem()
        {
            Pesquisar(true);
        }
        private void PesquisarProdutoDestino()
        {
            Pesquisar(false);
        }

        /// <summary>
        /// Asks the service for a product matching the typed origin or destination text. On a real
        /// match it fills the side directly and replaces the search text with the product's text.
        /// On the null-object result it opens the product list view instead.
        /// </summary>
        private void Pesquisar(bool isOrigem)
        {
            var produtoServicoEmpresaDto = DadosSistema.GetService().Canal((IProdutoServicoModuleService service) => service.ObterProdutoServicoEmpresaPorIdentificador(isOrigem ? InformacaoPesquisaOrigem: InformacaoPesquisaDestino));
            if (produtoServicoEmpresaDto.IsNot<ProdutoServicoEmpresaDtoNull>())
            {
                if (isOrigem)
                {
                    PreencherProdutoOrigem(produtoServicoEmpresaDto);
                    InformacaoPesquisaOrigem = MateriaPrimaOrigem.ToText;
                }
                else
                {
                    PreencherProdutoDestino(produtoServicoEmpresaDto);
                    InformacaoPesquisaDestino = MateriaPrimaDestino.ToText;
                }
                return;
            }
            // The callback chosen here runs when the user picks a product in the list view, so
            // both lookup routes end in the same fill method.
            var action = isOrigem ? new Action<ProdutoServicoEmpresaDto>(PreencherProdutoOrigem) : new Action<ProdutoServicoEmpresaDto>(PreencherProdutoDestino);
            // The validator only lets the list view accept a product with cost above zero whose
            // item-type code is in the accepted set; otherwise it shows the message built above.
            Navegar(new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView",
                                                                                   action,
                                                                                   new ValidateParameter<ProdutoServicoEmpresaDto>(x => x.ValorCusto > 0 && TiposItemValidosMateriaPrima.Contains(x.ProdutoServico.TipoItem.Codigo), $"Selecione um cadastro com custo maior que zero e tipo do item igual a um dos seguintes: \n{_tiposItensValidosMateriaPrima}", HorizontalAlignment.Left)));
        }

        /// <summary>
        /// Sets the destination on every produced item already loaded, so each item sees the new
        /// target. The focus flag is flipped rather than set, so the view sees a change on every
        /// call; the 100 ms wait defers it.
        /// </summary>
        private void PreencherProdutoDestino(ProdutoServicoEmpresaDto dto)
        {
            MateriaPrimaDestino = dto;
            InformacaoPesquisaDestino = dto.ToText;
            ProdutosProduzidos.Itens.ForEach(x => x.ComMateriaPrimaDestino(MateriaPrimaDestino));
            DormirAsync(100, x => FocoNosItens = !FocoNosItens);
        }

        /// <summary>
        /// Choosing an origin replaces the whole produced-items list with the products the service
        /// reports as using this raw material, with duplicates removed by Distinct. Each item gets
        /// the origin, the cost callback and the current destination, which is null if none was
        /// chosen yet. Focus then moves to the destination field.
        /// </summary>
        private void PreencherProdutoOrigem(ProdutoServicoEmpresaDto dto)
        {
            MateriaPrimaOrigem = dto;
            InformacaoPesquisaOrigem = dto.ToText;
            var listaProdutoServicoEmpresaDto = DadosSistema.GetService().Canal((IProdutoServicoModuleService service) =>
                service.ObterProdutosProduzidosPorMateriaPrima(dto.ProdutoServico.Id.ToString()).Distinct());
            ProdutosProduzidos = new Lista<ProdutoProduzidoViewModel>();
            foreach (var produtoServicoEmpresaDto in listaProdutoServicoEmpresaDto)
            {
                ProdutosProduzidos.Adicionar(ProdutoProduzidoViewModel
                                                        .Init()
                                                        .ComProdutoServicoEmpresa(produtoServicoEmpresaDto)
                                                        .ComMateriaPrimaOrigem(dto)
                                                        .ComAtualizarCusto(AtualizarCusto)
                                                        .ComMateriaPrimaDestino(MateriaPrimaDestino)
                                                        .Criar());
            }
            ProdutosProduzidos.PosicionarNoPrimeiro();
            DormirAsync(100, x => FocoNaMateriaPrimaDestino = !FocoNaMateriaPrimaDestino);
        }        

        /// <summary>
        /// Handed to each produced item as its cost callback. It opens the cost update screen with
        /// the product under the key "ProdutoServicoEmpresaDto" and ignores the navigation result.
        /// </summary>
        public void AtualizarCusto(ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
        {
            var navigationParameters = new NavigationParameters
            {
                {"ProdutoServicoEmpresaDto", produtoServicoEmpresaDto}
            };

            Navegar("AtualizacaoCustoMateriaPrimaFichaView", _=>{}, navigationParameters);
        }

        /// <summary>
        /// Needs a Yes answer before anything changes. Raw materials are matched by the text
        /// "CodigoInterno-Descricao".
        /// </summary>
        private void AtualizarMateriaPrimaSelecionados()
        {
            var result = DialogoFactory.MostrarDialogoSimNao("As alterações não poderão ser desfeitas. É recomendado efetuar backup da base de dados antes de continuar.\nDeseja continuar?");
            if (result != MessageBoxResult.Yes)
                return;
            var descricaoOrigem = $"{MateriaPrimaOrigem.ProdutoServico.CodigoInterno}-{MateriaPrimaOrigem.ProdutoServico.Descricao}";
            var descricaoDestino = $"{MateriaPrimaDestino.ProdutoServico.CodigoInterno}-{MateriaPrimaDestino.ProdutoServico.Descricao}";
            var mesmaMateriaPrima = descricaoOrigem == descricaoDestino;
            var selecionadosParaAtualizar = new List<string>();
            var produtosQueJaForamAtualizados = new List<string>();
            var produtosQueJaContemOsAlvosParaAtualizar = new List<string>();
            // Example with origin "10-A" and destination "20-B": materials {10-A} are sent for
            // update; {10-A, 20-B} or {20-B} are reported as already holding the destination;
            // {30-C} is reported as already updated. When origin and destination are the same, the
            // destination check is skipped, so items still holding it are sent.
            foreach (var produto in ProdutosProduzidos.Itens.Where(p=>p.Selecionado))
            {
                var contemMateriaPrimaDestino = produto.MateriasPrimas.Any(mp=> mp.Descricao == descricaoDestino);
                var contemMateriaPrimaOrigem = produto.MateriasPrimas.Any(mp=> mp.Descricao == descricaoOrigem);
                if (contemMateriaPrimaDestino && !mesmaMateriaPrima)
                    produtosQueJaContemOsAlvosParaAtualizar.Add(produto.ProdutoServicoEmpresa.ToText);
                else if (!contemMateriaPrimaOrigem)
                    produtosQueJaForamAtualizados.Add(produto.ProdutoServicoEmpresa.ToText);
                else
                    selecionadosParaAtualizar.Add(produto.ProdutoServicoEmpresa.Id);
            }
            if (produtosQueJaContemOsAlvosParaAtualizar.Any())
                DialogoFactory.MostrarDialogoConfirma($"Produtos selecionados já contêm a matéria-prima de destino e não serão atualizados:\n\n{string.Join(", ",produtosQueJaContemOsAlvosParaAtualizar)}");
            if (produtosQueJaForamAtualizados.Any())
                DialogoFactory.MostrarDialogoConfirma($"Os seguintes produtos já foram atualizados e serão ignorados:\n\n{string.Join(", ",produtosQueJaForamAtualizados)}");
            if (selecionadosParaAtualizar.Any())
            {
                // Quantidade is sent only when AlterarQuantidade is on; otherwise 0 is passed.
                var produtosAtualizados = DadosSistema.GetService().Canal((IProdutoServicoModuleService s) => s.AtualizarMateriasPrimas(selecionadosParaAtualizar, MateriaPrimaOrigem, MateriaPrimaDestino, AlterarQuantidade? Quantidade: 0));
                DialogoFactory.MostrarDialogoConfirma("Matérias-primas atualizadas com sucesso.");
                // The returned products are matched to the loaded items by Id and written back, so
                // the grid shows the new raw materials.
                foreach (var dto in produtosAtualizados)
                    ProdutosProduzidos.Itens.FirstOrDefault(p=>p.ProdutoServicoEmpresa.Id == dto.Id).ComProdutoServicoEmpresa(dto);
            }
            else
            {
                DialogoFactory.MostrarDialogoConfirma("Nenhuma matéria-prima foi atualizada.");
            }
           
        }

        /// <summary>
        /// Example: with AlterarQuantidade on and Quantidade 0 the command stays disabled. Turning
        /// the option off enables it again, as long as a destination is chosen and at least one
        /// item is selected.
        /// </summary>
        private bool PodeAtualizarPrecoCustoTodaCadeia()
        {
            return (ProdutosProduzidos?.Itens?.Any() ?? false) && MateriaPrimaDestino != null && ProdutosProduzidos.Itens.Any(x=>x.Selecionado) && (Quantidade > 0 || !AlterarQuantidade);
        }

        private void DeveAlterarQuantidade()
        {
            AlterarQuantidade = !AlterarQuantidade;
        }

        /// <summary>
        /// Acts only on the list's current item, not on every checked item.
        /// </summary>
        public void Selecionar() => ProdutosProduzidos.ItemSelecionado.Selecionar();

        /// <summary>
        /// Sets every loaded item's Selecionado to the opposite of the new SelecionarTodos value.
        /// It does nothing while no origin has been chosen, because the list is still null then.
        /// </summary>
        public void OnSelecionarTodosChanged()
        {
            ProdutosProduzidos?.Itens?.ForEach(x => x.Selecionado = !SelecionarTodos);
        }

        #region Properties

        public bool SelecionarTodos
        {
            get => GetProperty(() => SelecionarTodos);
            // Each change of the value runs OnSelecionarTodosChanged.
            set => SetProperty(() => SelecionarTodos, value, OnSelecionarTodosChanged);
        }
        /// <summary>
        /// Null until an origin is chosen; each new origin replaces the list with a new instance.
        /// </summary>
        public Lista<ProdutoProduzidoViewModel> ProdutosProduzidos
        {
            get { return GetProperty(() => ProdutosProduzidos); }
            set { SetProperty(() => ProdutosProduzidos, value); }
        }
        public ProdutoServicoEmpresaDto MateriaPrimaOrigem
        {
            get => GetProperty(()=>MateriaPrimaOrigem);
            set => SetProperty(()=>MateriaPrimaOrigem, value);
        }
        public string InformacaoPesquisaOrigem
        {
            get => GetProperty(()=>InformacaoPesquisaOrigem);
            set => SetProperty(()=>InformacaoPesquisaOrigem, value);
        }
        public string InformacaoPesquisaDestino
        {
            get => GetProperty(()=>InformacaoPesquisaDestino);
            set => SetProperty(()=>InformacaoPesquisaDestino, value);
        }
        public ProdutoServicoEmpresaDto MateriaPrimaDestino
        {
            get => GetProperty(()=>MateriaPrimaDestino);
            set => SetProperty(()=>MateriaPrimaDestino, value);
        }
        /// <summary>
        /// Starts at 0. Read only by the can-execute check and by the update call.
        /// </summary>
        public decimal Quantidade
        {
            get => GetProperty(()=>Quantidade);
            set => SetProperty(()=>Quantidade, value);
        }
        /// <summary>
        /// Only changes to this flag matter; its true or false value carries no meaning.
        /// </summary>
        public bool FocoNaMateriaPrimaDestino
        {
            get => GetProperty(()=>FocoNaMateriaPrimaDestino);
            set => SetProperty(()=>FocoNaMateriaPrimaDestino, value);
        }
        public bool FocoNosItens
        {
            get => GetProperty(()=>FocoNosItens);
            set => SetProperty(()=>FocoNosItens, value);
        }
        /// <summary>
        /// Toggled by AlterarQuantidadeCommand. It decides whether Quantidade is required and sent.
        /// </summary>
        public bool AlterarQuantidade
        {
            get => GetProperty(()=>AlterarQuantidade);
            set => SetProperty(()=>AlterarQuantidade, value);
        }
        #endregion

        #region Commands
        public ICommand SelecionarCommand { get; set; }
        public ICommand PesquisarProdutoOrigemCommand { get; set; }
        public ICommand PesquisarProdutoDestinoCommand { get; set; }
        public ICommand AlterarQuantidadeCommand { get; set; }       
        public ICommand AtualizarMateriaPrimaSelecionadosCommand { get; set; }
        #endregion
    }

}
