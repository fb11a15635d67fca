/*
 * Product and service search panel. Moving the selection publishes the selected item's image, and
 * unloading publishes an event that clears the image. Enter sells the selected item with the
 * quantity typed on the fiscal document panel. Selling needs Enter to be enabled by the search
 * information and the session permission to sell items found through search.
 */
using System.Collections.Generic;
using System.Windows.Input;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Disponibilidades;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces.Logs.Trace;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Events;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelBuscaProdutoServico : PainelBuscaBase<PainelBuscaProdutoServico, ProdutoServicoLocal, InformacaoBuscaProdutoServico>, IItemMenuRibbon, ITitulo
    {
        /// <summary>
        /// Used for both image events; only the four-argument constructor sets it.
        /// </summary>
        private readonly IEventPublisher _eventPublisher;

        public PainelBuscaProdutoServico() { }

        public PainelBuscaProdutoServico(ISessaoService sessaoService, IProdutoServicoEmpresaRepositoryRead
            produtoServicoEmpresaRepositoryRead, Seletor<IPainel> seletor, IEventPublisher eventPublisher) : base(seletor)
        {
            _eventPublisher = eventPublisher;
            SessaoService = sessaoService;
            ProdutoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            Lista.SetarCabecalho(Cabecalho<CabecalhoProdutoServico>.Criar());
        }

        public ISessaoService SessaoService { get; protected set; }

        public IProdutoServicoEmpresaRepositoryRead ProdutoServicoEmpresaRepositoryRead { get; protected set; }

        protected override void ListaOnAlterouItemSelecionadoEvent(object sender, ProdutoServicoLocal produtoServicoLocal)
        {
            base.ListaOnAlterouItemSelecionadoEvent(sender, produtoServicoLocal);
            // A ProdutoLocal sends its own image; anything else is read as a ServicoLocal, and if
            // that conversion yields null the event carries a null image.
            _eventPublisher.Publish(new SelecionouItemDocumentoFiscalProdutoEvent(produtoServicoLocal.Is<ProdutoLocal>() ? produtoServicoLocal.To<ProdutoLocal>()?.Imagem : produtoServicoLocal.To<ServicoLocal>()?.Imagem));
        }

        public override void EnterMethod()
        {
            if (!Lista.PossuiItemSelecionado || !Informacao.HabilitaEnter) return;
            // A null authorization stops the sale before anything changes.
            if (SessaoService.VerificarPermissao<PontoDeVenda, PermitirVendaDeItemAtravesDaPesquisa>() == null) return;
            // All panels are unwound first. The quantity is then read from the fiscal document
            // panel, and that panel's input is cleared after the sale.
            Seletor.VoltarTudo();
            Lista.ItemSelecionado?.Vender(Seletor.Get<PainelDocumentoFiscal>().Informacao.Quantidade);
            Seletor.Get<PainelDocumentoFiscal>().Informacao.LimparInformacao();
        }

        public override void UnLoad()
        {
            // The image shown for the last selection is cleared before the base unload runs.
            _eventPublisher.Publish(new LimparImagemEvent());
            base.UnLoad();
        }

        public IReadOnlyCollection<string> Atalhos => new List<string>
        {
            "[ Enter ] Selecionar o produto/serviço"
        };

        public override string Titulo
        {
            get { return "Buscar produtos/serviços"; }
        }

        /// <summary>
        /// F7 is the gesture exposed for this ribbon item.
        /// </summary>
        public KeyGestureCustom Key => new KeyGestureCustom(System.Windows.Input.Key.F7);

        public string ToolTip => Titulo;
    }
}
