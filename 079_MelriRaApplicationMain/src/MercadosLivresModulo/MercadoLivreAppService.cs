/*
 * Turns a Mercado Livre order into a sales movement, either a budget (DAV) or an NFe, and also
 * stores and reads per-user access tokens and fetches the NFe XML for an order. GerarMovimentacao
 * drives the main path: it dumps the order to disk in test environments, loads the listings
 * matching the order items, rejects duplicates, finds or creates the buyer, and checks that every
 * item is linked to a product or a kit. Morfar then builds the movement, with CriarItens and
 * CriarItensKits supplying the items. The movement number is drawn from a sequence through a
 * delegate that is only called at the end of the build. The kit and product repositories are kept
 * in static fields so that the static helpers can reach them, and every construction replaces them
 * for all instances.
 */
using System.IO;
using System.Web.Script.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MercadosLivresModulo;
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Application.Core.Projections.MercadosLivresProjection;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.MercadosLivresAgg;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.CadastrosEnum.ProdutosServico;
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Model.CondicoesPagamento;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Model.Prioridades;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Anuncios;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Pedidos;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Pedidos.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Pedidos.Pagamentos.Cartoes;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Pedidos.Entregas;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.EstoquesConfiguracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.FinanceirosConfiguracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.GeraisConfiguracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.SaidasConfiguracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Model.OrientacaoDanfe;
using MelriRa.Application.Main.Parameter.Movimentacoes;
using MelriRa.Domain.Core.Pagination;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Helper.HelperNumero;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Application.Main.Parameter.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Enum;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Kits;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Setores;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao.Indicadores;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao.Indicadores.IndicadoresFinalidades;
using MongoDB.Bson;
using Newtonsoft.Json;

namespace MelriRa.Application.Main.MercadosLivresModulo
{
    /// <summary>
    /// Application service behind IMercadoLivreAppService; its only state is the injected
    /// repositories, and each public method resolves its data through them on every call.
    /// </summary>
    public class MercadoLivreAppService : IMercadoLivreAppService
    {
        private readonly IRepositoryBaseWrite<Token> _tokenRepositoryWrite;
        private readonly IRepositoryRead<Token> _tokenRepositoryRead;
        private readonly IRepositoryRead<Anuncio> _anuncioRepositoryRead;
        /// <summary>
        /// Static so that the static CriarEstoque can call ObterComposicaoMontagem; each
        /// constructor call overwrites the value seen by every instance.
        /// </summary>
        private static IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IPessoaRepositoryWrite _pessoaRepositoryWrite;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly ISequenciaMovimentacaoRepositoryRead _sequenciaMovimentacaoRepositoryRead;
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        /// <summary>
        /// Static for the same reason: the static CriarItensKits reloads kits through it, and each
        /// new instance replaces it globally.
        /// </summary>
        private static IKitRepositoryRead _kitRepositoryRead;

        /// <summary>
        /// Folder of the running process's main module, recomputed on every access from
        /// Process.GetCurrentProcess().
        /// </summary>
        private string PastaExecutavel => Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
        /// <summary>
        /// Subfolder under the executable folder where SalvarJson writes one JSON dump per order.
        /// </summary>
        private string PastaLog => Path.Combine(PastaExecutavel, "PedidosMercadoLivre");

        public MercadoLivreAppService(
            IRepositoryBaseWrite<Token> tokenRepositoryWrite,
            IRepositoryRead<Token> tokenRepositoryRead,
            IRepositoryRead<Anuncio> anuncioRepositoryRead,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IUsuarioRepositoryRead usuarioRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead,
            IPessoaRepositoryWrite pessoaRepositoryWrite,
            IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            IContaRepositoryRead contaRepositoryRead,
            ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead,
            ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
            IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IKitRepositoryRead kitRepositoryRead)
        {
            _tokenRepositoryWrite = tokenRepositoryWrite;
            _tokenRepositoryRead = tokenRepositoryRead;
            _anuncioRepositoryRead = anuncioRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _usuarioRepositoryRead = usuarioRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _pessoaRepositoryWrite = pessoaRepositoryWrite;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
            _sequenciaMovimentacaoRepositoryRead = sequenciaMovimentacaoRepositoryRead;
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _kitRepositoryRead = kitRepositoryRead;
        }

        /// <summary>
        /// Validates the order and builds and adds one movement for it, returning its DTO. Every
        /// rejection is a plain Exception with a user-facing Portuguese message: no items, an
        /// existing active movement for the order id, unlinked items, or no convertible items.
        /// gerarNfe chooses both the numbering sequence (NFe or DAV) and the movement type (NFe or
        /// Orcamento).
        /// </summary>
        public async Task<MovimentacaoDto> GerarMovimentacao(Order order, string idEmpresa, string nomeUsuario, PlanoContaDto planoConta, CentroCustoDto centroCusto, bool gerarNfe = false)
        {
            // The order is written before any validation, so in test environments even orders that
            // are later rejected leave a dump behind.
            SalvarJson(order);

            // Replaces a null item list with an empty one, so the Any check below and every later
            // Select over order_items can run without a null check.
            order.order_items = order.order_items.ToListEmptyWhenNull();

            if (!order.order_items.Any())
            {
                throw new Exception($"O pedido {order.id} voltou do Mercado Livre sem itens. Atualize a listagem e tente novamente.");
            }

            // The listings found here feed the kit and product lookups and the link check, and
            // later let CriarItens and CriarItensKits map each order item back to its listing.
            var anuncios = ObterAnunciosDoPedido(order);

            // Runs before ObterPessoa, so a duplicate order is rejected before any person record
            // is added or updated.
            VerificarExistenciaDavParaIdPedidoMercadoLivre(order);

            // May add or update a person in the repository. Because this happens before
            // VerificarProdutosVinculados and Morfar, an order rejected later can still leave a
            // new or updated buyer record saved.
            var pessoa = ObterPessoa(order, idEmpresa);

            var empresa = _pessoaRepositoryRead.GetById(idEmpresa.TryParseReferencia());

            var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

            // Loads each distinct kit referenced by the listings in one query; listings tied to a
            // product rather than a kit simply contribute a reference that matches no kit.
            var produtoServicoKit = _kitRepositoryRead.GetIn(x => x.Id, anuncios.Select(y => y.KitReferencia).Distinct());

            // The only awaited call: it loads the company product records for every listing's
            // ProdutoServicoEmpresaReferencia.
            var produtoServicoEmpresa = await _produtoServicoEmpresaRepositoryRead.AggregateIn(anuncios.Select(anuncio => anuncio.ProdutoServicoEmpresaReferencia));

            // Must precede Morfar. Once it passes, every order item has a listing, so the item
            // builders can dereference the listing returned by ObterAnuncioDoItem without a null
            // check.
            VerificarProdutosVinculados(order, anuncios, produtoServicoEmpresa, produtoServicoKit, gerarNfe);

            var conta = _contaRepositoryRead.ObterContaLivroCaixa();

            // The number delegate is only invoked when Morfar reaches SetarNumero, after the
            // items, observation, freight and payments are built. A failure during those steps
            // therefore does not advance the sequence.
            var movimentacao = Morfar(order, pessoa, empresa, configuracao, produtoServicoEmpresa, produtoServicoKit, anuncios.ToList(), conta, planoConta.Morfar(), centroCusto.Morfar(), nomeUsuario, gerarNfe, () => _sequenciaMovimentacaoRepositoryWrite.Proximo(gerarNfe ? configuracao.Saida.SequenciaMovimentacaoNFe.ReferenciaObjectId : configuracao.Saida.SequenciaMovimentacaoDav.ReferenciaObjectId));

            _movimentacaoRepositoryWrite.Add(movimentacao);

            return movimentacao.ProjectedAsDto();
        }

