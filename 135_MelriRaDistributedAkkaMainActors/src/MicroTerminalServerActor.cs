/*
 * Serves micro terminals over Akka messages: it lists the active issuing companies, returns one
 * company's sellable products with its vendors and blocked tables, and saves orders that terminals
 * send. A company whose activity type is RESTAURANTE gets its products from its menus and has its
 * orders saved as table or account items. Any other company gets its active sellable products
 * directly and has its orders saved as a pre-sale movement. Every handler reads the company and
 * its configuration from the injected repositories and replies to Sender, so the actor keeps no
 * state between messages beyond those repositories.
 */
using Akka.Actor;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Colaboradores;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Akka.Main.Actors
{
    /// <summary>
    /// Akka actor whose behaviour is set once in the constructor through Create. Each handler
    /// answers the sender, or writes to storage, using only the repositories held in the fields.
    /// </summary>
    public class MicroTerminalServerActor : ReceiveActor
    {
        /// <summary>
        /// Read and write repositories supplied by the constructor and used by the handlers.
        /// Handlers do not reassign them, so they stay the same for the actor's whole life.
        /// </summary>
        private readonly IRepositoryRead<Pessoa> _pessoaRepositoryRead;
        private readonly ICardapioRepositoryRead _cardapioRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IRepositoryBaseWrite<ItemMesaConta> _itemMesaContaRepositoryWrite;
        private readonly IRegistroPafEcfRepositoryWrite _registroPafEcfRepositoryWrite;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IRepositoryRead<MesaContaClienteBloqueada> _mesaContaBloqueadaRepositoryRead;

        /// <summary>
        /// Stores every repository before calling Create, because the handlers registered there
        /// read these fields when messages arrive.
        /// </summary>
        public MicroTerminalServerActor(IRepositoryRead<Pessoa> pessoaRepositoryRead,
                                        ICardapioRepositoryRead cardapioRepositoryRead,
                                        IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
                                        IRepositoryBaseWrite<ItemMesaConta> itemMesaContaRepositoryWrite,
                                        IRegistroPafEcfRepositoryWrite registroPafEcfRepositoryWrite,
                                        IConfiguracaoRepositoryRead configuracaoRepositoryRead,
                                        IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
                                        IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
                                        IRepositoryRead<MesaContaClienteBloqueada> mesaContaBloqueadaRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _cardapioRepositoryRead = cardapioRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _itemMesaContaRepositoryWrite = itemMesaContaRepositoryWrite;
            _registroPafEcfRepositoryWrite = registroPafEcfRepositoryWrite;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _mesaContaBloqueadaRepositoryRead = mesaContaBloqueadaRepositoryRead;
            // ReceiveActor only accepts Receive and ReceiveAsync registrations while it is being
            // constructed or inside Become, so this call has to stay inside the constructor.
            Create();
        }

        /// <summary>
        /// Registers three handlers: connect, product listing and order saving.
        /// </summary>
        public void Create()
        {
            // Handshake: replies with all active issuing companies so the terminal can offer a
            // choice of company.
            Receive<ConnectMicroTerminalRequest>(x =>
            {
                // Key is the company id as a string and value is the formatted CPF/CNPJ followed
                // by the name, for example "12.345.678/0001-90 Loja". ToDictionary throws if two
                // companies produce the same key.
                var empresas = _pessoaRepositoryRead.Find(PessoaSpecifications.PorAtivo(PessoaSpecifications.PorEmitente())).ToDictionary(empresa => empresa.Id.ToString(), empresa => $"{empresa.CpfCnpjFormatado} {empresa.Nome}");
                Sender.Tell(new ConnectMicroTerminalResponse(empresas), Self);
            });

            // Builds the product catalogue for the company in IdEmpresa. If no product is found it
            // sends ProdutosNaoCadastradosResponse instead of the full response.
            Receive<ObterProdutosMicroTerminalRequest>(x =>
            {
                // ObjectId.Parse throws a FormatException if IdEmpresa is not a valid ObjectId,
                // and then no reply is sent.
                var empresa = _pessoaRepositoryRead.GetById(ObjectId.Parse(x.IdEmpresa));
                var produtos = new List<ProdutoMicroTerminal>();
                // The company configuration supplies the default price table used for every
                // product price, and also the maximum number of tables or accounts sent in the
                // response.
                var configuracao = _configuracaoRepositoryRead.Get(x.IdEmpresa);
                // The company's activity type decides the source: restaurants list their menu
                // items, and any other company lists its active sellable products.
                if (empresa.To<Emitente>().RamoAtividade.Tipo == RamoDeAtividade.RESTAURANTE)
                {
                    // Loads the restaurant's menus, passing TimeSpan.Zero, and adds one terminal
                    // product per menu item. Products that appear in several menus are added once
                    // for each menu.
                    foreach (var cardapio in _cardapioRepositoryRead.ObterParaRestaurante(x.IdEmpresa, System.TimeSpan.Zero))
                    {
                        produtos.AddRange(cardapio.ItensCardapio.Select(itemCardapio =>
                        {
                            // Each value is copied from the menu item's ProdutoServicoEmpresa. The
                            // description is the menu's screen text and is used without further
                            // cleaning.
                            var produtoServicoEmpresaReferencia = itemCardapio.ProdutoServicoEmpresa.Id.ToString();
                            var codigo = itemCardapio.ProdutoServicoEmpresa.ProdutoServico.CodigoInterno;
                            var codigoBarras = itemCardapio.ProdutoServicoEmpresa.ProdutoServico.To<Produto>().CodigoBarras;
                            var descricao = itemCardapio.DescricaoTela;
                            // The printer comes from the menu item, with the menu's own printer
                            // passed as the argument. If no printer is found, the path and
                            // reference are null and the paper advance is 0.
                            var impressora = itemCardapio.ObterImpressora(cardapio.Impressora)?.Caminho;
                            var pesavel = itemCardapio.ProdutoServicoEmpresa.ProdutoServico.To<Produto>().Pesavel;
                            var avancoPapel = itemCardapio.ObterImpressora(cardapio.Impressora)?.AvancoPapel ?? 0;
                            var impressoraReferencia = itemCardapio.ObterImpressora(cardapio.Impressora)?.Id.ToString();
                            var unidade = itemCardapio.ProdutoServicoEmpresa.ProdutoServico.UnidadeMedida.Sigla;
                            var isUnidade = itemCardapio.ProdutoServicoEmpresa.ProdutoServico.UnidadeMedida.IsUnidade;
                            // The price is the current selling price after applying the configured
                            // default price table to the company product.
                            var preco = itemCardapio.ProdutoServicoEmpresa.SetarTabelaPreco(configuracao.Saida.TabelaPrecoPadrao.ReferenciaObjectId).Preco.PrecoVendaVigente;
                            // Tare falls back to 0 when the company product cannot be seen as a
                            // ProdutoEmpresa.
                            var tara = itemCardapio.ProdutoServicoEmpresa.To<ProdutoEmpresa>()?.Tara ?? 0;
                            return new ProdutoMicroTerminal(produtoServicoEmpresaReferencia, codigo, codigoBarras, descricao, impressora, pesavel, avancoPapel, impressoraReferencia, unidade, isUnidade, preco, tara);
                        }));
                    }
                }
                else
                {
                    // Combines the filters for this company's items and active items, then narrows
                    // the result to the product type.
                    var itens = _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoSpecifications.PorTipoProduto(ProdutoServicoEmpresaSpecifications.AndSpecification(EntityBaseEmpresaSpecification<ProdutoServicoEmpresa>.PorEmpresa(x.IdEmpresa), 
                                                                                  ProdutoServicoEmpresaSpecifications.PorAtivo())));
                    // Only items marked Vendavel are sent to the terminal.
                    produtos.AddRange(
                        itens.Where(i => i.Vendavel)
                             .Select(item =>
                        {
                            var produtoServicoEmpresaReferencia = item.Id.ToString();
                            var codigo = item.ProdutoServico.CodigoInterno;
                            var codigoBarras = item.ProdutoServico.To<Produto>().CodigoBarras;
                            // Non-printable characters are removed from the description here. The
                            // restaurant branch uses DescricaoTela without this step.
                            var descricao = item.ProdutoServico.Descricao.RemoverCaracteresNaoImprimiveis();
                            // In this branch the printer is the one set on the company product
                            // itself. A null printer gives a null path and reference and a paper
                            // advance of 0, as in the menu branch.
                            var impressora = item.Impressora?.Caminho;
                            var pesavel = item.ProdutoServico.To<Produto>().Pesavel;
                            var avancoPapel = item.Impressora?.AvancoPapel ?? 0;
                            var impressoraReferencia = item.Impressora?.Id.ToString();
                            var unidade = item.ProdutoServico.UnidadeMedida.Sigla;
                            var isUnidade = item.ProdutoServico.UnidadeMedida.IsUnidade;
                            // Uses the same default price table rule as the restaurant branch, so
                            // both branches price products the same way.
                            var preco = item.SetarTabelaPreco(configuracao.Saida.TabelaPrecoPadrao.ReferenciaObjectId).Preco.PrecoVendaVigente;
                            var tara = item.To<ProdutoEmpresa>()?.Tara ?? 0;
                            return new ProdutoMicroTerminal(produtoServicoEmpresaReferencia, codigo, codigoBarras, descricao, impressora, pesavel, avancoPapel, impressoraReferencia, unidade, isUnidade, preco, tara);
                        }));
                }

                // An empty list ends the request before the tables and vendors are queried. The
                // message tells the user which source to check: the menus for a restaurant, the
                // products otherwise.
                if (!produtos.Any())
                {
                    var mensagem = empresa.To<Emitente>().RamoAtividade.Tipo == RamoDeAtividade.RESTAURANTE ? "Nenhum cardápio localizado. Verifique o cadastro dos cardápios!" : "Nenhum produto localizado!";
                    Sender.Tell(new ProdutosNaoCadastradosResponse(mensagem), Self);
                    return;
                }

                // Active blocked tables or accounts of this company, sent to the terminal as
                // numbers only.
                var mesas = _mesaContaBloqueadaRepositoryRead.Find(EntityEmpresaSpecification<MesaContaClienteBloqueada>.AtivoPorEmpresa(x.IdEmpresa))
                                                             .Select(b => new MesaContaClienteBloqueadaMicroTerminal(b.Numero));

                // Active vendors. Only people of type Fisica are kept, and each one's Vendedor is
                // cast to Colaborador to read the commission percent. Any vendor that is not a
                // Colaborador would make this cast throw.
                var vendedores = _pessoaRepositoryRead.Find(PessoaSpecifications.AtivoPorVendedor())
                                                      .OfType<Fisica>()
                                                      .Select(pessoa => new VendedorGarcom(pessoa.Id.ToString(), pessoa.Nome, pessoa.Vendedor.CodigoInterno, ((Colaborador)pessoa.Vendedor).PercentualComissao));

                // One response carries the products, the vendors, the blocked tables and the
                // configured maximum number of tables or accounts.
                Sender.Tell(new ObterProdutosMicroTerminalResponse(produtos, vendedores, mesas, configuracao.Saida.NumeroMaximoMesasContasCliente.Valor), Self);
            });

            // ReceiveAsync keeps the actor's mailbox suspended until this handler's task finishes,
            // so orders are saved one at a time.
            ReceiveAsync<SalvarPedidoRequest>(async message =>
            {
                var empresa = _pessoaRepositoryRead.GetById(ObjectId.Parse(message.IdEmpresa));
                // Uses the same activity-type test as the product listing, so an order takes the
                // same path that its product list came from.
                if (empresa.To<Emitente>().RamoAtividade.Tipo == RamoDeAtividade.RESTAURANTE)
                {
                    await ProcessarItensMesaConta(message);
                    return;
                }

                await ProcessarPreVenda(message, empresa);
            });
        }
        /// <summary>
        /// Turns each order line into an ItemMesaConta on the order's table or account number. It
        /// marks each line as already printed and open, then stores the items and their PAF-ECF
        /// records.
        /// </summary>
        private async Task ProcessarItensMesaConta(SalvarPedidoRequest message)
        {
            // Loads all products of the order in one call, so the commission lookup below does not
            // need a query for each line.
            var produtos = await _produtoServicoEmpresaRepositoryRead.AggregateIn(message.Pedido.Itens.Select(item => ObjectId.Parse(item.Produto.Id)));
            // The waiter's commission is the fallback for products without their own commission.
            // It is 0 when the order has no waiter.
            var percentualGarcom = message.Pedido.VendedorGarcom?.PercentualComissao ?? 0;
            // Description, code, price, unit and printer come from the terminal's message rather
            // than from the loaded products. Only the commission depends on the stored product.
            var itens = message.Pedido.Itens
                                           .Select(x => ItemMesaConta.Criar()
                                                                     .ComDescricao(x.Produto.Descricao)
                                                                     .ComCodigo(x.Produto.CodigoInterno)
                                                                     .ComDataHora(System.DateTime.Now)
                                                                     .ComEmpresaReferencia(message.IdEmpresa)
                                                                     .ComGarcomReferencia(message.Pedido.VendedorGarcom?.Id)
                                                                     .ComPercentualComissao(ObterPercentualComissao(produtos, x.Produto.Id, percentualGarcom))
                                                                     .ComImpresso(true)
                                                                     .ComImpressoraReferencia(x.Produto.ImpressoraReferencia)
                                                                     .ComNumeroMesaConta(message.Pedido.Numero)
                                                                     .ComProdutoServicoEmpresaReferencia(x.Produto.Id)
                                                                     .ComQuantidade(x.Quantidade)
                                                                     .ComSituacaoMesaConta(SituacaoMesaConta.Aberta)
                                                                     .ComValorUnitario(x.Produto.Preco)
                                                                     .ComUnidade(x.Produto.Unidade)
                                                                     .ComGeradoItemPedido(false)
                                                                     .Build())
                                                                     .ToListEmptyWhenNull();
            // The items are written first and the PAF-ECF records are saved from the same list
            // afterwards, so the records match exactly what was stored.
            await _itemMesaContaRepositoryWrite.UpdateAsync(itens);
            await _registroPafEcfRepositoryWrite.SalvarRegistrosS(itens);
        }
        /// <summary>
        /// Chooses the commission for one order line. A positive product commission wins, otherwise
        /// the waiter's percent is used. Example: product 5 and waiter 10 gives 5, while product 0
        /// or a product not found gives 0 and then returns 10.
        /// </summary>
        private static decimal ObterPercentualComissao(IEnumerable<ProdutoServicoEmpresa> produtos, string produtoReferencia, decimal percentualGarcom)
        {
            // Searches by the id's string form on every call, so the work grows with order lines
            // times loaded products.
            var percentualComissao = produtos.ToListEmptyWhenNull().FirstOrDefault(x => x.Id.ToString().Equals(produtoReferencia))?.PercentualComissao ?? 0;
            return percentualComissao <= 0 ? percentualGarcom : percentualComissao;
        }
        /// <summary>
        /// Builds a pre-sale movement for the consumer customer from the order lines. If an open
        /// point-of-sale movement with the same number already exists, the new items are added to
        /// it.
        /// </summary>
        private async Task ProcessarPreVenda(SalvarPedidoRequest message, Pessoa empresa)
        {
            // The default consumer is found by the id of a freshly created Consumidor and then
            // loaded from the repository, and its history snapshot becomes the recipient of every
            // item.
            var clienteConsumidor = _pessoaRepositoryRead.GetById(Consumidor.Criar().Id).ObterPessoaHistorico();
            var empresaHistorico = empresa.ObterPessoaHistorico();
            // The vendor snapshot is loaded only when the order names a vendor. Otherwise the
            // items and the movement carry a null vendor.
            var vendedorHistorico = message.Pedido.VendedorGarcom != null ? _pessoaRepositoryRead.GetById(ObjectId.Parse(message.Pedido.VendedorGarcom.Id)).ObterPessoaHistorico() : null;
            // One batch load for all of the order's products, matched to each line by id below.
            var produtos = await _produtoServicoEmpresaRepositoryRead.AggregateIn(message.Pedido.Itens.Select(item => ObjectId.Parse(item.Produto.Id)));
            var itens = message.Pedido.Itens.Select(item =>
            {
                // Each order line must refer to one of the loaded products. The code reads
                // produtoServicoEmpresa right away, with no null check.
                var produtoServicoEmpresa = produtos.FirstOrDefault(p => p.Id.ToString().Equals(item.Produto.Id));
                var produtoServicoProxy = produtoServicoEmpresa.ProdutoServico.ProdutoServicoProxy;

                // The state tax percent and the IBS/CBS percent each come from the
                // ObterPercentualNaoContribuinte call on that product's taxation.
                var tributacaoProduto = produtoServicoEmpresa.To<ProdutoEmpresa>().TributacaoEstadual.ObterPercentualNaoContribuinte();

                PercentualReformaTributaria percentualReformaTributaria = produtoServicoEmpresa.To<ProdutoEmpresa>().TributacaoIbsCbs.ObterPercentualNaoContribuinte();

                // The code is null when the tax rule does not ask for it to be sent. Otherwise the
                // rule's own code is used if it is not empty, or else the product's code. Example:
                // rule code "X1" gives "X1", and an empty rule code with product code "Y2" gives
                // "Y2".
                var codigoBeneficioFiscalUf = tributacaoProduto.EnviarCodigoBeneficioFiscal ? 
                                              !string.IsNullOrEmpty(tributacaoProduto.CodigoBeneficioFiscalUf) ? 
                                              tributacaoProduto.CodigoBeneficioFiscalUf.ToStringEmptyWhenNull() : 
                                              produtoServicoEmpresa.To<ProdutoEmpresa>()?.CodigoBeneficioFiscalUf.ToStringEmptyWhenNull() : null;

                // Builds one outgoing item (not an entry) with 3 decimals for quantity and 2 for
                // unit price. The unit price is the one the terminal sent, and stock is created
                // for the ordered quantity.
                return ItemDocumentoAuxiliarFactory.Init()
                                                    .SetarCalculadoPeloSistema(true)
                                                    .SetarMovimentoEntrada(false)
                                                    .SetarProdutoServicoEmpresaReferencia(produtoServicoEmpresa.Id)
                                                    .SetarProdutoServico(ProdutoServicoHistoricoFactory.Init()
                                                                                                        .SetarTipoProdutoServico(produtoServicoProxy.TipoProdutoServico)
                                                                                                        .SetarProdutoServicoReferencia(produtoServicoProxy.Id)
                                                                                                        .SetarDescricao(produtoServicoProxy.Descricao)
                                                                                                        .SetarCodigoInterno(produtoServicoProxy.CodigoInterno)
                                                                                                        .SetarUnidadeMedida(UnidadeMedidaHistorico.ComUnidadeMedida(produtoServicoEmpresa.ProdutoServico.UnidadeMedida))
                                                                                                        .SetarUnidadeMedidaTributavel(produtoServicoEmpresa.ProdutoServico.UnidadeMedidaTributavel.IsNull()? null : UnidadeMedidaHistorico.ComUnidadeMedida(produtoServicoEmpresa.ProdutoServico.UnidadeMedidaTributavel))
                                                                                                        .SetarFatorUnidadeMedidaTributavel(produtoServicoEmpresa.ProdutoServico.FatorUnidadeMedidaTributavel)
                                                                                                        .SetarCodigoBarras(produtoServicoProxy.CodigoBarras)
                                                                                                        .SetarCodigoAtividade(produtoServicoProxy.CodigoAtividade)
                                                                                                        .SetarDesdobroNacionalCodigoAtividade(produtoServicoProxy.DesdobroNacionalCodigoAtividade)
                                                                                                        .SetarVasilhameReferencia(produtoServicoEmpresa.To<ProdutoEmpresa>()?.VasilhameReferencia.ToStringEmptyWhenNull())
                                                                                                        .SetarIndicadorOperacaoIbsCbs(produtoServicoProxy.IndicadorOperacaoIbsCbs)
                                                                                                        .SetarCnae(produtoServicoProxy.Cnae)
                                                                                                        .SetarCfps(produtoServicoProxy.Cfps)
                                                                                                        .SetarCbo(produtoServicoProxy.Cbo)
                                                                                                        .SetarServicoPrestadoEmViaPublica(produtoServicoProxy.ServicoPrestadoEmViaPublica)
                                                                                                        .SetarCodigoAnp(produtoServicoProxy.CodigoAnp)
                                                                                                        .SetarPercentualComissao(produtoServicoEmpresa.PercentualComissao)
                                                                                                        .SetarIAT(produtoServicoEmpresa.ProdutoServico.IndicadorArredondamentoTruncamento)
                                                                                                        .SetarIPPT(produtoServicoEmpresa.ProdutoServico.IndicadorProducaoPropriaTerceiro)
                                                                                                        .SetarCodigoContabil(produtoServicoEmpresa.ProdutoServico.CodigoContabil)
                                                                                                        .SetarCodigoContabilEntrada(produtoServicoEmpresa.ProdutoServico.CodigoContabilEntrada)
                                                                                                        .SetarLocalizacao(produtoServicoEmpresa.To<ProdutoEmpresa>()?.Localizacao)
                                                                                                        .SetarMarca(produtoServicoEmpresa.To<ProdutoEmpresa>().Produto.Marca)
                                                                                                        .SetarPrecoMaximoConsumidor(produtoServicoProxy.PrecoMaximoConsumidor)
                                                                                                        .SetarMotivoIsencaoAnvisa(produtoServicoProxy.MotivoIsencaoAnvisa)
                                                                                                        .Criar())
                                                    .SetarEstoque(produtoServicoEmpresa.To<ProdutoEmpresa>().Estoque.Criar(item.Quantidade))
                                                    .SetarDecimaisQuantidade(3)
                                                    .SetarPrecoUnitario(item.Produto.Preco)
                                                    .SetarDecimaisPrecoUnitario(2)
                                                    .SetarDataHora(System.DateTime.Now)
                                                    .SetarNCMNBS(produtoServicoEmpresa.NcmNbs)
                                                    .SetarEmpresa(empresaHistorico)
                                                    .SetarDestinatario(clienteConsumidor)
                                                    .SetarVendedor(vendedorHistorico)
                                                    .SetarOperacaoFiscal(tributacaoProduto.OperacaoFiscal)
                                                    .SetarIpi(produtoServicoEmpresa.TributacaoFederal.TributacaoIpi.IpiSaida)
                                                    .SetarPercentual(tributacaoProduto)
                                                    .SetarPercentualReformaTributaria(percentualReformaTributaria)
                                                    .SetarPis(produtoServicoEmpresa.TributacaoFederal.TributacaoPisCofins.PISSaida)
                                                    .SetarCofins(produtoServicoEmpresa.TributacaoFederal.TributacaoPisCofins.COFINSSaida)
                                                    .SetarCodigoEspecificadorSubstituicaoTributaria(produtoServicoEmpresa.To<ProdutoEmpresa>().CodigoEspecificadorSubstituicaoTributaria)
                                                    .SetarCodigoBeneficioFiscalUf(codigoBeneficioFiscalUf)
                                                    .Criar();
            }).ToList();
            // Wraps the items in a PREVENDA movement numbered by the order. With no vendor, the
            // user name falls back to the fixed text. IsPaf is true when the company's point of
            // sale has at least one ECF.
            var movimentacao = FluentFactory<MovimentacaoFactory>.Init()
                                                                 .AdicionarItens(itens.ToArray())
                                                                 .SetarTipo(TipoMovimentacao.PREVENDA)
                                                                 .SetarNumero(message.Pedido.Numero)
                                                                 .SetarDataHoraEmissao(System.DateTime.Now)
                                                                 .SetarEmpresa(empresaHistorico)
                                                                 .SetarPessoa(clienteConsumidor)
                                                                 .SetarNomeUsuario(message.Pedido.VendedorGarcom?.Nome ?? "Criado pelo Microterminal")
                                                                 .SetarIsPaf(empresa.To<Emitente>().PontoDeVenda.Ecfs.Any())
                                                                 .Criar();

            // Looks for an open point-of-sale movement with the same number, so repeated orders
            // for one number build up on a single pre-sale.
            var movimentacaoExistente = _movimentacaoRepositoryRead.FindOne(MovimentacaoSpecification.PorOrigemSituacaoNumero(OrigemHistorico.PONTO_DE_VENDA, SituacaoOperacaoHistorico.EMABERTO, movimentacao.Numero));
            // When none exists, the new movement becomes the one to save. Example: a first order
            // 12 creates the movement, and a second order 12 only adds its items to it.
            if (movimentacaoExistente.IsNull())
            {
                movimentacaoExistente = movimentacao;
            }
            else
            {
                movimentacaoExistente.AdicionarItens(movimentacao.Itens);
            }
            // Saves either the new movement or the existing one with the added items. This write
            // is synchronous, unlike the awaited writes in the restaurant path.
            _movimentacaoRepositoryWrite.Update(movimentacaoExistente);
        }
    }
}
