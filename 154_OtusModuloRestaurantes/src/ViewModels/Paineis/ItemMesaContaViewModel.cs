/*
 * Holds one line item of a table account (mesa/conta) for a WPF view, with its product, unit
 * price, quantity, waiter, customer, printers, add-ons, removed components and notes. One
 * constructor rebuilds an item from stored values and takes its unit price as given. The other
 * three build new items and price them from the product's price list for the customer's reference
 * table, stamping the current time. Total is recomputed on every read from unit price, quantity
 * and add-ons. Quantity changes raise Total notifications and call back to the owner through the
 * action passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Restaurantes.ViewModels.Paineis
{
    public class ItemMesaContaViewModel : BindableBase
    {
        /// <summary>
        /// Owner callback run after every Quantidade assignment; the restore constructor never sets
        /// it, so it stays null there and the setter's null-conditional call does nothing.
        /// </summary>
        private readonly Action _alterouQuantidade;

        public Lista<string> Observacoes { get; protected set; } = new Lista<string>();

        /// <summary>
        /// Restore constructor: copies saved state (price, print, cancel and transfer data) without
        /// repricing; produtoEmpresa must not be null because Codigo is read from it.
        /// </summary>
        public ItemMesaContaViewModel(decimal valorUnitario, ProdutoServicoEmpresa produtoEmpresa,
            Impressora impressora, Impressora impressoraProduto, long numeroMesaConta, int numeroMesa, bool impresso,
            Garcom garcom, PessoaRestaurante pessoaRestaurante, long numeroMesaContaOrigem, DateTime dataHora,
            string descricao, decimal quantidade, IEnumerable<string> observacoes, bool cancelado, string id,
            bool geradoItemPedido, IEnumerable<ItemMesaContaAdicionalDto> adicionais,
            IEnumerable<ComponenteDto> componentesRemovidos, string departamentoReferencia, bool itemBase,
            string nomeUsuarioAutorizouCancelamento, string resumoPedido)
        {
            ValorUnitario = valorUnitario;
            ProdutoEmpresa = produtoEmpresa;
            Impressora = impressora;
            ImpressoraProduto = impressoraProduto;
            NumeroMesaConta = numeroMesaConta;
            NumeroMesa = numeroMesa;
            Impresso = impresso;
            Garcom = garcom;
            PessoaRestaurante = pessoaRestaurante;
            NumeroMesaContaOrigem = numeroMesaContaOrigem;
            DataHora = dataHora;
            Descricao = descricao;
            Codigo = produtoEmpresa.ProdutoServico.CodigoInterno;
            // Goes through the setter, so a stored quantity of 0 or less comes back as 1.
            Quantidade = quantidade;
            Observacoes = new Lista<string>();
            Observacoes.Adicionar(observacoes);
            Cancelado = cancelado;
            Id = id;
            // Joined with ", ", the same separator SalvarObservacao uses.
            ObservacaoToString = string.Join(", ", Observacoes.Itens);
            GeradoItemPedido = geradoItemPedido;
            PreencherAdicionais(adicionais);
            // componentesRemovidos must not be null: the LINQ Any call inside throws on null.
            PreencherComponentesRemovidos(componentesRemovidos);
            DepartamentoReferencia = departamentoReferencia;
            ItemBase = itemBase;
            NomeUsuarioAutorizouCancelamento = nomeUsuarioAutorizouCancelamento;
            ResumoPedido = resumoPedido;
        }

        /// <summary>
        /// New item from a menu entry; notes start as the empty list from the property initializer.
        /// </summary>
        public ItemMesaContaViewModel(ItemCardapio itemCardapio, Garcom garcom,
            PessoaRestaurante pessoaRestaurante, Impressora impressora, Impressora impressoraProduto,
            long numeroMesaConta, Action alterouQuantidade, int numeroMesa,
            IEnumerable<ItemMesaContaAdicionalDto> adicionais, IEnumerable<ComponenteDto> componentesRemovidos,
            string departamentoReferencia, decimal quantidade = 1)
        {
            // Stored before Quantidade is assigned below, so the callback already fires once
            // during construction.
            _alterouQuantidade = alterouQuantidade;
            ProdutoEmpresa = itemCardapio.ProdutoServicoEmpresa;
            Descricao = itemCardapio.DescricaoTela;
            Codigo = itemCardapio.ProdutoServicoEmpresa.ProdutoServico.CodigoInterno;
            Garcom = garcom;
            PessoaRestaurante = pessoaRestaurante;
            Quantidade = quantidade;
            Impressora = impressora;
            ImpressoraProduto = impressoraProduto;
            NumeroMesaConta = numeroMesaConta;
            DataHora = DateTime.Now;
            NumeroMesa = numeroMesa;
            // Price comes from the product's price list switched to the customer's reference
            // table; with no customer, null is passed as the table.
            ValorUnitario = itemCardapio.ProdutoServicoEmpresa.Preco.SetarTabelaPreco(PessoaRestaurante?.TabelaPrecoReferencia).PrecoVendaVigente;
            PreencherAdicionais(adicionais);
            PreencherComponentesRemovidos(componentesRemovidos);
            DepartamentoReferencia = departamentoReferencia;
        }

        public ItemMesaContaViewModel(ItemMenuRapido itemMenuRapido, Garcom garcom,
            PessoaRestaurante pessoaRestaurante, Impressora impressora, Impressora impressoraProduto,
            long numeroMesaConta, Action alterouQuantidade, int numeroMesa, IEnumerable<ItemMesaContaAdicionalDto> adicionais,
            IEnumerable<ComponenteDto> componentesRemovidos, string departamentoReferencia,
            IEnumerable<string> observacoes, decimal quantidade = 1)
        {
            _alterouQuantidade = alterouQuantidade;
            ProdutoEmpresa = itemMenuRapido.ProdutoServicoEmpresa;
            Descricao = itemMenuRapido.DescricaoTela;
            Codigo = itemMenuRapido.ProdutoServicoEmpresa.ProdutoServico.CodigoInterno;
            Garcom = garcom;
            PessoaRestaurante = pessoaRestaurante;
            Quantidade = quantidade;
            Impressora = impressora;
            ImpressoraProduto = impressoraProduto;
            NumeroMesaConta = numeroMesaConta;
            DataHora = DateTime.Now;
            NumeroMesa = numeroMesa;
            // Base items of a quick menu are priced at zero, so their Total is only the add-ons.
            ValorUnitario = itemMenuRapido.ItemBase ? decimal.Zero : itemMenuRapido.ProdutoServicoEmpresa.Preco.SetarTabelaPreco(PessoaRestaurante?.TabelaPrecoReferencia).PrecoVendaVigente;
            PreencherAdicionais(adicionais);
            // Unlike the restore constructor, these notes are joined with line breaks.
            PreencherObservacoes(observacoes);
            PreencherComponentesRemovidos(componentesRemovidos);
            DepartamentoReferencia = departamentoReferencia;
            ItemBase = itemMenuRapido.ItemBase;
        }

        /// <summary>
        /// Builds one upper-cased "SEM &lt;description&gt;; " fragment per component, e.g. Cebola
        /// and Tomate give "SEM CEBOLA; SEM TOMATE; " with a trailing space; an empty sequence
        /// gives an empty string.
        /// </summary>
        private void PreencherComponentesRemovidos(IEnumerable<ComponenteDto> componentesRemovidos)
        {
            ComponentesRemovidos = new Lista<ComponenteDto>();
            ComponentesRemovidos.Adicionar(componentesRemovidos);
            ComponentesRemovidosToString = componentesRemovidos.Any() ? componentesRemovidos.Aggregate(string.Empty, (current, componente) => current + $"Sem {componente.ProdutoDescricao}; ".ToUpper()) : string.Empty;
        }

        /// <summary>
        /// Replaces the list rather than appending, so calling it again discards earlier add-ons.
        /// </summary>
        private void PreencherAdicionais(IEnumerable<ItemMesaContaAdicionalDto> adicionais)
        {
            Adicionais = new Lista<ItemMesaContaAdicionalDto>();
            Adicionais.Adicionar(adicionais);
        }

        private void PreencherObservacoes(IEnumerable<string> observacoes)
        {
            Observacoes = new Lista<string>();
            Observacoes.Adicionar(observacoes);
            ObservacaoToString = string.Join("\n", Observacoes.Itens);
        }

        /// <summary>
        /// New item from a bare product: printer comes from the product, ImpressoraProduto stays
        /// null, and ComponentesRemovidos and its text are never filled, so both stay null.
        /// </summary>
        public ItemMesaContaViewModel(ProdutoServicoEmpresa produtoServicoEmpresa, Garcom garcom,
            PessoaRestaurante pessoaRestaurante, long numeroMesaConta, decimal quantidade, Action alterouQuantidade,
            int numeroMesa, string departamentoReferencia)
        {
            _alterouQuantidade = alterouQuantidade;
            ProdutoEmpresa = produtoServicoEmpresa;
            Descricao = HelperString.CopiarTexto(produtoServicoEmpresa.ProdutoServico.Descricao, 30);
            Codigo = produtoServicoEmpresa.ProdutoServico.CodigoInterno;
            Impressora = produtoServicoEmpresa.Impressora;
            DataHora = DateTime.Now;
            Garcom = garcom;
            PessoaRestaurante = pessoaRestaurante;
            NumeroMesaConta = numeroMesaConta;
            Quantidade = quantidade;
            NumeroMesa = numeroMesa;
            ValorUnitario = produtoServicoEmpresa.Preco.SetarTabelaPreco(PessoaRestaurante?.TabelaPrecoReferencia).PrecoVendaVigente;
            PreencherAdicionais(Enumerable.Empty<ItemMesaContaAdicionalDto>());
            DepartamentoReferencia = departamentoReferencia;
        }

        /// <summary>
        /// Add-ons are kept out of this figure and summed separately in TotalAdicionais.
        /// </summary>
        public decimal TotalBruto => HelperDecimal.TruncarDuasCasasDecimais(ValorUnitario * Quantidade);

        /// <summary>
        /// Each add-on's total is scaled by the item's own quantity, so raising Quantidade raises
        /// the add-ons too.
        /// </summary>
        public decimal TotalAdicionais =>
            Adicionais.Itens.Sum(adicional => adicional.ObterTotal(Quantidade));

        /// <summary>
        /// Only the Quantidade setter raises a change for Total; assigning ValorUnitario or
        /// replacing Adicionais does not.
        /// </summary>
        public decimal Total => TotalBruto + TotalAdicionais;

        /// <summary>
        /// Driven by the static DadosSistema.IsPafEcf flag, so every item shows or hides its total
        /// the same way.
        /// </summary>
        public Visibility ExibirTotal => DadosSistema.IsPafEcf ? Visibility.Collapsed : Visibility.Visible;

        public bool Selecionado
        {
            get => GetProperty(() => Selecionado);
            set => SetProperty(() => Selecionado, value);
        }

        public string Codigo
        {
            get => GetProperty(() => Codigo);
            set => SetProperty(() => Codigo, value);
        }

        public string Descricao
        {
            get => GetProperty(() => Descricao);
            set => SetProperty(() => Descricao, value);
        }

        public decimal Quantidade
        {
            get => GetProperty(() => Quantidade);
            set
            {
                // Non-positive input is replaced rather than rejected: 0 or -2 both become 1.
                if (value <= decimal.Zero)
                    value = decimal.One;
                // The DevExpress changed-callback runs only when the stored value actually
                // differs, so notifications for Total and ExibirTotal are skipped on a same-value
                // assignment.
                SetProperty(() => Quantidade, HelperDecimal.TruncarValor(value, 4), () =>
                {
                    RaisePropertiesChanged(() => Total, () => ExibirTotal);
                });
                // Called on every assignment, even when the value did not change.
                _alterouQuantidade?.Invoke();
            }
        }

        public string ObservacaoToString
        {
            get => GetProperty(() => ObservacaoToString);
            set => SetProperty(() => ObservacaoToString, value);
        }
        
        public string ComponentesRemovidosToString
        {
            get => GetProperty(() => ComponentesRemovidosToString);
            set => SetProperty(() => ComponentesRemovidosToString, value);
        }

        /// <summary>
        /// Computed on read with no change notification; empty when Adicionais is null or empty,
        /// otherwise one "  + quantity x description" line per add-on.
        /// </summary>
        public string AdicionaisToString => !HelperObject.IsNotNull(Adicionais) || !Adicionais.Itens.Any() ? string.Empty : string.Join(Environment.NewLine, Adicionais?.Itens?.Select(x => $"  + {x.Quantidade} x {x.DescricaoTela}"));

        public decimal ValorUnitario
        {
            get => GetProperty(() => ValorUnitario);
            set => SetProperty(() => ValorUnitario, value);
        }

        /// <summary>
        /// Plain auto-properties raise no change notification, unlike the GetProperty-backed ones.
        /// </summary>
        public string DepartamentoReferencia { get; protected set; }
        public DateTime DataHora { get; protected set; }
        public ProdutoServicoEmpresa ProdutoEmpresa { get; protected set; }
        public Impressora Impressora { get; protected set; }
        public Impressora ImpressoraProduto { get; protected set; }
        public long NumeroMesaConta { get; protected set; }
        public int NumeroMesa { get; protected set; }
        public bool Impresso { get; protected set; }
        public bool GeradoItemPedido { get; protected set; }
        public bool ItemBase { get; protected set; }
        public string NomeUsuarioAutorizouCancelamento { get; protected set; }
        public string ResumoPedido { get; protected set; }

        public Garcom Garcom
        {
            get => GetProperty(() => Garcom);
            set => SetProperty(() => Garcom, value);
        }

        public PessoaRestaurante PessoaRestaurante
        {
            get => GetProperty(() => PessoaRestaurante);
            set => SetProperty(() => PessoaRestaurante, value);
        }

        public long NumeroMesaContaOrigem { get; protected set; }

        /// <summary>
        /// Null for items not transferred; otherwise names the restaurant type and the origin
        /// number, passed through the padding helper with '0' on the left and width 3.
        /// </summary>
        public string ObservacaoTransferencia
        {
            get
            {
                if (!Transferido)
                    return null;
                return $"Transf. da {DadosSistema.TipoRestaurante} {HelperString.PreencherComCaractere(NumeroMesaContaOrigem.ToString(), Direcao.Esquerda, 3, '0')}";
            }
        }

        /// <summary>
        /// Only the restore constructor sets the origin number, so items built by the others always
        /// report false.
        /// </summary>
        public bool Transferido => NumeroMesaContaOrigem > 0;

        public Lista<ItemMesaContaAdicionalDto> Adicionais
        {
            get => GetProperty(() => Adicionais);
            set => SetProperty(() => Adicionais, value);
        }

        public Lista<ComponenteDto> ComponentesRemovidos
        {
            get => GetProperty(() => ComponentesRemovidos);
            set => SetProperty(() => ComponentesRemovidos, value);
        }

        /// <summary>
        /// Toggles a note: if any existing note contains the text, Remover is called with that
        /// text, otherwise it is added; the display string is rebuilt either way.
        /// </summary>
        public void SalvarObservacao(string observacao)
        {
            if (Observacoes.Existe(x => x.Contains(observacao)))
            {
                Observacoes.Remover(observacao);
            }
            else
            {
                Observacoes.Adicionar(observacao);
            }

            ObservacaoToString = string.Join(", ", Observacoes.Itens);
        }

        public bool Cancelado
        {
            get => GetProperty(() => Cancelado);
            set => SetProperty(() => Cancelado, value);
        }

        public string Id { get; set; }

        /// <summary>
        /// Virtual so subclasses can act on the list; this base version ignores lista and only
        /// flags the item and records who authorized it.
        /// </summary>
        public virtual void Cancelar(Lista<ItemMesaContaViewModel> lista, string nomeUsuarioAutorizou)
        {
            Cancelado = true;
            NomeUsuarioAutorizouCancelamento = nomeUsuarioAutorizou;
        }

        /// <summary>
        /// One-way flag: nothing in this class sets Impresso back to false.
        /// </summary>
        public void SetarImpresso()
        {
            Impresso = true;
        }
    }
}
