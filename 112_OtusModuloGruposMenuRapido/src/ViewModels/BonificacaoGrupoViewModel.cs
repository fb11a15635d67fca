/*
 * Edits the bonus list of a quick-menu group. The constructor wires the commands and copies the
 * group's minimum, maximum and per-item bonus value from the DTO. ProjectedAsViewModel loads the
 * DTO's bonus items into an ordered list, and AtualizarDto writes that list back, renumbered by
 * position, together with the three values. A product picked through
 * ProdutoServicoCommandParameter is validated and held in ProdutoEmpresa and DescricaoTela, and
 * Adicionar turns those held fields into a new list item and then clears them. Itens is only
 * created in ProjectedAsViewModel, so the commands, AtualizarDto and Dispose all depend on it
 * having run.
 */
using Otus.Infraestrutura.Models;
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Linq;
using System.Windows.Input;
using otusPlatformFW = MelriRa.Infrastructure.Crosscutting;

namespace Otus.Modulo.GruposMenuRapido.ViewModels
{
    public class BonificacaoGrupoViewModel : ViewModelDtoBase<GrupoMenuRapidoDto>
    {
        public BonificacaoGrupoViewModel(GrupoMenuRapidoDto dto) : base(dto)
        {
            AdicionarCommand = new DelegateCommand(
                Adicionar, PodeAdicionar);

            // The null check keeps both move commands disabled until ProjectedAsViewModel has
            // created Itens, because CanExecute can be queried before that.
            MoverParaCimaCommand = new DelegateCommand(
                () => { Itens.MoverParaCima(); },
                () => HelperObject.IsNotNull(Itens) && Itens.PodeMoverParaCima());

            MoverParaBaixoCommand = new DelegateCommand(
                () => { Itens.MoverParaBaixo(); },
                () => HelperObject.IsNotNull(Itens) && Itens.PodeMoverParaBaixo());

            // The item to remove arrives as the command parameter, usually the row it was invoked
            // on.
            RemoverItemCommand = new DelegateCommand<ItemAdicionalMenuRapidoDto>(RemoverItem);

            // These are copied once here, so later changes to the DTO are not seen, and
            // AtualizarDto writes these copies back.
            Minimo = dto.QuantidadeMinima;
            Maximo = dto.QuantidadeMaxima;
            ValorBonificacaoPorItem = dto.ValorBonificacaoPorItem;
        }

        private void RemoverItem(ItemAdicionalMenuRapidoDto obj)
        {
            // Itens keeps the same instance after removal, so the property is raised by hand to
            // make bindings on it re-read.
            Itens.Remover(obj);
            RaisePropertyChanged(() => Itens);
        }

        private void Adicionar()
        {
            // The new item refers to the held product only by its Id. Ordem is left unset here and
            // is assigned from the item's position in AtualizarDto.
            Itens.Adicionar(new ItemAdicionalMenuRapidoDto
            {
                ProdutoEmpresaReferencia = ProdutoEmpresa.Id,
                DescricaoTela = DescricaoTela,
                QuantidadeMinima = QuantidadeMinima,
                QuantidadeMaxima = QuantidadeMaxima,
            });

            // Clearing the held fields makes PodeAdicionar false again until another product is
            // picked.
            DescricaoTela = string.Empty;
            ProdutoEmpresa = null;
            QuantidadeMinima = 0;
            QuantidadeMaxima = 0;
            RaisePropertyChanged(() => Itens);
            // Toggling always produces a value that differs from the current one, so the view is
            // told to move focus back to product search on every add.
            FocoNaBuscaProduto = !FocoNaBuscaProduto;
        }

        /// <summary>
        /// Needs a non-blank description and a held product. For example, a picked product whose
        /// description was edited to spaces still cannot be added.
        /// </summary>
        private bool PodeAdicionar()
        {
            return !string.IsNullOrWhiteSpace(DescricaoTela) &&
                   HelperObject.IsNotNull(ProdutoEmpresa);
        }

        /// <summary>
        /// Stays null until ProjectedAsViewModel assigns a new list.
        /// </summary>
        public Lista<ItemAdicionalMenuRapidoDto> Itens
        {
            get
            {
                return GetProperty(() => Itens);
            }
            set
            {
                SetProperty(() => Itens, value);
            }
        }

        public ProdutoServicoEmpresaDto ProdutoEmpresa
        {
            get
            {
                return GetProperty(() => ProdutoEmpresa);
            }
            set
            {
                SetProperty(() => ProdutoEmpresa, value);
            }
        }

        public string DescricaoTela
        {
            get
            {
                return GetProperty(() => DescricaoTela);
            }
            set
            {
                SetProperty(() => DescricaoTela, value);
            }
        }

        /// <summary>
        /// The per-item quantities for the next item to add; Adicionar resets them to 0. They are
        /// separate from the group-level Minimo and Maximo.
        /// </summary>
        public decimal QuantidadeMinima
        {
            get
            {
                return GetProperty(() => QuantidadeMinima);
            }
            set
            {
                SetProperty(() => QuantidadeMinima, value);
            }
        }

        public decimal QuantidadeMaxima
        {
            get
            {
                return GetProperty(() => QuantidadeMaxima);
            }
            set
            {
                SetProperty(() => QuantidadeMaxima, value);
            }
        }

