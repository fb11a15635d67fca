/*
 * Edits a product's alternative barcodes. Setting CodigoBarrasAlternativo checks the code's
 * format, sets the CodigoBarrasValido warning and passes the cleaned code to the owner's callback.
 * The add command rejects codes that are already listed or that match the product's main barcode,
 * then appends an item and resets the inputs. ProjectedAsViewModel loads the list from the DTO,
 * AtualizarDto writes it back, and each item's remove command calls RemoverItemLista.
 */
using System;
using System.Linq;
using System.Windows;
using System.Linq.Expressions;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using DevExpress.Mvvm;
using System.Windows.Input;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Function;

namespace Otus.Modulo.ProdutosServicos.ViewModels.CodigosBarrasAlternativos
{
    public class CodigoBarrasAlternativoViewModel : ViewModelDtoBase<ProdutoServicoEmpresaDto>
    {
        /// <summary>
        /// Supplied by the owner and called with the cleaned code whenever the typed code changes.
        /// </summary>
        private readonly Action<string> _validarIdentificadores;
        public CodigoBarrasAlternativoViewModel(ProdutoServicoEmpresaDto dto, Action<string> validarIdentificadores)
            : base(dto)
        {
            _validarIdentificadores = validarIdentificadores;
            AdicionarCodigoBarrasCommand = new DelegateCommand(AdicionarCodigoBarras, PodeAdicionarCodigoBarras);
            GerarCodigoBarrasCommand = new DelegateCommand(GerarCodigoBarras);
            FatorConversaoVenda = 1;
        }

        private void AdicionarCodigoBarras()
        {
            // Covers an add made before ProjectedAsViewModel has built the list.
            if (HelperObject.IsNull(CodigosBarrasAlternativos))
            {
                CodigosBarrasAlternativos = new Lista<ItemCodigoBarrasAlternativo>();
            }

            // Comparison uses the cleaned input and case-sensitive Equals. For example, entering
            // 789 while 789 is listed shows the dialog and adds nothing.
            if (CodigosBarrasAlternativos.Itens.Any(x => x.CodigoBarras.Equals(HelperString.LimparEspacos(CodigoBarrasAlternativo))))
            {
                DialogoFactory.MostrarDialogoConfirma("Esse código de barras já consta na lista.", false, HorizontalAlignment.Center);
                return;
            }

            // With no ProdutoServico or Produto, the null-conditional gives null, Equals returns
            // false and the code is accepted.
            if (HelperString.LimparEspacos(CodigoBarrasAlternativo).Equals(Dto.ProdutoServico?.Produto?.CodigoBarras))
            {
                DialogoFactory.MostrarDialogoConfirma("Esse código de barras é o mesmo que consta no produto.", false, HorizontalAlignment.Center);
                return;
            }

            // A factor of 0 is stored as 1, and any other value, negative included, is kept as
            // entered.
            CodigosBarrasAlternativos.Adicionar(new ItemCodigoBarrasAlternativo(HelperString.LimparEspacos(CodigoBarrasAlternativo),
                FatorConversaoVenda == 0 ? 1 : FatorConversaoVenda , RemoverItemLista));

            CodigoBarrasAlternativo = string.Empty;
            FatorConversaoVenda = 1;
            // The flag is flipped rather than set to true, so its value changes on every add.
            FocoNoCodigoBarrasAlternativo = !FocoNoCodigoBarrasAlternativo;
        }

        private bool PodeAdicionarCodigoBarras()
        {
            // A Visible CodigoBarrasValido means the code is invalid, so the command stays off for
            // invalid input. Text made only of spaces is not empty and passes this check.
            return !string.IsNullOrEmpty(CodigoBarrasAlternativo) && CodigoBarrasValido != Visibility.Visible;
        }

        public Lista<ItemCodigoBarrasAlternativo> CodigosBarrasAlternativos
        {
            get { return GetProperty(() => CodigosBarrasAlternativos); }
            set { SetProperty(() => CodigosBarrasAlternativos, value); }
        }

