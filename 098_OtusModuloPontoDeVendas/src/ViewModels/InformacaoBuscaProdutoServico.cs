/*
 * Searches products and services for the point-of-sale search panel. Pesquisar reads up to ten
 * pages of active items for the selected company profile and the fiscal document panel's price
 * table. When the output setting asks for it, it drops products without positive stock, then keeps
 * sellable items and wraps each one as a local item. It stops at 300 results and puts description
 * prefix matches first. After results arrive, the base handler runs, focus is restored, and long
 * numeric inputs are selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using DevExpress.Xpf.Utils;
using MelriRa.Application.Main.Extensions;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Base;
using MongoDB.Bson;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class InformacaoBuscaProdutoServico : InformacaoBusca<ProdutoServicoLocal, ProdutoServicoLocal>
    {
        private readonly PainelBuscaProdutoServico _painel;

        public InformacaoBuscaProdutoServico(PainelBuscaProdutoServico painel) : base(painel)
        {
            _painel = painel;
        }

        public override string DescricaoDireita => "Buscando por código interno, barras ou descrição";

        /// <summary>
        /// Any non-empty text is enough to start a search.
        /// </summary>
        protected override bool QuantidadeCaracteresParaBuscar(string texto) => 
            texto.Length >= 1;

        protected override string TextoPesquisa => Texto.ToLower();

        public override int TempoParaIniciarBusca => 2500;

        protected override void OnPesquisouEvent(IEnumerable<ProdutoServicoLocal> e)
        {
            base.OnPesquisouEvent(e);

            ControlarFoco();

            // Selection only happens when the text has at least 8 digits; for example, a 13-digit
            // barcode gets selected so the next input overwrites it.
            if (Texto.ApenasNumeros().Length < 8)
                return;

            FocusHelper.GetFocusedElement().To<TextBox>().SelectAll();
        }

        protected override ResultadoPesquisa<ProdutoServicoLocal> Pesquisar(string informacao)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Pesquisando...");

                var perfilEmpresa = _painel.SessaoService.Sessao.Perfis.ItemSelecionado;

                // Without a price table, ObjectId.Empty is passed on as the price table id.
                var idTabelaPreco = _painel.Seletor.Get<PainelDocumentoFiscal>().TabelaPrecoLocal?.Id ?? ObjectId.Empty;

                var resultado = new List<ProdutoServicoLocal>();
                // Pages 1 through 10 of 300 items each, so at most 3000 items are read; each Find
                // call blocks on its Result.
                for (short pagina = 1; pagina < 11; pagina++)
                {
                    var produtosPagina = _painel.ProdutoServicoEmpresaRepositoryRead.Find(
                        ProdutoServicoSpecifications.Ativo(),
                        informacao,
                        perfilEmpresa.Empresa.Id,
                        idTabelaPreco.ToString(),
                        pagina,
                        300).Result;

                    IEnumerable<ProdutoServicoEmpresa> listaResultado = produtosPagina.Lista;
                    // With this setting on, services always pass, and products pass only when
                    // QuantidadeSaldo is above zero.
                    if (DadosSistema.ConfiguracaoDto.Saida.MostrarSomenteItensComQuantidadeSaldoPositiva.Valor)
                        listaResultado = produtosPagina.Lista.Where(x => x.Is<ServicoEmpresa>() ||
                                                                    x.Is<ProdutoEmpresa>() && x.To<ProdutoEmpresa>().Estoque.QuantidadeSaldo > 0);

                    resultado.AddRange(listaResultado.Where(x => x.Vendavel)
                                                     .Select(x => FluentFactory<ProdutoServicoLocalFactory>.Init()
                                                                                                           .ComPermissaoEstoqueNegativo(perfilEmpresa.Configuracao.PermitirEstoqueNegativo)
                                                                                                           .ComProdutoServicoEmpresa(x.SetarTabelaPreco(idTabelaPreco))
                                                                                                           .ComSeletor(_painel.Seletor)
                                                                                                           .Criar()));
                    // The short-page test uses the unfiltered page count, so filtering keeps the
                    // loop going: if 300 are read and only 120 are kept, page 2 is still
                    // requested.
                    if (resultado.Count >= 300 || produtosPagina.Lista.Count() < 300)
                        break;
                }

                // Ordering by a bool puts case-insensitive prefix matches first and keeps the
                // original order within each group; Take trims overflow, so 250 plus 200 becomes
                // 300.
                return new ResultadoPesquisa<ProdutoServicoLocal>(resultado.OrderByDescending(a => a.Descricao.ToLower().StartsWith(informacao.ToLower())).Take(300).ToList());
            }
            finally
            {
                // Runs even when Find throws, so the loader never stays visible.
                LoaderProcessoService.EsconderLoader();
            }
        }
    }
}