        public decimal ValorBonificacaoPorItem
        {
            get
            {
                return GetProperty(() => ValorBonificacaoPorItem);
            }
            set
            {
                SetProperty(() => ValorBonificacaoPorItem, value);
            }
        }

        /// <summary>
        /// Group-level bounds, filled from the DTO's QuantidadeMinima and QuantidadeMaxima and
        /// written back to them in AtualizarDto.
        /// </summary>
        public int Minimo
        {
            get
            {
                return GetProperty(() => Minimo);
            }
            set
            {
                SetProperty(() => Minimo, value);
            }
        }

        public int Maximo
        {
            get
            {
                return GetProperty(() => Maximo);
            }
            set
            {
                SetProperty(() => Maximo, value);
            }
        }

        /// <summary>
        /// A new parameter is built on each get, naming the selection list view and a callback. The
        /// callback rejects a fuel-type product, a product whose stock is not normal, or a
        /// non-saleable product, each with a message and without touching the held fields.
        /// </summary>
        public virtual SelecaoCommandParameter<ProdutoServicoEmpresaDto> ProdutoServicoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<ProdutoServicoEmpresaDto>(
                        "ProdutoServicoListaView",
                        (produtoServicoEmpresa =>
                        {

                            if (produtoServicoEmpresa.ProdutoServico.Tipo == otusPlatformFW.Enum.TipoProdutoServico.Combustivel)
                            {
                                DialogoFactory.MostrarDialogoConfirma("Selecione um produto que não seja do tipo 'Combustível'!",
                                                                      false, System.Windows.HorizontalAlignment.Center);
                                return;
                            }

                            // When ProdutoEmpresa is a ProdutoEmpresaDtoNull, the stock check is
                            // skipped and the product passes on to the next test.
                            if (!produtoServicoEmpresa.ProdutoEmpresa.Is<ProdutoEmpresaDtoNull>() &&
                                !produtoServicoEmpresa.ProdutoEmpresa.To<ProdutoEmpresaDto>().Estoque.IsNormal)
                            {
                                DialogoFactory.MostrarDialogoConfirma("Selecione um produto com estoque do tipo 'Normal'!",
                                                                      false, System.Windows.HorizontalAlignment.Center);
                                return;
                            }

                            if (!produtoServicoEmpresa.Vendavel)
                            {
                                DialogoFactory.MostrarDialogoConfirma("Selecione um produto 'Vendável'!",
                                                          false, System.Windows.HorizontalAlignment.Center);
                                return;
                            }

                            ProdutoEmpresa = produtoServicoEmpresa;
                            // The description is prefilled from the product's description through
                            // CopiarTexto with 30, and the user can edit it before adding.
                            DescricaoTela = HelperString.CopiarTexto(ProdutoEmpresa.ProdutoServico.Descricao, 30);

                            // This is toggled for the same reason as FocoNaBuscaProduto: it moves
                            // focus to the description field.
                            FocoNaDescricaoTela = !FocoNaDescricaoTela;
                        }), true);
            }
        }

        public bool FocoNaDescricaoTela
        {
            get
            {
                return GetProperty(() => FocoNaDescricaoTela);
            }
            set
            {
                SetProperty(() => FocoNaDescricaoTela, value);
            }
        }

        public bool FocoNaBuscaProduto
        {
            get
            {
                return GetProperty(() => FocoNaBuscaProduto);
            }
            set
            {
                SetProperty(() => FocoNaBuscaProduto, value);
            }
        }
        public override void ProjectedAsViewModel()
        {
            // Keeps the first DTO item for each product, then sorts by Ordem. For example, (A, 2),
            // (B, 1), (A, 3) loads as B and then A with Ordem 2.
            Itens = new Lista<ItemAdicionalMenuRapidoDto>();
            Itens.Adicionar(Dto.Bonificacoes
                               .GroupBy(x => x.ProdutoEmpresaReferencia)
                               .Select(g => g.FirstOrDefault())
                               .OrderBy(x => x.Ordem));
            Itens.PosicionarNoPrimeiro();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoCasted = dto as GrupoMenuRapidoDto;

            // Ordem is rewritten as Indice plus one, so the saved order follows the list's moves
            // and removals. An item moved to the top is saved with Ordem 1.
            foreach (var item in Itens.Itens)
            {
                item.Ordem = Itens.Indice(item) + 1;
            }

            // Group bounds come from Minimo and Maximo, not from the per-item QuantidadeMinima and
            // QuantidadeMaxima fields.
            dtoCasted.Bonificacoes = Itens.Itens;
            dtoCasted.QuantidadeMinima = Minimo;
            dtoCasted.QuantidadeMaxima = Maximo;
            dtoCasted.ValorBonificacaoPorItem = ValorBonificacaoPorItem;

            // The base update runs only after the bonus fields have been set on the DTO.
            base.AtualizarDto(ref dtoCasted);
        }

        public ICommand AdicionarCommand { get; set; }

        public ICommand MoverParaCimaCommand { get; set; }

        public ICommand MoverParaBaixoCommand { get; set; }

        public ICommand RemoverItemCommand { get; set; }

        public override void Dispose()
        {
            // Itens must already exist, which means ProjectedAsViewModel has to have run before
            // Dispose.
            Itens.Dispose();
            base.Dispose();
        }
    }
}