        public string CodigoBarrasAlternativo
        {
            get { return GetProperty(() => CodigoBarrasAlternativo); }
            set
            {
                SetProperty(() => CodigoBarrasAlternativo, value,
                    () =>
                    {
                        // The format check runs on the raw text, while the callback gets the
                        // cleaned text. Empty text always collapses the warning.
                        CodigoBarrasValido = (!CodigoBarras.Validar(CodigoBarrasAlternativo) && !string.IsNullOrEmpty(CodigoBarrasAlternativo))
                            ? Visibility.Visible : Visibility.Collapsed;
                        _validarIdentificadores(HelperString.LimparEspacos(CodigoBarrasAlternativo));
                    });
            }
        }

        public Visibility CodigoBarrasValido
        {
            get { return GetProperty(() => CodigoBarrasValido); }
            set { SetProperty(() => CodigoBarrasValido, value); }
        }

        public int FatorConversaoVenda
        {
            get { return GetProperty(() => FatorConversaoVenda); }
            set { SetProperty(() => FatorConversaoVenda, value); }
        }

        public bool FocoNoCodigoBarrasAlternativo
        {
            get { return GetProperty(() => FocoNoCodigoBarrasAlternativo); }
            set { SetProperty(() => FocoNoCodigoBarrasAlternativo, value); }
        }

        public ICommand AdicionarCodigoBarrasCommand { get; set; }

        /// <summary>
        /// An argument that is not an ItemCodigoBarrasAlternativo reaches Remover as null.
        /// </summary>
        protected void RemoverItemLista(object obj)
        {
            CodigosBarrasAlternativos.Remover(obj as ItemCodigoBarrasAlternativo);
        }

        public DelegateCommand GerarCodigoBarrasCommand { get; set; }

        private void GerarCodigoBarras()
        {
            string codigoBarras = CodigoBarrasService.GerarCodigoBarras();
            // Assigning through the property runs the same validation and callback as typed input.
            // The code is only added when the add command runs.
            CodigoBarrasAlternativo = codigoBarras;
        }

        /// <summary>
        /// Dto.ProdutoServico.Produto and its CodigosBarrasAlternativos must be non-null. Loaded
        /// codes are neither cleaned nor checked for duplicates.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            CodigoBarrasAlternativo = string.Empty;
            CodigosBarrasAlternativos = new Lista<ItemCodigoBarrasAlternativo>();

            foreach (var item in Dto.ProdutoServico.Produto.CodigosBarrasAlternativos)
            {
                CodigosBarrasAlternativos.Adicionar(new ItemCodigoBarrasAlternativo(item.CodigoBarras, item.FatorConversaoVenda, RemoverItemLista));
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var itemDto = dto as ProdutoServicoEmpresaDto;

            if (HelperObject.IsNull(itemDto))
            {
                return;
            }

            // Replaces the product's list with one entry per displayed item, carrying only the
            // code and the factor. CodigosBarrasAlternativos must not be null at this point.
            itemDto.ProdutoServico.Produto.CodigosBarrasAlternativos = HelperIEnumerable.ToListEmptyWhenNull(
                CodigosBarrasAlternativos.Itens.Select(x => new CodigoBarraAlternativoDto
                {
                    CodigoBarras = x.CodigoBarras,
                    FatorConversaoVenda = x.FatorConversaoVenda
                }));

            base.AtualizarDto(ref itemDto);
        }
    }

    /// <summary>
    /// One row of the list. Its remove delegate comes from the owning view model and receives the
    /// command parameter.
    /// </summary>
    public class ItemCodigoBarrasAlternativo
    {
        public ItemCodigoBarrasAlternativo(string codigoBarras, int fatorConversaoVenda, Action<object> removerCommand)
        {
            CodigoBarras = codigoBarras;
            FatorConversaoVenda = fatorConversaoVenda;
            RemoverCommand = new DelegateCommand<object>(removerCommand);
        }

        public string CodigoBarras { get; set; }
        public int FatorConversaoVenda { get; set; }
        public ICommand RemoverCommand { get; set; }
    }
}
