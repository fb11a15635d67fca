/*
 * Builds the display state of one menu item: the upper-cased description, photo, caller-given
 * printer and product printer. It also builds three lists: observations, active add-ons and
 * components, each positioned on its first entry. Later panels record the user's choices on this
 * object. AdicionarItemSelecionados stores the chosen add-ons, and AdicionarComponentesRevemovidos
 * stores the removed components. Both return this so calls can be chained before the object is
 * published in an event.
 */
using DevExpress.Mvvm;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;

namespace Otus.Infraestrutura.ViewModels.Restaurante
{
    public class ItemCardapioViewModel : BindableBase
    {
        #region Propriedades

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set
            {
                // VerticalAlignment is derived from Descricao, so setting Descricao also raises
                // its change notification for bindings to refresh.
                SetProperty(() => Descricao, value, () => { RaisePropertyChanged(() => VerticalAlignment); });
            }
        }

        public string VerticalAlignment
        {
            // A 41-character description gives "Top", while 40 characters or a null description
            // give "Center".
            get { return Descricao.IsNotNull() && Descricao.Length > 40 ? "Top" : "Center"; }
        }

        public BitmapSource Foto
        {
            get { return GetProperty(() => Foto); }
            set { SetProperty(() => Foto, value); }
        }
        public string CardapioDescricao { get; set; }
        public ItemCardapio ItemCardapio { get; protected set; }
        public Impressora Impressora { get; protected set; }
        public Impressora ImpressoraProduto { get; protected set; }

        #endregion

        #region Propriedades

        public Lista<ObservacaoViewModel> Observacoes { get; set; }
        public Lista<ItemAdicionalViewModel> Adicionais { get; set; }

        public Lista<ItemComponenteViewModel> Componentes { get; set; }

        /// <summary>
        /// Starts empty so consumers can enumerate it before any add-on has been chosen.
        /// </summary>
        public IEnumerable<ItemAdicionalViewModel> AdicionaisSelecionados { get; protected set; } = Enumerable.Empty<ItemAdicionalViewModel>();

        public IEnumerable<ItemComponenteViewModel> ComponentesRemovidos { get; protected set; } = Enumerable.Empty<ItemComponenteViewModel>();
        #endregion

        #region Construtor

        public ItemCardapioViewModel(ItemCardapio itemCardapio, Impressora impressora, string cardapioDescricao)
        {
            CardapioDescricao = cardapioDescricao;
            ItemCardapio = itemCardapio;
            // Impressora comes from the caller, while ImpressoraProduto comes from the company's
            // product or service; the two are kept separately.
            Impressora = impressora;
            ImpressoraProduto = itemCardapio.ProdutoServicoEmpresa.Impressora;
            Descricao = itemCardapio.DescricaoTela.ToUpper();
            Foto = itemCardapio.ProdutoServicoEmpresa.ProdutoServico.Is<Produto>()
                ? itemCardapio.ProdutoServicoEmpresa.ProdutoServico.To<Produto>()?.Imagem?.Decompress()?.ToBitmapSource()
                : itemCardapio.ProdutoServicoEmpresa.ProdutoServico.To<Servico>()?.Imagem?.Decompress()?.ToBitmapSource();

            Observacoes = new Lista<ObservacaoViewModel>();
            // Observations get an empty group, so their DescricaoCompleta is just the upper-cased
            // text.
            Observacoes.Adicionar(
                itemCardapio.Observacoes.Select(observacao => new ObservacaoViewModel(string.Empty, observacao)).ToListEmptyWhenNull());
            Observacoes.PosicionarNoPrimeiro();

            Adicionais = new Lista<ItemAdicionalViewModel>();            
            // Add-ons whose product or service is inactive are filtered out and never shown.
            Adicionais.Adicionar(
                itemCardapio
                .Adicionais
                .Where(x => x.ProdutoServicoEmpresa.ProdutoServico.Ativo)
                .Select(adicional => new ItemAdicionalViewModel(adicional))
                .ToListEmptyWhenNull());            
            Adicionais.PosicionarNoPrimeiro();

            Componentes = new Lista<ItemComponenteViewModel>();
            Componentes.Adicionar(
                itemCardapio
                .Componentes.Select(componente => new ItemComponenteViewModel(componente))
                .ToListEmptyWhenNull());
            Componentes.PosicionarNoPrimeiro();
        }
        #endregion

        #region Métodos
        /// <summary>
        /// Replaces any earlier selection outright rather than merging. The sequence reference is
        /// stored as given.
        /// </summary>
        public ItemCardapioViewModel AdicionarItemSelecionados(IEnumerable<ItemAdicionalViewModel> adicionais)
        {
            AdicionaisSelecionados = adicionais;

            return this;
        }

        /// <summary>
        /// Replaces any earlier set of removed components and returns this for chaining.
        /// </summary>
        public ItemCardapioViewModel AdicionarComponentesRevemovidos(IEnumerable<ItemComponenteViewModel> componentesRemovidos)
        {
            ComponentesRemovidos = componentesRemovidos;

            return this;
        }
        #endregion
    }
}
