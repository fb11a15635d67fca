/*
 * Edits a product's output conversion factors. The form fields (description, factor, operation,
 * area and volume flags, rounding, alternative price, barcode) become ItemFatorConversaoSaida rows
 * in a Lista. ProjectedAsViewModel loads the rows from the product DTO. The add command copies the
 * form into a new row and resets the form, and AtualizarDto maps the rows back into
 * FatorConversaoSaidaDto objects. Each row receives RemoverItemLista, so its own command removes
 * it from the list. Every barcode change is validated and passed to a callback supplied by the
 * caller.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.FatorConversaoSaida
{
    public class FatorConversaoSaidaViewModel : ViewModelDtoBase<ProdutoServicoEmpresaDto>
    {
        /// <summary>
        /// The multiply-or-divide choice of the form. Its Selecionado.Valor becomes the row's
        /// Multiplicacao flag.
        /// </summary>
        public Operacao Operacao { get; protected set; } = new Operacao();

        /// <summary>
        /// The caller supplies this callback. It receives the barcode with spaces cleared every
        /// time the barcode changes.
        /// </summary>
        private readonly Action<string> _validarIdentificadores;

        public FatorConversaoSaidaViewModel(ProdutoServicoEmpresaDto dto, Action<string> validarIdentificadores) : base(dto)
        {
            _validarIdentificadores = validarIdentificadores;

            AdicionarFatorConversaoSaidaCommand = new DelegateCommand(AdicionarFatorConversaoSaida, PodeAdicionarFatorConversaoSaida);
            GerarCodigoBarrasCommand = new DelegateCommand(GerarCodigoBarras);

            // These are the starting form values, and they match the reset after each add. The
            // alternative price defaults to the current sale price, so Dto.Preco must already be
            // present.
            FatorConversaoQuantidade = 1;
            CodigoBarras = "";
            Operacao.SetarOperacao(true);
            PrecoAlternativo = Dto.Preco.PrecoVendaVigente;
        }

        private void AdicionarFatorConversaoSaida()
        {
            // When no alternative price is used, the row still stores the current sale price. For
            // example, if the current price is 10.00 and the user typed 8 but left the option off,
            // the row gets 10.00 with UtilizaPrecoAlternativo false.
            if (!UtilizarPrecoAlternativo)
                PrecoAlternativo = Dto.Preco.PrecoVendaVigente;

            // This relies on ProjectedAsViewModel having already created FatoresConversaoSaida.
            FatoresConversaoSaida.Adicionar(new ItemFatorConversaoSaida(Descricao, FatorConversaoQuantidade, Operacao.Selecionado.Valor, CalculaMetrosQuadrados, Arredondar, CalculaMetrosCubicos, UtilizarPrecoAlternativo, PrecoAlternativo, CodigoBarras, RemoverItemLista));

            Descricao = "";
            // Clearing the barcode goes through its setter. That marks it valid again and sends an
            // empty code to the callback.
            CodigoBarras = "";
            FatorConversaoQuantidade = 1;
            Operacao.SetarOperacao(true);
            UtilizarPrecoAlternativo = false;
            PrecoAlternativo = Dto.Preco.PrecoVendaVigente;
            CalculaMetrosQuadrados = false;
            Arredondar = false;
            CalculaMetrosCubicos = false;
            Operacao.SetarOperacao(true);
            // The value is flipped rather than set to true, so every add raises a change
            // notification for the focus binding.
            FocoNaDescricao = !FocoNaDescricao;
        }

        private bool PodeAdicionarFatorConversaoSaida()
        {
            // For example, Descricao "Caixa" with factor 12, no alternative price and an empty
            // barcode enables the add. Turning the alternative price on while it is 0 disables it,
            // and so does a factor of 0.
            return !String.IsNullOrWhiteSpace(Descricao) && FatorConversaoQuantidade > 0 && (!UtilizarPrecoAlternativo || PrecoAlternativo != decimal.Zero) && CodigoBarrasValido;
        }

        public Lista<ItemFatorConversaoSaida> FatoresConversaoSaida
        {
            get { return GetProperty(() => FatoresConversaoSaida); }
            set { SetProperty(() => FatoresConversaoSaida, value); }
        }

        public String Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public bool FocoNaDescricao
        {
            get { return GetProperty(() => FocoNaDescricao); }
            set { SetProperty(() => FocoNaDescricao, value); }
        }

        public string CodigoBarras
        {
            get { return GetProperty(() => CodigoBarras); }
            set
            {
                // The callback runs once the value is stored. A null or empty code counts as
                // valid, otherwise Validar decides. The code is then passed to the caller's
                // callback with its spaces cleared.
                SetProperty(() => CodigoBarras, value,
                    () =>
                    {
                        CodigoBarrasValido = String.IsNullOrEmpty(CodigoBarras) || CodigoBarras.Validar();

                        _validarIdentificadores(CodigoBarras.LimparEspacos());
                    });
            }
        }

        public bool CodigoBarrasValido
        {
            get { return GetProperty(() => CodigoBarrasValido); }
            set { SetProperty(() => CodigoBarrasValido, value); }
        }

        public double FatorConversaoQuantidade
        {
            get { return GetProperty(() => FatorConversaoQuantidade); }
            set { SetProperty(() => FatorConversaoQuantidade, value); }
        }

        public bool UtilizarPrecoAlternativo
        {
            get { return GetProperty(() => UtilizarPrecoAlternativo); }
            set { SetProperty(() => UtilizarPrecoAlternativo, value); }
        }

        /// <summary>
        /// Square and cubic metres exclude each other. Setting one to true clears the other, while
        /// setting it to false leaves the other unchanged.
        /// </summary>
        public bool CalculaMetrosQuadrados
        {
            get { return GetProperty(() => CalculaMetrosQuadrados); }
            set
            {
                if (value)
                    CalculaMetrosCubicos = false;
                SetProperty(() => CalculaMetrosQuadrados, value);
            }
        }

        public bool CalculaMetrosCubicos
        {
            get { return GetProperty(() => CalculaMetrosCubicos); }
            set
            {
                if (value)
                    CalculaMetrosQuadrados = false;
                SetProperty(() => CalculaMetrosCubicos, value);
            }
        }

        public bool Arredondar
        {
            get { return GetProperty(() => Arredondar); }
            set { SetProperty(() => Arredondar, value); }
        }

        public decimal PrecoAlternativo
        {
            get { return GetProperty(() => PrecoAlternativo); }
            set { SetProperty(() => PrecoAlternativo, value); }
        }

        protected void RemoverItemLista(object obj)
        {
            // The callback receives the command parameter. A parameter that is not an
            // ItemFatorConversaoSaida is passed on as null.
            FatoresConversaoSaida.Remover(obj as ItemFatorConversaoSaida);
        }

        public override void ProjectedAsViewModel()
        {
            // Each projection starts a new list, so any rows added earlier are dropped and the
            // list is rebuilt from the DTO.
            FatoresConversaoSaida = new Lista<ItemFatorConversaoSaida>();

            foreach (var conversao in Dto.ProdutoServico.Produto.FatoresConversaoSaida)
            {
                FatoresConversaoSaida.Adicionar(new ItemFatorConversaoSaida(conversao.Descricao, conversao.FatorConversaoQuantidade, conversao.Multiplicacao, conversao.CalculaMetrosQuadrados, conversao.Arredondar, conversao.CalculaMetrosCubicos, conversao.UtilizaPrecoAlternativo, conversao.PrecoAlternativo, conversao.CodigoBarras, RemoverItemLista));
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var v = dto as ProdutoServicoEmpresaDto;

            if (v.IsNull())
                return;

            // The product's list is replaced as a whole. Rows removed in the screen disappear from
            // the DTO, and an empty screen list produces an empty list.
            v.ProdutoServico.Produto.FatoresConversaoSaida = FatoresConversaoSaida.Itens.Select(x => new FatorConversaoSaidaDto
                    {
                        Descricao = x.Descricao,
                        FatorConversaoQuantidade = x.FatorConversaoQuantidade,
                        Multiplicacao = x.Multiplicacao,
                        CalculaMetrosQuadrados = x.CalculaMetrosQuadrados,
                        CalculaMetrosCubicos = x.CalculaMetrosCubicos,
                        Arredondar = x.Arredondar,
                        UtilizaPrecoAlternativo = x.UtilizaPrecoAlternativo,
                        PrecoAlternativo = x.PrecoAlternativo,
                        CodigoBarras = x.CodigoBarras
                    })
                    .ToListEmptyWhenNull();

            base.AtualizarDto(ref v);
        }

        public ICommand AdicionarFatorConversaoSaidaCommand { get; set; }

        private void GerarCodigoBarras()
        {
            // The generated code is assigned through the CodigoBarras setter, so it is validated
            // and forwarded just like typed input.
            var codigoBarras = CodigoBarrasService.GerarCodigoBarras();

            CodigoBarras = codigoBarras;
        }
        public DelegateCommand GerarCodigoBarrasCommand { get; set; }
    }

    /// <summary>
    /// A row holds plain data without change notification. Edits made to its properties after
    /// creation are not announced to bindings.
    /// </summary>
    public class ItemFatorConversaoSaida
    {
        public ItemFatorConversaoSaida(string descricao, double fatorConversaoQuantidade, bool multiplicacao, bool calculaMetrosQuadrados, bool arredondar, bool calculaMetrosCubicos, bool utilizaPrecoAlternativo, decimal precoAlternativo, string codigoBarras, Action<object> removerCommand)
        {
            Descricao = descricao;
            FatorConversaoQuantidade = fatorConversaoQuantidade;
            Multiplicacao = multiplicacao;
            CalculaMetrosQuadrados = calculaMetrosQuadrados;
            Arredondar = arredondar;
            CalculaMetrosCubicos = calculaMetrosCubicos;
            UtilizaPrecoAlternativo = utilizaPrecoAlternativo;
            PrecoAlternativo = precoAlternativo;
            CodigoBarras = codigoBarras;
            // The row wraps the owner's removal callback in a command. That command passes its
            // parameter, which is expected to be this row, to the callback.
            RemoverCommand = new DelegateCommand<object>(removerCommand);
        }

        public string Descricao { get; set; }
        public double FatorConversaoQuantidade { get; set; }
        public bool Multiplicacao { get; set; }
        public bool CalculaMetrosQuadrados { get; set; }
        public bool CalculaMetrosCubicos { get; set; }
        public bool Arredondar { get; set; }
        public bool UtilizaPrecoAlternativo { get; set; }
        public decimal PrecoAlternativo { get; set; }
        public string CodigoBarras { get; set; }
        public ICommand RemoverCommand { get; set; }
    }

    /// <summary>
    /// Holds the two operation options and the selected one. It starts on multiplication.
    /// </summary>
    public class Operacao
        : BindableBase
    {
        private readonly ObservableCollection<Opcao> _opcoes;

        public Operacao()
        {
            _opcoes = new ObservableCollection<Opcao>
            {
                new Multiplicacao(),
                new Divisao()
            };

            SetarParaMultiplicacao();
        }

        public ReadOnlyObservableCollection<Opcao> Itens
        {
            // Each read returns a new read-only wrapper over the same underlying collection.
            get { return new ReadOnlyObservableCollection<Opcao>(_opcoes); }
        }

        public Opcao Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        /// <summary>
        /// True selects multiplication, and false selects division.
        /// </summary>
        public void SetarOperacao(bool multiplicacao)
        {
            if (multiplicacao)
                SetarParaMultiplicacao();
            else
                SetarParaDivisao();
        }

        private void SetarParaMultiplicacao()
        {
            // Selecionado becomes null only if no option of that type is in the list.
            Selecionado = Itens.FirstOrDefault(x => x is Multiplicacao);
        }

        private void SetarParaDivisao()
        {
            Selecionado = Itens.FirstOrDefault(x => x is Divisao);
        }
    }

    /// <summary>
    /// The multiplication option has the label "Multiplica" and Valor true. That Valor is stored as
    /// the row's Multiplicacao flag.
    /// </summary>
    public class Multiplicacao : Opcao
    {
        public Multiplicacao()
            : base("Multiplica", true)
        {
        }
    }

    /// <summary>
    /// Base class for an operation choice. It holds a display label and the boolean value that is
    /// saved.
    /// </summary>
    public abstract class Opcao
    {
        protected Opcao(string descricao, bool valor)
        {
            Descricao = descricao;
            Valor = valor;
        }

        public string Descricao { get; protected set; }
        public bool Valor { get; protected set; }
    }
}
