/*
 * Edits a list of self-service products, each of which can carry a substitute product and a price
 * limit. The first selection command stores ProdutoOriginal and moves focus to the substitute
 * picker. The second selection command stores ProdutoSubstituto. Adicionar turns the pair into a
 * ProdutoAutoatendimento, appends it to Valor and resets the input fields.
 * ProdutoSubstitutoVisivel is computed from ProdutoOriginal, so it is raised by hand wherever the
 * original changes. The up and down commands reorder the list and keep the moved item selected.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Autoatendimentos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Configuracoes.ViewModels.Tipos
{
    public class ListaProdutoServicoViewModel : ListaViewModel<ProdutoAutoatendimento>
    {
        public ListaProdutoServicoViewModel(ListaDto dto) : base(dto)
        {
            // Both selection parameters open the same list view and accept only a sellable product
            // whose type is not ServicoPrestado; any other choice is rejected with the given
            // message.
            SelecaoCommandParameter = new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView", resultado =>
            {
                // A weighed product gets a notice that a free-consumption substitute may be
                // chosen, which matches ProdutoSubstitutoVisivel showing the substitute field only
                // for such products.
                if (resultado.ProdutoServico.Produto.Pesavel)
                {
                    DialogoFactory.MostrarDialogoConfirma("Você pode selecionar um produto de consumo livre para substituir esse, caso o valor do consumo seja maior que o preço do sucessor");
                }
                ProdutoOriginal = resultado;
                // A new original clears any earlier substitute, so a stale pairing can't be added.
                ProdutoSubstituto = null;
                Thread.Sleep(200);
                FocoNoProdutoSubstituto = !FocoNoProdutoSubstituto;
                // ProdutoSubstitutoVisivel has no backing property, so its change must be
                // announced after ProdutoOriginal is set.
                RaisePropertyChanged(() => ProdutoSubstitutoVisivel);
            }, new ValidateParameter<ProdutoServicoEmpresaDto>(x => x.Vendavel && x.ProdutoServico.Tipo != TipoProdutoServico.ServicoPrestado, "Selecione um produto vendável!"), true);
            SelecaoSubsitutoCommandParameter = new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView", resultado =>
            {
                ProdutoSubstituto = resultado;
            }, new ValidateParameter<ProdutoServicoEmpresaDto>(x => x.Vendavel && x.ProdutoServico.Tipo != TipoProdutoServico.ServicoPrestado, "Selecione um produto vendável!"), true);
            // The move commands are enabled only when the list has items, a move in that direction
            // is possible and an item is selected.
            MoverParaCimaCommand = new DelegateCommand(MoverParaCima, () => Valor.Itens.IsNotNull() && Valor.PodeMoverParaCima() && Valor.PossuiItemSelecionado);
            MoverParaBaixoCommand = new DelegateCommand(MoverParaBaixo, () => Valor.Itens.IsNotNull() && Valor.PodeMoverParaBaixo() && Valor.PossuiItemSelecionado);
        }

        private void MoverParaCima()
        {
            var item = Valor.ItemSelecionado;
            Valor.ItemSelecionado = item;
            Valor.MoverParaCima();
            // Setting the saved item again after the move keeps the moved item selected in its new
            // position.
            Valor.ItemSelecionado = item;
        }

        private void MoverParaBaixo()
        {
            var item = Valor.ItemSelecionado;
            Valor.ItemSelecionado = item;
            Valor.MoverParaBaixo();
            Valor.ItemSelecionado = item;
        }

        public ProdutoServicoEmpresaDto ProdutoOriginal { get { return GetProperty(() => ProdutoOriginal); } set { SetProperty(() => ProdutoOriginal, value); } }

        public decimal PrecoLimiteAssumirSubstituto { get { return GetProperty(() => PrecoLimiteAssumirSubstituto); } set { SetProperty(() => PrecoLimiteAssumirSubstituto, value); } }

        public ProdutoServicoEmpresaDto ProdutoSubstituto { get { return GetProperty(() => ProdutoSubstituto); } set { SetProperty(() => ProdutoSubstituto, value); } }

        public bool FocoNoProdutoSubstituto { get { return GetProperty(() => FocoNoProdutoSubstituto); } set { SetProperty(() => FocoNoProdutoSubstituto, value); } }

        public Visibility ProdutoSubstitutoVisivel
        {
            // Any null along the chain yields Collapsed, so the field shows only when an original
            // is chosen and its product is weighed.
            get { return ProdutoOriginal?.ProdutoServico?.Produto?.Pesavel ?? false ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// The command parameter is unused; the new entry is built entirely from ProdutoOriginal,
        /// ProdutoSubstituto and PrecoLimiteAssumirSubstituto.
        /// </summary>
        protected override void Adicionar(ProdutoAutoatendimento obj)
        {
            // Example: an original with Id 10 and a substitute with Id 10 shows the message,
            // clears the substitute and adds nothing, while the original stays selected.
            if (ProdutoSubstituto.IsNotNull() && ProdutoOriginal.Id.Equals(ProdutoSubstituto.Id))
            {
                DialogoFactory.MostrarDialogoConfirma("Selecione um produto diferente do original para consumo livre");
                ProdutoSubstituto = null;
                return;
            }
            // With no substitute, IdProdutoSubstituto and DescricaoProdutoSubstituto are stored as
            // null.
            Valor.Adicionar(new ProdutoAutoatendimento
            {
                Id = ProdutoOriginal.Id,
                Descricao = ProdutoOriginal.ToText,
                Pesavel = ProdutoOriginal?.ProdutoServico?.Produto?.Pesavel ?? false,
                PrecoLimiteAssumirLivre = PrecoLimiteAssumirSubstituto,
                IdProdutoSubstituto = ProdutoSubstituto?.Id,
                DescricaoProdutoSubstituto = ProdutoSubstituto?.ToText
            });
            // Resetting the fields and setting the limit back to 0 prepares the next entry.
            // Flipping FocoNaSelecao always changes its value, so focus returns to the product
            // picker after each add.
            ProdutoOriginal = null;
            ProdutoSubstituto = null;
            PrecoLimiteAssumirSubstituto = 0;
            FocoNaSelecao = !FocoNaSelecao;
            RaisePropertyChanged(() => ProdutoSubstitutoVisivel);
        }

        public bool FocoNaSelecao { get { return GetProperty(() => FocoNaSelecao); } set { SetProperty(() => FocoNaSelecao, value); } }


        protected override bool PodeAdicionar(ProdutoAutoatendimento obj)
        {
            // An entry can be added only when an original is selected and that original is not a
            // ProdutoServicoEmpresaDtoNull.
            return ProdutoOriginal.IsNotNull() && ProdutoOriginal.IsNot<ProdutoServicoEmpresaDtoNull>();
        }

        public ISelecaoCommandParameter SelecaoCommandParameter { get; protected set; }

        public ISelecaoCommandParameter SelecaoSubsitutoCommandParameter { get; protected set; }

        public ICommand MoverParaCimaCommand { get; set; }

        public ICommand MoverParaBaixoCommand { get; set; }
    }
}