        #region [PedidoRecurso]
        /// <summary>
        /// Serializes the order to Pedido_{id}.json under PastaLog, overwriting any earlier dump of
        /// the same order. It does nothing outside the test environment, and any IO or
        /// serialization exception is swallowed so logging can never block movement generation.
        /// </summary>
        private void SalvarJson(Order order)
        {
            if (!AmbienteTeste.IsValid)
                return;

            try
            {
                if (!Directory.Exists(PastaLog))
                {
                    Directory.CreateDirectory(PastaLog);
                }

                var nomeArquivo = $"Pedido_{order.id}.json";
                var caminhoCompleto = Path.Combine(PastaLog, nomeArquivo);

                // Uses the System.Web JavaScriptSerializer rather than Newtonsoft, so the dump
                // follows that serializer's output format.
                var serializer = new JavaScriptSerializer();
                var json = serializer.Serialize(order);
                File.WriteAllText(caminhoCompleto, json);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region [Anuncio]
        /// <summary>
        /// Collects candidate listings from four lookups: by the listing's Mercado Livre id, by a
        /// variation's item id, by a variation's SKU, and by a SKU that parses as a product
        /// reference. Results are concatenated in that order and deduplicated by Id, keeping the
        /// first copy. A listing found both by id and by SKU therefore appears once, and
        /// ObterAnuncioDoItem later searches the result in this order.
        /// </summary>
        private IEnumerable<Anuncio> ObterAnunciosDoPedido(Order order)
        {
            var orderItems = order.order_items.ToListEmptyWhenNull();
            // Distinct ids keep the "in" queries free of repeats when the same Mercado Livre item
            // appears on several order lines.
            var idsMercadoLivre = orderItems.Select(item => item.item.id).Distinct().ToList();
            var skusDoPedido = ObterSkusDoPedido(orderItems);
            var anunciosPorId = _anuncioRepositoryRead.GetIn(x => x.IdMercadoLivre, idsMercadoLivre).ToListEmptyWhenNull();
            var anunciosPorVariacaoMercadoLivre = _anuncioRepositoryRead.Find(AnuncioSpecifications.PorItensVariacaoMercadoLivre(idsMercadoLivre)).ToListEmptyWhenNull();
            // The SKU-variation query only runs when the order has at least one non-empty SKU;
            // otherwise an empty sequence stands in for it.
            var anunciosPorSkuVariacao = !skusDoPedido.Any()
                ? Enumerable.Empty<Anuncio>()
                : _anuncioRepositoryRead.Find(AnuncioSpecifications.PorSkusVariacaoMercadoLivre(skusDoPedido)).ToListEmptyWhenNull();
            var anunciosPorReferencia = ObterAnunciosPorReferencia(skusDoPedido);

            return anunciosPorId
                .Concat(anunciosPorVariacaoMercadoLivre)
                .Concat(anunciosPorSkuVariacao)
                .Concat(anunciosPorReferencia)
                .GroupBy(x => x.Id)
                .Select(x => x.First())
                .ToList();
        }

        /// <summary>
        /// A null seller_sku becomes an empty string and is dropped, and repeated SKUs collapse, so
        /// the result is the distinct, non-empty SKUs of the order.
        /// </summary>
        private static List<string> ObterSkusDoPedido(IEnumerable<OrderItem> itens)
        {
            return itens
                .ToListEmptyWhenNull()
                .Select(item => item.item.seller_sku.ToStringEmptyWhenNull())
                .Where(sku => !string.IsNullOrEmpty(sku))
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// Treats each SKU that parses as a MongoDB ObjectId (24 hexadecimal characters) as a
        /// ProdutoServicoEmpresa reference and loads the listings bound to those products. SKUs
        /// that do not parse are ignored, and with no parsable SKU the repository is not queried at
        /// all.
        /// </summary>
        private IEnumerable<Anuncio> ObterAnunciosPorReferencia(IEnumerable<string> skus)
        {
            var referencias = new List<ObjectId>();

            foreach (var sku in skus.ToListEmptyWhenNull())
            {
                ObjectId referencia;
                if (ObjectId.TryParse(sku, out referencia))
                {
                    referencias.Add(referencia);
                }
            }

            if (!referencias.Any())
            {
                return Enumerable.Empty<Anuncio>();
            }

            return _anuncioRepositoryRead.GetIn(x => x.ProdutoServicoEmpresaReferencia, referencias).ToListEmptyWhenNull();
        }

        /// <summary>
        /// Matches an order line to a listing. It tries the Mercado Livre item id first, on the
        /// listing itself or on any variation's IdItemMercadoLivre. It then falls back to the SKU,
        /// compared with the listing's product reference as a string or with a variation's Sku. It
        /// returns null when nothing matches or when the line has no SKU, and the first match in
        /// list order wins.
        /// </summary>
        private static Anuncio ObterAnuncioDoItem(IEnumerable<Anuncio> anuncios, OrderItem orderItem)
        {
            var listaAnuncios = anuncios.ToListEmptyWhenNull();
            var anuncioPorId = listaAnuncios.FirstOrDefault(anuncio =>
                anuncio.IdMercadoLivre.ToStringEmptyWhenNull().Equals(orderItem.item.id) ||
                anuncio.Variacoes.ToListEmptyWhenNull().Any(variacao => !string.IsNullOrEmpty(variacao.IdItemMercadoLivre) && variacao.IdItemMercadoLivre.Equals(orderItem.item.id)));

            if (anuncioPorId.IsNotNull())
            {
                return anuncioPorId;
            }

            var sku = orderItem.item.seller_sku.ToStringEmptyWhenNull();
            if (string.IsNullOrEmpty(sku))
            {
                return null;
            }

            return listaAnuncios.FirstOrDefault(anuncio =>
                anuncio.ProdutoServicoEmpresaReferencia.ToString().Equals(sku) ||
                anuncio.Variacoes.ToListEmptyWhenNull().Any(variacao => sku.Equals(variacao.Sku)));
        }
        #endregion

        #region [Movimentacao]
        /// <summary>
        /// Rejects the order when any movement already carries its Mercado Livre id, unless that
        /// movement is Inutilizado or Cancelado, so cancelled documents do not block regeneration.
        /// The message lists each blocking movement, oldest inclusion first, with its type label,
        /// its number and its situation.
        /// </summary>
        private void VerificarExistenciaDavParaIdPedidoMercadoLivre(Order order)
        {
            var movimentacoes = _movimentacaoRepositoryRead.Find(MovimentacaoSpecification.PorIdPedidoMercadoLivre(order.id))
                .Where(x => !(x.Situacao is Inutilizado) && !(x.Situacao is Cancelado))
                .ToList();

            if (movimentacoes.Any())
            {
                var texto = string.Join(", ", movimentacoes.OrderBy(x => x.DataInclusao).Select(x => $"\nNúmero do {(x.Tipo == TipoMovimentacao.NFe ? "Nfe" : "Dav")}: {x.Numero.ToStringLeftZero(9)} - Situação: {x.Situacao.Descricao}"));
                throw new Exception($"Já existe uma movimentação para este pedido!{texto}");
            }
        }

        /// <summary>
        /// An order line counts as unlinked when it has no listing, or when its listing points to
        /// neither a loaded product nor a loaded kit. Lines sharing a Mercado Livre item id are
        /// reported once. When any line is unlinked, it throws a message listing each line's title
        /// and id and naming NFe or DAV according to gerarNfe.
        /// </summary>
        private static void VerificarProdutosVinculados(Order order, IEnumerable<Anuncio> anuncios, IEnumerable<ProdutoServicoEmpresa> produtosEmpresa, IEnumerable<Kit> kits, bool gerarNfe)
        {
            var itensNaoVinculados = order.order_items
                .Where(orderItem =>
                {
                    var anuncio = ObterAnuncioDoItem(anuncios, orderItem);
                    if (anuncio.IsNull())
                    {
                        return true;
                    }

                    return !produtosEmpresa.Any(x => x.Id.Equals(anuncio.ProdutoServicoEmpresaReferencia)) &&
                           !kits.Any(x => x.Id.Equals(anuncio.KitReferencia));
                })
                .GroupBy(x => x.item.id)
                .Select(x => x.First())
                .ToList();

            if (!itensNaoVinculados.Any())
            {
                return;
            }

            var descricaoItens = string.Join("\n", itensNaoVinculados.Select(x => $" - {x.item.title} (ID Mercado Livre: {x.item.id})"));
            throw new Exception($"Produtos não vinculados:\n{descricaoItens}\nImporte-os do Mercado Livre para gerar esta {(gerarNfe ? "NFe" : "DAV")}.");
        }

        /// <summary>
        /// Assembles the Movimentacao from the resolved data: items, an observation text, freight,
        /// an NFe series, payments from the approved Mercado Livre payments, and a number from
        /// obterNumero. The buyer drives taxes and the consumer indicator, and the company's
        /// configuration supplies decimals, interest and fine.
        /// </summary>
        private Movimentacao Morfar(Order order, Pessoa pessoa, Pessoa empresa, Configuracao configuracao, IEnumerable<ProdutoServicoEmpresa> produtosEmpresa, IEnumerable<Kit> kits, IEnumerable<Anuncio> anuncios, Conta conta, PlanoConta planoConta, CentroCusto centroCusto, string nomeUsuario, bool gerarNfe, Func<long> obterNumero)
        {
            #region [Itens]
            // Product lines are only built when at least one company product was loaded; otherwise
            // an empty list stands in.
            var itensProdutoServico = !produtosEmpresa.Count().Equals(0)
                ? CriarItens(order, pessoa, empresa, configuracao, produtosEmpresa, anuncios)
                : new List<IItem>();

            // Likewise, kit expansion only runs when at least one kit was loaded.
            var itensKit = !kits.Count().Equals(0)
                ? CriarItensKits(order, pessoa, empresa, configuracao, kits, anuncios)
                : new List<IItem>();

            // Union also drops duplicates according to the equality defined for IItem.
            var itens = itensProdutoServico.Union(itensKit).ToList();

            // Reachable even after the link check, for example when every listing points to a
            // ProdutoServicoEmpresa that is not a ProdutoEmpresa, since CriarItens drops those
            // lines.
            if (!itens.Any())
            {
                throw new Exception($"Nenhum item do pedido {order.id} pôde ser convertido em item da movimentação. Confira o vínculo dos anúncios com o cadastro.");
            }
            #endregion

            #region [Observacao]
            // Buyer details are only written into the observation when the person is the generic
            // Consumidor, chosen when the order had no document, so the real buyer's name, email
            // and phone still reach the document. phone?.ToText leaves the phone blank when
            // Mercado Livre sent none.
            var buyer = pessoa.Is<Consumidor>() ? $"Comprador: \n{order.buyer.first_name} {order.buyer.last_name}\nE-mail: {order.buyer.email}\nTelefone: {order.buyer.phone?.ToText}" : string.Empty;
            // Each approved payment is appended on its own line using that payment's ToString. The
            // shipping status is read with null-conditionals, so an order without shipping leaves
            // that line empty instead of throwing.
            var observacao =
                $"Pedido: {order.id}\n" +
                $"Forma de pagamento: {order.payments.Where(x => x.Approved).Aggregate("", (current, orderPayment) => current + $"\n - {orderPayment}")}\n" +
                $"Forma de envio: {order.shipping?.ShippingStatus?.Descricao}\n" +
                $"{buyer}";
            #endregion

            #region [ModalidadeFrete]
            // Traced: with shipping present and ShippingCost 15.90, the code is 2 and the value is
            // 15.90. With ShippingCost 0, or with no shipping object, the code is 9 and the value
            // is that cost.
            var codigoModalidade = order.shipping.IsNotNull() && order.ShippingCost > 0 ? 2 : 9;
            var preco = order.ShippingCost;
            var modalidadeFrete = ModalidadeFreteFactory.Init()
                .SetarValor(preco)
                .Criar(codigoModalidade);
            #endregion

            #region [Nfe]
            // The NFe sequence configuration is always read, but its series is only loaded when
            // generating an NFe. The null-conditional leaves the series null if the conversion to
            // SequenciaNFe yields null.
            var sequenciaSaidaConfiguracao = configuracao.Saida.SequenciaMovimentacaoNFe;
            var serieSequenciaMovimentacao = gerarNfe
                ? _sequenciaMovimentacaoRepositoryRead.GetOneBy(x => x.Id, sequenciaSaidaConfiguracao.ReferenciaObjectId).To<SequenciaNFe>()?.Serie
                : null;
            #endregion

            // A positive total becomes other expenses and a negative one becomes a discount.
            // Traced: -5.00 gives a discount of 5.00 and other expenses of 0, while 3.00 gives
            // other expenses of 3.00 and no discount.
            var outrasDespesas = order.OutrasDespesas;

            // Contribuinte buyers get the normal indicator and all others the final-consumer one,
            // and the forecast date is one day after emission. Each approved payment becomes one
            // parcel, all with order 1. Each parcel is due today for total_paid_amount, with
            // account and payment species from ClientePadraoPagamentoHelper, and interest and fine
            // taken from the company's financial configuration. The number is drawn here, after
            // everything above has been built.
            return MovimentacaoFactory
                .Init()
                .SetarIndicadorOperacaoConsumidorFinal(pessoa.Classificacao is Contribuinte ? IndicadoresOperacaoConsumidorFinal.ObterNormal() : IndicadoresOperacaoConsumidorFinal.ObterConsumidorFinal())
                .SetarDataHoraEmissao(DateTime.Now)
                .SetarPessoa(pessoa.ObterPessoaHistorico())
                .SetarEmpresa(empresa.ObterPessoaHistorico())
                .AdicionarItens(itens.ToArray())
                .SetarNomeUsuario(nomeUsuario)
                .SetarModalidadeFrete(modalidadeFrete)
                .SetarObservacao(observacao.Trim())
                .SetarDataHoraPrevisao(DateTime.Now.AddDays(1))
                .SetarPagamentoRecebimento(PagamentoRecebimentoFactory.Init()
                    .SetarParcelas(order.payments.Where(x => x.Approved).Select(payment => ParcelaFactory.Init()
                            .SetarOrdem(1)
                            .SetarCentroCusto(centroCusto)
                            .SetarDescricao("Gerado pelo sistema")
                            .SetarConta(ClientePadraoPagamentoHelper.ObterContaPadraoCliente(pessoa, _contaRepositoryRead, conta))
                            .SetarEspeciePagamento(ClientePadraoPagamentoHelper.ObterEspeciePagamentoPadraoCliente(pessoa, EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(payment.MetodoPagamento.EspeciePagamento)))
                            .SetarNomeUsuario(nomeUsuario)
                            .SetarVencimento(DateTime.Today)
                            .SetarPlanoConta(planoConta)
                            .SetarDataEmissao(DateTime.Today)
                            .SetarEmpresa(empresa)
                            .SetarPessoa(pessoa)
                            .SetarValor(payment.total_paid_amount)
                            .SetarJuro(JuroFactory
                                .Init()
                                .SetarDiasCarencia(configuracao.Financeiro.DiasCarenciaJuroMulta.Valor)
                                .SetarPercentual(configuracao.Financeiro.PercentualJuro.Valor)
                                .SetarTipo(configuracao.Financeiro.TipoCalculoJuro.Valor)
                                .Criar())
                            .SetarMulta(MultaFactory
                                .Init()
                                .SetarPercentual(configuracao.Financeiro.PercentualMulta.Valor)
                                .SetarDiasCarencia(configuracao.Financeiro.DiasCarenciaJuroMulta.Valor)
                                .Criar())
                            .Criar()))
                    .Criar())
                .SetarPrioridade(PrioridadeFactory.Init().Criar(2))
                .SetarTipo(gerarNfe ? TipoMovimentacao.NFe : TipoMovimentacao.Orcamento)
                .SetarNumero(obterNumero())
                .SetarSerie(serieSequenciaMovimentacao)
                .SetarIdPedidoMercadoLivre(order.id)
                .SetarTotalOutrasDespesas(outrasDespesas > decimal.Zero ? outrasDespesas : decimal.Zero)
                .SetarTotalDescontoAplicado(outrasDespesas < decimal.Zero ? -outrasDespesas : decimal.Zero)
                .SetarIndicadorPresencaComprador(new OperacaoNaoPresencialPelaInternet())
                .SetarFinalidadeEmissaoNfe(new NFeNormal())
                .SetarNaturezaOperacao(new Venda())
                .SetarOrientacaoDanfe(OrientacaoDanfeFactory.Init().Criar(0))
                .SetarSequenciaMovimentacao(sequenciaSaidaConfiguracao.ReferenciaObjectId.ToString())
                .SetarOrgaoGovernamental(OrgaoGovernamental.Federal)
                .SetarTipoOperacaoEnteGovernamental(TipoOperacaoEnteGovernamental.Compra)
                .Criar();
        }

        /// <summary>
        /// Builds one fiscal item per order line whose listing points to a loaded ProdutoEmpresa,
        /// using the line's quantity and unit price. Lines tied to a kit or to a non-product record
        /// yield null and are filtered out; kit lines are handled by CriarItensKits.
        /// </summary>
        private static List<IItem> CriarItens(Order order, Pessoa pessoa, Pessoa empresa, Configuracao configuracao, IEnumerable<ProdutoServicoEmpresa> produtosEmpresa, IEnumerable<Anuncio> anuncios)
        {
            return order.order_items.Select(orderItem =>
                {
                    var anuncio = ObterAnuncioDoItem(anuncios, orderItem);
                    // The as-cast yields null both when no loaded product matches and when the
                    // match is another ProdutoServicoEmpresa subtype.
                    var produtoServicoEmpresa = produtosEmpresa.FirstOrDefault(x => x.Id.Equals(anuncio.ProdutoServicoEmpresaReferencia)) as ProdutoEmpresa;
                    if (produtoServicoEmpresa.IsNull()) return null;
                    // State and IBS/CBS percentages depend on the UF of the buyer's main national
                    // address, the foreign flag and the classification, so the buyer must have a
                    // main address with a municipality.
                    var percentual = produtoServicoEmpresa.TributacaoEstadual.ObterPercentual(pessoa.Carteira.EnderecoPrincipalNacional.Municipio.Uf, pessoa.IsEstrangeiro, pessoa.Classificacao, true);
                    var percentualReformaTributaria = produtoServicoEmpresa.TributacaoIbsCbs.ObterPercentual(pessoa.Carteira.EnderecoPrincipalNacional.Municipio.Uf, pessoa.IsEstrangeiro, pessoa.Classificacao, true);
                    // ObterEstoqueGradeId throws for grade-stocked products whose variation cannot
                    // be matched, which stops the whole generation. Plain stock gets an empty
                    // grade id.
                    var estoque = CriarEstoque(produtoServicoEmpresa, orderItem.quantity, configuracao, ObterEstoqueGradeId(anuncio, orderItem, produtoServicoEmpresa)).Morfar(orderItem.quantity);

                    return ItemDocumentoFiscalFactory
                        .Init()
                        .SetarCalculadoPeloSistema(true)
                        .SetarEstoque(estoque)
                        .SetarDecimaisQuantidade(configuracao.Geral.CasasDecimaisQuantidade.Valor)
                        .SetarPrecoUnitario(orderItem.unit_price)
                        .SetarDecimaisPrecoUnitario(configuracao.Geral.CasasDecimaisValorUnitario.Valor)
                        .SetarDataHora(DateTime.Today)
                        .SetarProdutoServico(produtoServicoEmpresa.ProdutoServico.MorfarProdutoServicoHistorico(produtoServicoEmpresa.PercentualComissao, produtoServicoEmpresa.Produto?.Marca, produtoServicoEmpresa.Produto.UnidadeMedida, null, produtoServicoEmpresa.Localizacao, null))
                        .SetarProdutoServicoEmpresaReferencia(produtoServicoEmpresa.Id)
                        .SetarNCMNBS(produtoServicoEmpresa.NcmNbs)
                        .SetarEmpresa(empresa.ObterPessoaHistorico())
                        .SetarDestinatario(pessoa.ObterPessoaHistorico())
                        .SetarOperacaoFiscal(percentual.OperacaoFiscal)
                        .SetarIpi(produtoServicoEmpresa.TributacaoFederal.TributacaoIpi.IpiSaida)
                        .SetarPercentual(percentual)
                        .SetarPercentualReformaTributaria(percentualReformaTributaria)
                        .SetarPis(produtoServicoEmpresa.TributacaoFederal.TributacaoPisCofins.PISSaida)
                        .SetarCofins(produtoServicoEmpresa.TributacaoFederal.TributacaoPisCofins.COFINSSaida)
                        .SetarCodigoEspecificadorSubstituicaoTributaria(produtoServicoEmpresa.CodigoEspecificadorSubstituicaoTributaria)
                        .SetarLimiteDesconto(produtoServicoEmpresa.LimiteDesconto)
                        .SetarPesoBruto(produtoServicoEmpresa.Produto.PesoBruto)
                        .SetarPesoLiquido(produtoServicoEmpresa.Produto.PesoLiquido)
                        .Criar();
                })
                .Where(x => x.IsNotNull()).ToListEmptyWhenNull();
        }

        /// <summary>
        /// Expands each order line whose listing points to a loaded kit into one fiscal item per
        /// kit component. Each component uses its own Quantidade and PrecoVenda; the order line's
        /// quantity and unit price are not read here. Lines without a kit contribute an empty list.
        /// </summary>
        private static List<IItem> CriarItensKits(Order order, Pessoa pessoa, Pessoa empresa, Configuracao configuracao, IEnumerable<Kit> kits, IEnumerable<Anuncio> anuncios)
        {
            return order.order_items.SelectMany(orderItem =>
                    {
                        var anuncio = ObterAnuncioDoItem(anuncios, orderItem);
                        var kitVinculado = kits.FirstOrDefault(x => x.Id.Equals(anuncio.KitReferencia));
                        if (kitVinculado.IsNull()) return new List<IItem>();

                        // Reloads the kit through the company-filtered Find, passing the company
                        // id, and throws when the kit is missing for this company or has no
                        // components.
                        var kit = _kitRepositoryRead.Find(Domain.Core.EntitySpecification<Kit>.PorId(kitVinculado.Id), string.Empty, empresa.Id.ToString()).FirstOrDefault();
                        if (kit.IsNull() || !kit.Itens.ToListEmptyWhenNull().Any())
                        {
                            throw new Exception($"O kit vinculado ao anúncio {orderItem.item.title} ({orderItem.item.id}) não tem itens cadastrados para esta empresa.");
                        }

                        var itens = new List<IItem>();
                        foreach (var itemKit in kit.Itens)
                        {
                            // Each component's company record is converted to ProdutoEmpresa
                            // before taxes and stock are read from it.
                            var produtoServicoEmpresa = itemKit.ProdutoServicoEmpresa.To<ProdutoEmpresa>();
                            var percentual = produtoServicoEmpresa.TributacaoEstadual.ObterPercentual(pessoa.Carteira.EnderecoPrincipalNacional.Municipio.Uf, pessoa.IsEstrangeiro, pessoa.Classificacao, true);
                            var percentualReformaTributaria = produtoServicoEmpresa.TributacaoIbsCbs.ObterPercentual(pessoa.Carteira.EnderecoPrincipalNacional.Municipio.Uf, pessoa.IsEstrangeiro, pessoa.Classificacao, true);
                            // No grade id is passed, so CriarEstoqueDto returns plain stock for
                            // components even when their stock is a grade.
                            var estoque = CriarEstoque(produtoServicoEmpresa, itemKit.Quantidade, configuracao).Morfar(itemKit.Quantidade);

                            var item = ItemDocumentoFiscalFactory
                                .Init()
                                .SetarCalculadoPeloSistema(true)
                                .SetarEstoque(estoque)
                                .SetarDecimaisQuantidade(configuracao.Geral.CasasDecimaisQuantidade.Valor)
                                .SetarPrecoUnitario(itemKit.PrecoVenda)
                                .SetarDecimaisPrecoUnitario(configuracao.Geral.CasasDecimaisValorUnitario.Valor)
                                .SetarDataHora(DateTime.Today)
                                .SetarProdutoServico(produtoServicoEmpresa.ProdutoServico.MorfarProdutoServicoHistorico(produtoServicoEmpresa.PercentualComissao, produtoServicoEmpresa.Produto?.Marca, produtoServicoEmpresa.Produto.UnidadeMedida, null, produtoServicoEmpresa.Localizacao, null))
                                .SetarProdutoServicoEmpresaReferencia(produtoServicoEmpresa.Id)
                                .SetarNCMNBS(produtoServicoEmpresa.NcmNbs)
                                .SetarEmpresa(empresa.ObterPessoaHistorico())
                                .SetarDestinatario(pessoa.ObterPessoaHistorico())
                                .SetarOperacaoFiscal(percentual.OperacaoFiscal)
                                .SetarIpi(produtoServicoEmpresa.TributacaoFederal.TributacaoIpi.IpiSaida)
                                .SetarPercentual(percentual)
                                .SetarPercentualReformaTributaria(percentualReformaTributaria)
                                .SetarPis(produtoServicoEmpresa.TributacaoFederal.TributacaoPisCofins.PISSaida)
                                .SetarCofins(produtoServicoEmpresa.TributacaoFederal.TributacaoPisCofins.COFINSSaida)
                                .SetarCodigoEspecificadorSubstituicaoTributaria(produtoServicoEmpresa.CodigoEspecificadorSubstituicaoTributaria)
                                .SetarLimiteDesconto(produtoServicoEmpresa.LimiteDesconto)
                                .SetarPesoBruto(produtoServicoEmpresa.Produto.PesoBruto)
                                .SetarPesoLiquido(produtoServicoEmpresa.Produto.PesoLiquido)
                                .Criar();

                            itens.Add(item);
                        }

                        return itens.ToListEmptyWhenNull();
                    })
                    .Where(x => x.IsNotNull()).ToListEmptyWhenNull();
        }

        /// <summary>
        /// Starts from the plain or grade stock DTO. Only for a ComposicaoEmpresa with normal
        /// stock, and with automatic assembly enabled in the exit configuration, does it ask the
        /// repository how many units must be assembled. The negative-stock permission passed is the
        /// one configured for the Orcamento type.
        /// </summary>
        private static EstoqueDto CriarEstoque(ProdutoEmpresa produtoEmpresa, decimal quantidade, Configuracao configuracao, string estoqueGradeId = "")
        {
            var estoque = CriarEstoqueDto(produtoEmpresa, quantidade, estoqueGradeId);

            if (!(produtoEmpresa is ComposicaoEmpresa composicaoEmpresa) || !produtoEmpresa.Estoque.IsNormal || !configuracao.Saida.MontarComposicaoAutomaticamente.Valor)
            {
                return estoque;
            }

            estoque.QuantidadeParaMontarComposicao = _produtoServicoEmpresaRepositoryRead.ObterComposicaoMontagem(composicaoEmpresa.Id.ToString(), Enumerable.Empty<ComponenteBase>())
                .ValidarQuantidadeVendida(estoque.Quantidade, estoque.Quantidade, configuracao.RetornarPermitirEstoqueNegativoPorTipoMovimentacao(TipoMovimentacao.Orcamento));

            return estoque;
        }

        /// <summary>
        /// Returns grade stock only when the product's stock is an EstoqueGrade and a grade id was
        /// given; otherwise it returns plain stock with the requested quantity. First throws if no
        /// grade item has that id, which ObterEstoqueGradeId has already ruled out for order lines.
        /// The result holds a single projected grade carrying the quantity.
        /// </summary>
        private static EstoqueDto CriarEstoqueDto(ProdutoEmpresa produtoEmpresa, decimal quantidade, string estoqueGradeId)
        {
            var estoqueGrade = produtoEmpresa.Estoque as EstoqueGrade;
            if (estoqueGrade.IsNull() || string.IsNullOrEmpty(estoqueGradeId))
            {
                return new EstoqueDto()
                {
                    Id = produtoEmpresa.Estoque.Id.ToStringEmptyWhenDefault(),
                    Quantidade = quantidade
                };
            }

            var grade = estoqueGrade.Lista.OfType<IItemEstoqueGrade>().First(x => x.Id.ToString().Equals(estoqueGradeId)).ProjectedAsDto(false);
            grade.Estoque.Quantidade = quantidade;

            return new EstoqueGradeDto()
            {
                Id = produtoEmpresa.Estoque.Id.ToStringEmptyWhenDefault(),
                Grades = new List<GradeDto>() { grade }
            };
        }

        /// <summary>
        /// Picks the grade item for a grade-stocked product. The variation is matched by Mercado
        /// Livre item id, then by a non-zero variation_id; a null variation_id compares as 0 and so
        /// never matches. The grade id is that variation's Sku, or else the order line's
        /// seller_sku. It must equal the Id of an existing grade item, or an exception names the
        /// line and its variation attribute values.
        /// </summary>
        private static string ObterEstoqueGradeId(Anuncio anuncio, OrderItem orderItem, ProdutoEmpresa produtoEmpresa)
        {
            var estoqueGrade = produtoEmpresa.Estoque as EstoqueGrade;
            if (estoqueGrade.IsNull())
            {
                return string.Empty;
            }

            var variacoes = anuncio.Variacoes.ToListEmptyWhenNull();
            var variacao =
                variacoes.FirstOrDefault(v =>
                    !string.IsNullOrEmpty(v.IdItemMercadoLivre) &&
                    v.IdItemMercadoLivre.Equals(orderItem.item.id))
                ?? variacoes.FirstOrDefault(v =>
                    v.IdVariacaoMercadoLivre != 0 &&
                    v.IdVariacaoMercadoLivre == (orderItem.item.variation_id ?? 0L));

            var estoqueGradeId =
                variacao.IsNotNull() && !string.IsNullOrEmpty(variacao.Sku)
                    ? variacao.Sku
                    : orderItem.item.seller_sku.ToStringEmptyWhenNull();

            if (!estoqueGrade.Lista.OfType<IItemEstoqueGrade>().Any(x => x.Id.ToString().Equals(estoqueGradeId)))
            {
                var descricaoVariacao = string.Join(" ", orderItem.item.variation_attributes.ToListEmptyWhenNull().Select(x => x.value_name));

                throw new Exception(
                    $"Não foi possível identificar a variação da grade para o item '{orderItem.item.title}' (variação '{descricaoVariacao}'). " +
                    "Edite o anúncio, importe-o novamente ou preencha a aba \"Variações\" antes de gerar a NFe.");
            }

            return estoqueGradeId;
        }

        /// <summary>
        /// Without both a document type and a number, it returns the generic Consumidor record and
        /// writes nothing. Otherwise it searches by CPF or CNPJ, then by email if that fails; other
        /// document types only try the email. An unmatched buyer is built from the order and added.
        /// A matched one only has its wallet refreshed from the freshly built data and is then
        /// updated.
        /// </summary>
        private Pessoa ObterPessoa(Order order, string idEmpresa)
        {
            Pessoa pessoa = null;

            var docType = order?.buyer?.billing_info?.doc_type ?? string.Empty;
            var docNumber = order?.buyer?.billing_info?.doc_number ?? string.Empty;
            var email = order?.buyer?.email;

            if (string.IsNullOrEmpty(docType) || string.IsNullOrEmpty(docNumber))
            {
                return _pessoaRepositoryRead.FindOne(PessoaSpecifications.Consumidor());
            }

            if (docType.Equals("CPF"))
            {
                pessoa = _pessoaRepositoryRead.FindOne(PessoaSpecifications.PorCpf(docNumber));
            }
            else if (docType.Equals("CNPJ"))
            {
                pessoa = _pessoaRepositoryRead.FindOne(PessoaSpecifications.PorCnpj(docNumber));
            }
            
            if (pessoa.IsNull() && !string.IsNullOrEmpty(email))
            {
                pessoa = _pessoaRepositoryRead.FindOne(PessoaSpecifications.PorEmail(email));
            }

            // Built in both branches; for an existing person only its Carteira is used.
            var pessoaAtualizada = ObterPessoaAtualizada(order, idEmpresa);
            if (pessoa.IsNull())
            {
                _pessoaRepositoryWrite.Add(pessoaAtualizada);
                return pessoaAtualizada;
            }

            pessoa.Carteira.AtualizarCarteira(pessoaAtualizada.Carteira);
            _pessoaRepositoryWrite.Update(pessoa);
            
            return pessoa;
        }

        /// <summary>
        /// Builds a new person from the buyer data. It dereferences billing_info directly, which
        /// holds because ObterPessoa only reaches this point when a document type and number were
        /// present. The trade name is only set for CNPJ buyers.
        /// </summary>
        private Pessoa ObterPessoaAtualizada(Order order, string idEmpresa)
        {
            var docType = order.buyer.billing_info.doc_type;
            var docNumber = order.buyer.billing_info.doc_number;

            var pessoaFactory = PessoaFactory.Init()
                .SetarClassificacao(6)
                .SetarNome($"{order.buyer.first_name} {order.buyer.last_name}")
                .SetarNomeFantasia(docType.IsNotNull() && docType.Equals("CNPJ") ? $"{order.buyer.first_name} {order.buyer.last_name}" : null)
                .SetarObservacao("Cadastro realizado através da importação do pedido do Mercado Livre");

            // Sets CPF or CNPJ according to docType.
            SetarDocumento(docType, docNumber, pessoaFactory);

            // The main email is only set when the buyer has one.
            var carteiraFactory = CarteiraFactory.Init()
                .SetarEmailPrincipal(order.buyer.email.IsNotNull() ? EnderecoEletronicoFactory.Init().SetarEndereco(order.buyer.email).Criar<Email>() : null);
            
            // Shipping is optional here; a missing shipping object passes a null detail, and
            // SetarEndereco then relies on billing data or the company address.
            SetarEndereco(idEmpresa, order.buyer.billing_info, order.shipping?.shipping_detail, carteiraFactory);

            SetarTelefone(order, carteiraFactory);

            var carteira = carteiraFactory.Criar();

            var cliente = ClienteFactory.Init().Criar();

            pessoaFactory.SetarCarteira(carteira)
                .SetarCliente(cliente);

            return pessoaFactory.Criar();
        }

        /// <summary>
        /// Uses the buyer's phone, or else the payer phone of the first approved payment. A missing
        /// phone or empty number clears the main phone; otherwise its ToText is stored as a
        /// TelefoneFixo.
        /// </summary>
        private void SetarTelefone(Order order, CarteiraFactory carteiraFactory)
        {
            var phone = order.buyer.phone ?? order.payments.FirstOrDefault(p => p.Approved)?.payer?.phone;
            carteiraFactory.SetarTelefonePrincipal(phone.IsNull() || string.IsNullOrEmpty(phone.number) ? null : TelefoneFactory.Init().SetarNumero(phone.ToText).Criar<TelefoneFixo>());
        }

        /// <summary>
        /// Billing additional info yields the main address and the shipping receiver yields the
        /// delivery address. With both, they are stored as main and delivery. With only the
        /// delivery address, it becomes the main one. With neither, the company's own main address
        /// is copied, so the wallet never ends up without a main address.
        /// </summary>
        private void SetarEndereco(string idEmpresa, BillingInfo billingInfo, ShippingDetail shippingDetail, CarteiraFactory carteiraFactory)
        {
            Endereco enderecoPrincipal = null;
            Endereco enderecoEntrega = null;

            var additionalOp = billingInfo.additional_info.ToListEmptyWhenNull();
            if (additionalOp.Any())
            {
                enderecoPrincipal = CriarEnderecoPrincipal(additionalOp);
            }

            if (shippingDetail?.receiver_address != null)
            {
                enderecoEntrega = CriarEnderecoEntrega(shippingDetail);
            }

            if (enderecoPrincipal != null)
            {
                carteiraFactory.SetarEnderecoPrincipal(enderecoPrincipal);
            }

            if (enderecoPrincipal != null && enderecoEntrega != null)
            {
                carteiraFactory.SetarEnderecoEntrega(enderecoEntrega);
            }

            if (enderecoPrincipal == null && enderecoEntrega != null)
            {
                carteiraFactory.SetarEnderecoPrincipal(enderecoEntrega);
            }

            if (enderecoPrincipal == null && enderecoEntrega == null)
            {
                carteiraFactory.SetarEnderecoPrincipal(_pessoaRepositoryRead.GetById(idEmpresa.TryParseReferencia()).Carteira.EnderecoPrincipal);
            }
        }

        /// <summary>
        /// Matches the receiver's city and state to a municipality by name, ignoring accents and
        /// case, so "São Paulo" matches "sao paulo". It returns null when no municipality matches,
        /// and any exception, such as a missing neighborhood object, is swallowed and also returns
        /// null.
        /// </summary>
        private Endereco CriarEnderecoEntrega(ShippingDetail shippingDetail)
        {
            Endereco endereco = null;

            try
            {
                var cityName = shippingDetail.receiver_address.city.name;
                var stateName = shippingDetail.receiver_address.state.name;
                var municipioProcessado = new MunicipioValueObjectRepository().Dados.FirstOrDefault(x =>
                    x.Nome.RemoveDiacritics().ToLower().Equals(cityName.RemoveDiacritics().ToLower()) &&
                    x.Uf.Nome.RemoveDiacritics().ToLower().Equals(stateName.RemoveDiacritics().ToLower()));
                if (municipioProcessado.IsNull()) return null;

                endereco = EnderecoFactory.Init()
                    .SetarNumero(shippingDetail.receiver_address.street_number)
                    .SetarBairro(shippingDetail.receiver_address.neighborhood.name)
                    .SetarCep(shippingDetail.receiver_address.zip_code)
                    .SetarComplemento(shippingDetail.receiver_address.comment.IsEmptyUseNull())
                    .SetarLogradouro(shippingDetail.receiver_address.street_name)
                    .SetarMunicipio(municipioProcessado)
                    .SetarPais(municipioProcessado.Uf.Pais)
                    .Criar();
            }
            catch (Exception)
            {
            }

            return endereco;
        }

        /// <summary>
        /// Returns the value of the first entry whose type matches case-insensitively, or null when
        /// there is none.
        /// </summary>
        private static string ObterInformacaoAdicional(IEnumerable<AdditionalInfo> adicionais, string tipo)
        {
            return adicionais.FirstOrDefault(x => string.Equals(x.type, tipo, StringComparison.OrdinalIgnoreCase))?.value;
        }

        /// <summary>
        /// Same municipality matching as the delivery address, but fed from the billing
        /// additional-info entries. It returns null when the city or state is blank or unmatched,
        /// and swallows any exception the same way.
        /// </summary>
        private Endereco CriarEnderecoPrincipal(List<AdditionalInfo> billingAdditionals)
        {
            Endereco endereco = null;

            try
            {
                var cityName = ObterInformacaoAdicional(billingAdditionals, AdditionalInfoTypes.city_name);
                var stateName = ObterInformacaoAdicional(billingAdditionals, AdditionalInfoTypes.state_name);
                if (string.IsNullOrWhiteSpace(cityName) || string.IsNullOrWhiteSpace(stateName)) return null;

                var municipioProcessado = new MunicipioValueObjectRepository().Dados.FirstOrDefault(x =>
                    x.Nome.RemoveDiacritics().ToLower().Equals(cityName.RemoveDiacritics().ToLower()) &&
                    x.Uf.Nome.RemoveDiacritics().ToLower().Equals(stateName.RemoveDiacritics().ToLower()));
                if (municipioProcessado.IsNull()) return null;

                endereco = EnderecoFactory.Init()
                    .SetarNumero(ObterInformacaoAdicional(billingAdditionals, AdditionalInfoTypes.street_number))
                    .SetarBairro(ObterInformacaoAdicional(billingAdditionals, AdditionalInfoTypes.neighborhood))
                    .SetarCep(ObterInformacaoAdicional(billingAdditionals, AdditionalInfoTypes.zip_code))
                    .SetarComplemento(ObterInformacaoAdicional(billingAdditionals, AdditionalInfoTypes.comment))
                    .SetarLogradouro(ObterInformacaoAdicional(billingAdditionals, AdditionalInfoTypes.street_name))
                    .SetarMunicipio(municipioProcessado)
                    .SetarPais(municipioProcessado.Uf.Pais)
                    .Criar();
            }
            catch (Exception)
            {
            }

            return endereco;
        }

        /// <summary>
        /// Exactly one of CPF and CNPJ is set for those two types, and both stay null for any other
        /// type; docType must not be null.
        /// </summary>
        private void SetarDocumento(string docType, string docNumber, PessoaFactory pessoaFactory)
        {
            pessoaFactory
                .SetarCNPJ(docType.Equals("CNPJ") ? docNumber : null)
                .SetarCPF(docType.Equals("CPF") ? docNumber : null);
        }
        #endregion

        #region [Token]
        /// <summary>
        /// Updates the stored token of this company and user with the DTO's dates and keys, or adds
        /// a new token linked to the user's id when none exists. It returns the saved token
        /// projected back to a DTO.
        /// </summary>
        public async Task<TokenDto> SalvarToken(TokenDto dto, string empresaReferencia, string nomeUsuario)
        {
            var token = ObterTokenUsuario(empresaReferencia, nomeUsuario);
            if (token.IsNotNull())
            {
                token.Atualizar(dto.DataCriacao, dto.TokenAcesso, dto.TokenAtualizacao, dto.Validade);
                await _tokenRepositoryWrite.UpdateAsync(token);
            }
            else
            {
                var usuario = _usuarioRepositoryRead.PorNome(nomeUsuario);
                // The user is looked up by name and its id is stored as a string.
                token = dto.Morfar(empresaReferencia, usuario.Id.ToStringEmptyWhenDefault());
                await _tokenRepositoryWrite.AddAsync(token);
            }

            return token.ProjectedAsDto();
        }

        /// <summary>
        /// Projects whatever ObterTokenUsuario finds for the company and user.
        /// </summary>
        public TokenDto ObterToken(string empresaReferencia, string nomeUsuario)
        {
            return ObterTokenUsuario(empresaReferencia, nomeUsuario).ProjectedAsDto();
        }

        /// <summary>
        /// Any exception during the lookup or the delete is swallowed, so the caller never learns
        /// whether a token was removed.
        /// </summary>
        public void ExcluirToken(string idEmpresa, string nomeUsuario)
        {
            try
            {
                var token = ObterTokenUsuario(idEmpresa, nomeUsuario);
                _tokenRepositoryWrite.Delete(token);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Runs on a task. It finds the movement for the order and uses it directly if it is a
        /// DocumentoFiscal; otherwise it looks for a concluded movement that references it. It
        /// returns an empty string when neither exists, or else the processed NFe for the
        /// document's access key, read through GeradorArquivos.
        /// </summary>
        public async Task<string> ObterXmlNfe(string pedidoId)
        {
            return await Task.Factory.StartNew(() =>
            {
                var movimentacaoFiscal = _movimentacaoRepositoryRead.FindOne(MovimentacaoSpecification.PorIdPedidoMercadoLivre(pedidoId));
                if (movimentacaoFiscal.IsNull())
                {
                    return string.Empty;
                }

                var documentoFiscal = movimentacaoFiscal is DocumentoFiscal ? movimentacaoFiscal : _movimentacaoRepositoryRead.FindOne(
                    MovimentacaoSpecification.PorSituacaoConcluido(MovimentacaoSpecification.PorMovimentacaoReferenciada(movimentacaoFiscal.Id)));
                if (documentoFiscal.IsNull())
                {
                    return string.Empty;
                }

                // The cast assumes the issuing company is a JuridicaHistorico and throws
                // InvalidCastException otherwise. The CNPJ passed to GeradorArquivos is first run
                // through RemoveCaracteresAlfanumerico.
                var geradorArquivos = new GeradorArquivos(((JuridicaHistorico)documentoFiscal.Empresa).Cnpj.RemoveCaracteresAlfanumerico());

                return geradorArquivos.ObterProcNfe(documentoFiscal.ObterChaveAcesso()).ToStringEmptyWhenNull();
            });
        }

        #region [Metodos que precisam de spec]
        /// <summary>
        /// Resolves the user by name and combines the company filter with that user's id to find
        /// one token. SalvarToken, ObterToken and ExcluirToken all rely on this single lookup.
        /// </summary>
        private Token ObterTokenUsuario(string empresaReferencia, string nomeUsuario)
        {
            var usuario = _usuarioRepositoryRead.PorNome(nomeUsuario);
            var specification = TokenSpecifications.PorUsuarioReferencia(EntityBaseEmpresaSpecification<Token>.PorEmpresa(empresaReferencia), usuario.Id.ToStringEmptyWhenDefault());

            return _tokenRepositoryRead.FindOne(specification);
        }
        #endregion
    }
}
