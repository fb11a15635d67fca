/*
 * Shows, in a point-of-sale panel, the products and services of the subgroup chosen in the catalog
 * group panel for the current company profile, each priced with the price table of the fiscal
 * document panel. Load clears the list, fills it with local items built by a fluent factory from
 * the repository result, and selects the first one. Every change of selection publishes the item's
 * image. Enter sells the selected item with the quantity typed in the document panel and then goes
 * back through all panels. UnLoad publishes an image-clearing event and empties the list.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Events;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelCatalogoProdutoServico : PainelListaBase<PainelCatalogoProdutoServico, ProdutoServicoCatalogoLocal>,
                                              IAtalhos, IPainelBusca
    {
        private readonly ISessaoService _sessaoService;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IEventPublisher _eventPublisher;

        /// <summary>
        /// With this constructor the session, repository and publisher fields stay null, so Load,
        /// EnterMethod and the selection handler depend on the other constructor.
        /// </summary>
        public PainelCatalogoProdutoServico() { }

        public PainelCatalogoProdutoServico(
            ISessaoService sessaoService,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            Seletor<IPainel> seletor,
            IEventPublisher eventPublisher) : base(seletor)
        {
            this._sessaoService = sessaoService;
            this._produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            this._eventPublisher = eventPublisher;
        }

        protected override void ListaOnAlterouItemSelecionadoEvent(object sender, ProdutoServicoCatalogoLocal produtoServicoLocal)
        {
            base.ListaOnAlterouItemSelecionadoEvent(sender, produtoServicoLocal);
            // The image is read from the item as ProdutoLocal when it is one, and otherwise as
            // ServicoLocal; when the conversion gives null, the event carries a null image.
            this._eventPublisher.Publish(new SelecionouItemDocumentoFiscalProdutoEvent(HelperObject.Is<ProdutoLocal>(produtoServicoLocal) ? HelperObject.To<ProdutoLocal>(produtoServicoLocal)?.Imagem : HelperObject.To<ServicoLocal>(produtoServicoLocal)?.Imagem));
        }

        public override void EnterMethod()
        {
            if (this.Lista.PossuiItemSelecionado)
            {
                // A null result from the permission check returns at once, so nothing is sold and
                // VoltarTudo is skipped, which leaves the catalog open.
                if (this._sessaoService.VerificarPermissao<PontoDeVenda, PermitirVendaDeItemAtravesDaPesquisa>() == null)
                    return;
                this.Lista.ItemSelecionado.Vender(this.Seletor.Get<PainelDocumentoFiscal>().Informacao.Quantidade);
            }
            // This also runs when nothing is selected, so Enter on an empty list just closes the
            // panels.
            this.Seletor.VoltarTudo();
        }

        public IReadOnlyCollection<string> Atalhos => new List<string>
        {
            "[ Enter ] Selecionar o produto/serviço"
        };

        public string Titulo => "Catálogo de produtos/serviços";

        public override void Load()
        {
            this.Lista.Limpar();
            var perfilEmpresa = _sessaoService.Sessao.Perfis.ItemSelecionado;
            // With no price table on the document panel, ObjectId.Empty is used instead of failing
            // on null.
            var idTabelaPreco = this.Seletor.Get<PainelDocumentoFiscal>().TabelaPrecoLocal?.Id ?? MongoDB.Bson.ObjectId.Empty;
            // The subgroup falls back to ObjectId.Empty in the same way when no group is selected.
            var retorno = _produtoServicoEmpresaRepositoryRead.ObterAtivosPorSubGrupo(
                this.Seletor.Get<PainelCatalogoGrupo>().GrupoSelecionado?.SubGrupoReferencia ?? MongoDB.Bson.ObjectId.Empty,
                perfilEmpresa.Empresa.Id,
                (short) 1);

            // Each entity gets the price table set before the factory wraps it; the as cast turns
            // any product that is not a ProdutoServicoCatalogoLocal into a null entry.
            this.Lista.Adicionar(
                   retorno.Lista.Select((produtoServico) => FluentFactory<ProdutoServicoLocalFactory>.Init().ComCatalogo().ComPermissaoEstoqueNegativo(perfilEmpresa.Configuracao.PermitirEstoqueNegativo).ComSeletor(this.Seletor).ComProdutoServicoEmpresa(produtoServico.SetarTabelaPreco(idTabelaPreco)).Criar() as ProdutoServicoCatalogoLocal));
            this.Lista.PosicionarNoPrimeiro();
        }

        public override void UnLoad()
        {
            _eventPublisher.Publish(new LimparImagemEvent());
            this.Lista.Limpar();
        }

        public override bool PodeVoltar() => true;

        public override void Dispose()
        {
            // Detaches this panel's handler from the list before the base disposal runs.
            this.Lista.AlterouItemSelecionadoEvent -= this.ListaOnAlterouItemSelecionadoEvent;
            base.Dispose();
        }
    }

}
