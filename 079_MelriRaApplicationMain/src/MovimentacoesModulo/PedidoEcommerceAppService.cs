/*
 * Turns e-commerce orders into outgoing sales movements and answers queries about them.
 * ObterXmlNFe follows an order number to its movement, then to the movement that references it,
 * and reads that one's authorized XML by access key. ObterDto projects an order into a DTO and
 * fills each item's code and description from the company's products, adding the grade column and
 * row when the item names them. CriarMovimentacaoDto rejects orders that already have a live DAV,
 * then finds or registers the customer and loads company data. Morfar then builds the items, the
 * single-installment receipt and the movement, which is added to the repository. Item lookup
 * problems are passed back as a message instead of failing the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Ecommerces;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Ecommerce;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Generos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Setores;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Model.Prioridades;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Classes;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public class PedidoEcommerceAppService : IPedidoEcommerceAppService
    {
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IPessoaRepositoryWrite _pessoaRepositoryWrite;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;

        /// <summary>
        /// Read repositories serve lookups only; the write repositories register new customers, add
        /// the built movement and hand out the next DAV sequence number.
        /// </summary>
        public PedidoEcommerceAppService(IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead, IMovimentacaoRepositoryRead movimentacaoRepositoryRead, IPessoaRepositoryRead pessoaRepositoryRead, IPessoaRepositoryWrite pessoaRepositoryWrite, IConfiguracaoRepositoryRead configuracaoRepositoryRead, IContaRepositoryRead contaRepositoryRead, IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead,
            IRepositoryTreeRead<CentroCusto> centroCustoRepositoryRead, IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite, ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite)
        {
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _pessoaRepositoryWrite = pessoaRepositoryWrite;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
            _planoContaRepositoryRead = planoContaRepositoryRead;
            _centroCustoRepositoryRead = centroCustoRepositoryRead;
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
        }

        public async Task<string> ObterXmlNFe(string numeroPedido)
        {
            // The lookups are synchronous, so they run inside a started task to keep the method
            // awaitable.
            return await Task.Factory.StartNew(() =>
            {
                Movimentacao movimentacao = _movimentacaoRepositoryRead.FindOne(MovimentacaoSpecification.PorNumeroPedidoEcommerce(numeroPedido));
                // No movement for this order number yields an empty string rather than an error,
                // so callers test for empty instead of catching.
                if (movimentacao.IsNull())
                {
                    return string.Empty;
                }

                // The XML is not read from the order's own movement but from the movement that
                // references it; when none exists yet, there is nothing authorized to return.
                Movimentacao movimentacaoManifestada = _movimentacaoRepositoryRead.FindOne(MovimentacaoSpecification.PorMovimentacaoReferenciada(movimentacao.Id));
                if (movimentacaoManifestada.IsNull())
                {
                    return string.Empty;
                }

                // The cast requires the referencing movement's company history to be a
                // JuridicaHistorico, whose CNPJ selects where GeradorArquivos reads; the file
                // itself is located by the movement's access key.
                string xmlMovimentacao = new GeradorArquivos(((JuridicaHistorico)movimentacaoManifestada.Empresa).Cnpj).ObterXmlPastaAutorizado(movimentacaoManifestada.ObterChaveAcesso());

                return xmlMovimentacao.ToStringEmptyWhenNull();
            });
        }

        public async Task<PedidoEcommerceDto> ObterDto(PedidoEcommerce pedido, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                // Products are fetched in one batch for all item ids, not one query per item.
                IEnumerable<string> idSistemasProdutosPedido = pedido.items.Select(x => x.id_sistema_produto);

                IEnumerable<ProdutoServicoEmpresa> produtosEmpresa = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, idSistemasProdutosPedido.Select(id => id.TryParseReferencia()), usuarioIdentity);

                PedidoEcommerceDto pedidoEcommerceDto = PedidoEcommerceProjection.ProjectedAsDto(pedido);

                foreach (ItemPedidoEcommerceDto item in pedidoEcommerceDto.Itens)
                {
                    // Matching compares the product id rendered as text with the item's raw id
                    // string, so an id that TryParseReferencia would normalize differently will
                    // not match here.
                    ProdutoServicoEmpresa produtoServicoEmpresa = produtosEmpresa.FirstOrDefault(x => x.Id.ToString().Equals(item.IdSistemaProduto));
                    ProdutoServico produtoServico = produtoServicoEmpresa?.ProdutoServico;

                    // An unknown product still yields an item: empty internal code and a
                    // placeholder description, so the order can be shown with gaps marked.
                    item.CodigoInterno = produtoServico?.CodigoInterno ?? String.Empty;
                    item.Descricao = produtoServico?.Descricao ?? "[Produto não encontrado]";

                    // Only a ProdutoEmpresa whose stock is an EstoqueGrade gets the grade suffix;
                    // any other product keeps the plain description.
                    produtoServicoEmpresa.ToDo<ProdutoEmpresa>(produtoEmpresa =>
                    {
                        produtoEmpresa.Estoque.ToDo<EstoqueGrade>(grade =>
                        {
                            var gradeLinhaId = item.GradeLinhaReferencia;
                            var gradeColunaId = item.GradeColunaReferencia;

                            // Both grade references are required; with either one missing the
                            // description is left as is.
                            if (string.IsNullOrEmpty(gradeLinhaId) || string.IsNullOrEmpty(gradeColunaId))
                            {
                                return;
                            }

                            // Only the column's description is kept from this lookup, because the
                            // next search matches columns by description, not by id.
                            var coluna = grade.Lista.OfType<ItemEstoqueGrade>().FirstOrDefault(itemGrade => itemGrade.Coluna.Id == gradeColunaId.TryParseReferencia())?.Coluna;

                            if (coluna.IsNull())
                            {
                                return;
                            }

                            // The cell is the first grade item whose column has the same
                            // description as the referenced column and whose row has the
                            // referenced row id, so any column sharing that description is
                            // accepted.
                            ItemEstoqueGrade itemEstoqueGrade = grade.Lista.OfType<ItemEstoqueGrade>().FirstOrDefault(itemGrade => itemGrade.Coluna.Descricao == coluna.Descricao && itemGrade.Linha.Id == gradeLinhaId.TryParseReferencia());

                            if (itemEstoqueGrade.IsNull())
                            {
                                return;
                            }

                            // For example, a description of "Camiseta" with column "Azul" and row
                            // "M" becomes "Camiseta - Azul - M".
                            item.Descricao +=
                                $" - {itemEstoqueGrade.Coluna.Descricao} - {itemEstoqueGrade.Linha.Descricao}";
                        });
                    });
                }

                return pedidoEcommerceDto;
            });
        }

        public async Task<RetornoMovimentacaoDto> CriarMovimentacaoDto(PedidoEcommerceDto pedidoEcommerceDto, IUsuarioIdentity usuarioIdentity)
        {
            // The duplicate check runs first, so a repeated order throws before any customer is
            // registered or sequence number taken.
            VerificarExistenciaDavParaNumeroPedidoEcommerce(pedidoEcommerceDto);

            var mensagem = string.Empty;

            // ObterPessoa may add a new customer through the write repository; that happens before
            // the movement is built and added.
            Pessoa pessoa = ObterPessoa(pedidoEcommerceDto, usuarioIdentity);

            Pessoa empresa = _pessoaRepositoryRead.GetById(usuarioIdentity.IdEmpresa.TryParseReferencia());

            Configuracao configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa);
            
            // Products are loaded as aggregates for every item id, including ids that will not be
            // found; those are reported through the message built by CriarItens.
            var produtosEmpresa = await _produtoServicoEmpresaRepositoryRead.AggregateIn(pedidoEcommerceDto.Itens.Select(x => x.IdSistemaProduto.TryParseReferencia()));

            var conta = _contaRepositoryRead.ObterContaLivroCaixa();
            // The chart-of-accounts entry and the cost center come from the company
            // configuration's default references and are shared by the single installment.
            var planoConta = _planoContaRepositoryRead.GetByCodigoUnico(configuracao.Financeiro.PlanoContaSaidaPadrao.Referencia);
            var centroCusto = _centroCustoRepositoryRead.GetByCodigoUnico(configuracao.Financeiro.CentroCustoEntradaPadrao.Referencia);

            // The number is passed as a delegate so the sequence is consumed only while the
            // movement is assembled, after items and receipt are built; an exception in those
            // steps leaves the sequence untouched.
            Movimentacao movimentacao = Morfar(pedidoEcommerceDto, pessoa, empresa, configuracao, produtosEmpresa, conta, planoConta, centroCusto, usuarioIdentity.NomeUsuario, ref mensagem, () => _sequenciaMovimentacaoRepositoryWrite.Proximo(configuracao.Saida.SequenciaMovimentacaoDav.ReferenciaObjectId));

            // The movement is added even when some items were skipped; the caller learns about
            // them only from Mensagem.
            _movimentacaoRepositoryWrite.Add(movimentacao);
            
            return new RetornoMovimentacaoDto()
            {
                Mensagem = mensagem.ToStringEmptyWhenNull(),
                MovimentacaoDto = MovimentacaoProjection.ProjectedAsDto(movimentacao)
            };

        }

        /// <summary>
        /// Assembles the movement from already loaded data; its only repository access is the
        /// obterNumero delegate. It appends item warnings to mensagem.
        /// </summary>
        private Movimentacao Morfar(PedidoEcommerceDto pedidoEcommerceDto, Pessoa pessoa, Pessoa empresa, Configuracao configuracao, IEnumerable<ProdutoServicoEmpresa> produtosEmpresa, Conta conta,
            PlanoConta planoConta, CentroCusto centroCusto, string nomeUsuario, ref string mensagem, Func<long> obterNumero)
        {
            // A separate local receives the item messages so CriarItens can report through its own
            // ref without touching the caller's text.
            var mensagemProduto = string.Empty;
            
            List<IItem> itens = CriarItens(pedidoEcommerceDto, pessoa, empresa, configuracao, produtosEmpresa, ref mensagemProduto);

            mensagem += mensagemProduto;

            // Each optional block carries its own trailing newline and becomes empty when its
            // source is empty, so no blank lines appear in the note.
            string textoEntregarPara = string.IsNullOrEmpty(pedidoEcommerceDto.EnderecoEntrega.Nome) ? string.Empty : $"Destinatário: {pedidoEcommerceDto.EnderecoEntrega.Nome} {pedidoEcommerceDto.EnderecoEntrega.Notas}\n";
            string textoObservacao = string.IsNullOrEmpty(pedidoEcommerceDto.Observacao) ? string.Empty : $"{pedidoEcommerceDto.Observacao}\n";
            // Change is appended only when positive, formatted as two-decimal currency under the
            // current culture, on the same line as the payment method.
            string textoTroco = pedidoEcommerceDto.Troco > 0 ?  $" Troco para {pedidoEcommerceDto.Troco:c2}" : string.Empty;
            string textoCupomDesconto = string.IsNullOrEmpty(pedidoEcommerceDto.CupomDesconto) ? string.Empty : $"Cupom de desconto: {pedidoEcommerceDto.CupomDesconto} Percentual desconto: {pedidoEcommerceDto.PercentualCupomDesconto}%\n";

            // For order 123 paid "Dinheiro" with change 50 and no other optional data, the note
            // reads "Pedido: 123", then "Forma de pagamento: Dinheiro Troco para " with the
            // amount, then "Forma de envio: " with the shipping description, on separate lines.
            string observacao = $"Pedido: {pedidoEcommerceDto.Numero}\n" +
                                $"Forma de pagamento: {pedidoEcommerceDto.Pagamento.ToText}{textoTroco}\n" +
                                $"{textoEntregarPara}" +
                                $"{textoObservacao}" +
                                $"{textoCupomDesconto}" +
                                $"Forma de envio: {pedidoEcommerceDto.EnvioDescricao}";

            // A customer classified as Contribuinte gets the normal operation indicator; every
            // other classification is treated as final consumer.
            IndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal = pessoa.Classificacao is Contribuinte ? IndicadoresOperacaoConsumidorFinal.ObterNormal() : IndicadoresOperacaoConsumidorFinal.ObterConsumidorFinal();

            // A shipping value of zero or less means no freight; a positive value is carried into
            // the PorContaDestinatarioRemetente freight modality.
            ModalidadeFrete modalidadeFrete = pedidoEcommerceDto.EnvioValor <= 0 ? new SemFrete() : (ModalidadeFrete)new PorContaDestinatarioRemetente(pedidoEcommerceDto.EnvioValor);

            IPagamentoRecebimento recebimento = CriarRecebimento(pedidoEcommerceDto, pessoa, empresa, configuracao, conta, planoConta, centroCusto, nomeUsuario);

            // The interest amount from the order's payment is recorded as other expenses, and the
            // order's discount as total applied discount. The forecast date is one day after
            // emission.
            return MovimentacaoFactory.Init().SetarIndicadorOperacaoConsumidorFinal(indicadorOperacaoConsumidorFinal).SetarIndicadorPresencaComprador(new OperacaoNaoPresencialPelaInternet()).SetarDataHoraEmissao(DateTime.Now).SetarPessoa(pessoa.ObterPessoaHistorico()).SetarEmpresa(empresa.ObterPessoaHistorico()).AdicionarItens(itens.ToArray()).SetarNomeUsuario(nomeUsuario).SetarModalidadeFrete(modalidadeFrete).SetarObservacao(observacao).SetarDataHoraPrevisao(DateTime.Now.AddDays(1)).SetarPagamentoRecebimento(recebimento).SetarPrioridade(PrioridadeFactory.Init().Criar(2)).SetarTipo(TipoMovimentacao.Saida).SetarNumero(obterNumero()).SetarNumeroPedidoEcommerce(pedidoEcommerceDto.Numero).SetarTotalDescontoAplicado(pedidoEcommerceDto.Desconto).SetarTotalOutrasDespesas(pedidoEcommerceDto.Pagamento.Juros).Criar();
        }

        /// <summary>
        /// Builds a receipt with exactly one installment for the order total, due and issued today.
        /// Interest and fine both take their grace days from the same configuration value,
        /// DiasCarenciaJuroMulta.
        /// </summary>
        private IPagamentoRecebimento CriarRecebimento(PedidoEcommerceDto pedidoEcommerceDto, Pessoa pessoa, Pessoa empresa, Configuracao configuracao, Conta conta, PlanoConta planoConta, CentroCusto centroCusto, string nomeUsuario)
        {
            return PagamentoRecebimentoFactory.Init().SetarParcelas(new List<Parcela>()
                    {
                        ParcelaFactory.Init().SetarOrdem(1).SetarCentroCusto(centroCusto).SetarDescricao("Gerado pelo sistema").SetarConta(conta).SetarEspeciePagamento(ObterEspeciePagamento(pedidoEcommerceDto.FormaPagamento)).SetarNomeUsuario(nomeUsuario).SetarVencimento(DateTime.Today).SetarPlanoConta(planoConta).SetarDataEmissao(DateTime.Today).SetarEmpresa(empresa).SetarPessoa(pessoa).SetarValor(pedidoEcommerceDto.TotalPedido).SetarJuro(JuroFactory.Init().SetarDiasCarencia(configuracao.Financeiro.DiasCarenciaJuroMulta.Valor).SetarPercentual(configuracao.Financeiro.PercentualJuro.Valor).SetarTipo(configuracao.Financeiro.TipoCalculoJuro.Valor).Criar()).SetarMulta(MultaFactory.Init().SetarPercentual(configuracao.Financeiro.PercentualMulta.Valor).SetarDiasCarencia(configuracao.Financeiro.DiasCarenciaJuroMulta.Valor).Criar()).Criar()
                    }).Criar();
        }

        /// <summary>
        /// Builds one item per order line whose product is found as a ProdutoEmpresa. Lines without
        /// a product are dropped and named in mensagemProduto.
        /// </summary>
        private static List<IItem> CriarItens(PedidoEcommerceDto pedidoEcommerceDto, Pessoa pessoa, Pessoa empresa, Configuracao configuracao, IEnumerable<ProdutoServicoEmpresa> produtosEmpresa,
            ref string mensagemProduto)
        {
            // A ref parameter cannot be captured by a lambda, so messages collect in this local
            // and are copied to mensagemProduto afterwards.
            var mensagemItens = string.Empty;

            List<IItem> itens = pedidoEcommerceDto.Itens.Select(itemPedidoEcommerceDto =>
            {
                // The as cast makes a product that exists but is not a ProdutoEmpresa count as not
                // found too.
                var produtoEmpresa = produtosEmpresa.FirstOrDefault(x => x.Id.Equals(itemPedidoEcommerceDto.IdSistemaProduto.TryParseReferencia())) as ProdutoEmpresa;

                if (produtoEmpresa.IsNull())
                {
                    mensagemItens += $"Produto {itemPedidoEcommerceDto.IdSistemaProduto} não localizado!\n";
                    // Returning null marks the line for removal by the Where below, so one missing
                    // product does not stop the others.
                    return null;
                }
                
                // Both state and IBS/CBS percentages are chosen by the UF of the customer's
                // principal national address, the foreign flag and the classification.
                Percentual percentual = produtoEmpresa.TributacaoEstadual.ObterPercentual(pessoa.Carteira.EnderecoPrincipalNacional.Municipio.Uf, pessoa.IsEstrangeiro, pessoa.Classificacao, true);

                PercentualReformaTributaria percentualReformaTributaria = produtoEmpresa.TributacaoIbsCbs.ObterPercentual(pessoa.Carteira.EnderecoPrincipalNacional.Municipio.Uf, pessoa.IsEstrangeiro, pessoa.Classificacao, true);
                
                // Default stock holds the product's stock id and the ordered quantity; it is used
                // whenever the grade cell cannot be resolved.
                EstoqueDto estoquePrincipalDto = new EstoqueDto()
                {
                    Id = produtoEmpresa.Estoque.Id.ToStringEmptyWhenDefault(),
                    Quantidade = itemPedidoEcommerceDto.Quantidade
                };

                Estoque estoque = EstoqueProjection.Morfar(estoquePrincipalDto);

                produtoEmpresa.Estoque.ToDo<EstoqueGrade>(grade =>
                {
                    var gradeLinhaId = itemPedidoEcommerceDto.GradeLinhaReferencia;
                    var gradeColunaId = itemPedidoEcommerceDto.GradeColunaReferencia;

                    // The grade lookup mirrors ObterDto: both references required, column found by
                    // id, cell matched by column description and row id.
                    if (string.IsNullOrEmpty(gradeLinhaId) || string.IsNullOrEmpty(gradeColunaId))
                    {
                        return;
                    }

                    var coluna = grade.Lista.OfType<ItemEstoqueGrade>().FirstOrDefault(item => item.Coluna.Id == gradeColunaId.TryParseReferencia())?.Coluna;

                    if (coluna.IsNull())
                    {
                        return;
                    }

                    ItemEstoqueGrade itemEstoqueGrade = grade.Lista.OfType<ItemEstoqueGrade>().FirstOrDefault(item => item.Coluna.Descricao == coluna.Descricao && item.Linha.Id == gradeLinhaId.TryParseReferencia());

                    if (itemEstoqueGrade.IsNull())
                    {
                        return;
                    }

                    // When the cell is found, the default stock is replaced by a grade stock
                    // holding just that cell, with its barcode, column, row and id, and the
                    // ordered quantity.
                    estoque = grade.Criar(new List<ItemEstoque>() { new ItemEstoqueGrade(itemEstoqueGrade.CodigoBarras, itemEstoqueGrade.Coluna, itemEstoqueGrade.Linha, itemPedidoEcommerceDto.Quantidade, itemEstoqueGrade.Id) });
                });

                // Prices come from the order line, while decimals for quantity and unit price come
                // from the company configuration. Fiscal operation, IPI, PIS and COFINS come from
                // the product's tax data and the percentage picked above.
                return ItemDocumentoAuxiliarFactory.Init().SetarCalculadoPeloSistema(true).SetarEstoque(estoque).SetarDecimaisQuantidade(configuracao.Geral.CasasDecimaisQuantidade.Valor).SetarPrecoUnitario(itemPedidoEcommerceDto.Preco).SetarDecimaisPrecoUnitario(configuracao.Geral.CasasDecimaisValorUnitario.Valor).SetarDataHora(DateTime.Today).SetarProdutoServico(produtoEmpresa.ProdutoServico.MorfarProdutoServicoHistorico(produtoEmpresa.PercentualComissao, produtoEmpresa.Produto?.Marca, produtoEmpresa.Produto.UnidadeMedida, null, produtoEmpresa.Localizacao)).SetarProdutoServicoEmpresaReferencia(produtoEmpresa.Id).SetarNCMNBS(produtoEmpresa.NcmNbs).SetarEmpresa(empresa.ObterPessoaHistorico()).SetarDestinatario(pessoa.ObterPessoaHistorico()).SetarOperacaoFiscal(percentual.OperacaoFiscal).SetarIpi(produtoEmpresa.TributacaoFederal.TributacaoIpi.IpiSaida).SetarPercentual(percentual).SetarPercentualReformaTributaria(percentualReformaTributaria).SetarPis(produtoEmpresa.TributacaoFederal.TributacaoPisCofins.PISSaida).SetarCofins(produtoEmpresa.TributacaoFederal.TributacaoPisCofins.COFINSSaida).SetarCodigoEspecificadorSubstituicaoTributaria(produtoEmpresa.CodigoEspecificadorSubstituicaoTributaria).SetarLimiteDesconto(produtoEmpresa.LimiteDesconto).SetarPesoBruto(produtoEmpresa.Produto.PesoBruto).SetarPesoLiquido(produtoEmpresa.Produto.PesoLiquido).Criar();
            }).Where(x => x.IsNotNull()).ToListEmptyWhenNull();

            // mensagemItens is filled as the lambda runs, so it is copied only after the list has
            // been built.
            mensagemProduto += mensagemItens;

            return itens;
        }
        
        /// <summary>
        /// Matches the first whitespace-separated word of each payment species description against
        /// formaPagamento, case-sensitively. For example, a description "Cartao Credito" matches
        /// "Cartao". With no match, the species with code 1 is used.
        /// </summary>
        private EspeciePagamento ObterEspeciePagamento(string formaPagamento)
        {
            return ValueObjectService<EspeciePagamento, EspeciePagamentoValueObjectRepository>.ObterTodos().FirstOrDefault(x => x.Descricao.Split()[0].ToStringEmptyWhenNull().Equals(formaPagamento)) ?? EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(1);
        }

        private void VerificarExistenciaDavParaNumeroPedidoEcommerce(PedidoEcommerceDto pedidoEcommerceDto)
        {
            // Every movement for the order number counts, whatever its situation.
            IEnumerable<Movimentacao> davs = _movimentacaoRepositoryRead.Find(MovimentacaoSpecification.PorNumeroPedidoEcommerce(pedidoEcommerceDto.Numero));

            // Only movements in the Inutilizado situation allow the order to be imported again;
            // any other situation blocks it.
            if (davs.Any(dav => dav.Situacao is not Inutilizado))
            {
                // The error lists all movements for the order, including those in the Inutilizado
                // situation, oldest inclusion first, each number formatted by ToStringLeftZero
                // with 9.
                var numerosDaves = string.Join(", ", davs.OrderBy(x => x.DataInclusao).Select(x => $"\nNúmero do DAV: {x.Numero.ToStringLeftZero(9)} - Situação: {x.Situacao.Descricao}"));
                throw new Exception($"Já existe DAV para este pedido!{numerosDaves}");
            }
        }

        private Pessoa ObterPessoa(PedidoEcommerceDto pedidoEcommerceDto, IUsuarioIdentity usuarioIdentity)
        {
            // TipoCadastro "F" searches by CPF; any other value searches by CNPJ.
            ISpecification<Pessoa> specification = pedidoEcommerceDto.Cliente.TipoCadastro.Equals("F") ? PessoaSpecifications.PorCpf(pedidoEcommerceDto.Cliente.Cpf) : PessoaSpecifications.PorCnpj(pedidoEcommerceDto.Cliente.Cnpj);

            // The document search is ORed with the e-mail, so a person sharing only the e-mail is
            // reused. With several matches, the first returned by the repository wins.
            IEnumerable<Pessoa> clientes = _pessoaRepositoryRead.Find(PessoaSpecifications.Or(specification, PessoaSpecifications.PorEmail(pedidoEcommerceDto.Cliente.Email)));
            if (clientes.Any())
            {
                return clientes.FirstOrDefault();
            }
            return CriarPessoa(pedidoEcommerceDto, usuarioIdentity);
        }

        /// <summary>
        /// Registers a customer from the order's client and delivery data and adds it through the
        /// write repository before returning it.
        /// </summary>
        private Pessoa CriarPessoa(PedidoEcommerceDto pedidoEcommerceDto, IUsuarioIdentity usuarioIdentity)
        {
            // For "F" the name is Nome and there is no fantasy name; otherwise RazaoSocial is the
            // name and Nome the fantasy name. Classification is 1 when InformacaoTributaria
            // contains "C", else 6. Sex is tested for "F" before "M", and anything else gives
            // Nenhum.
            PessoaFactory factory = PessoaFactory.Init().SetarCliente(ClienteFactory.Init().Criar()).SetarNome(pedidoEcommerceDto.Cliente.TipoCadastro.Equals("F") ? pedidoEcommerceDto.Cliente.Nome : pedidoEcommerceDto.Cliente.RazaoSocial).SetarNomeFantasia(pedidoEcommerceDto.Cliente.TipoCadastro.Equals("F") ? string.Empty : pedidoEcommerceDto.Cliente.Nome).SetarNomeResponsavel(pedidoEcommerceDto.Cliente.Responsavel).SetarClassificacao(pedidoEcommerceDto.Cliente.InformacaoTributaria.Contains("C") ? 1 : 6).SetarGenero(pedidoEcommerceDto.Cliente.Sexo.Contains("F") ? new Feminino() : (pedidoEcommerceDto.Cliente.Sexo.Contains("M") ? new Masculino() : (Genero)new Nenhum())).SetarCNPJ(pedidoEcommerceDto.Cliente.Cnpj).SetarCPF(pedidoEcommerceDto.Cliente.Cpf).SetarRG(string.IsNullOrEmpty(pedidoEcommerceDto.Cliente.Rg) ? null : RGFactory.Init().SetarNumero(pedidoEcommerceDto.Cliente.Rg).Criar()).SetarDataNascimento(pedidoEcommerceDto.Cliente.DataNascimento).SetarObservacao("Cadastro realizado através da importação do pedido do e-commerce");

            Endereco endereco;

            // Without a delivery CEP, the new customer's principal address is the company's own
            // principal address.
            if (string.IsNullOrEmpty(pedidoEcommerceDto.EnderecoEntrega.Cep))
            {
                endereco = _pessoaRepositoryRead.GetById(usuarioIdentity.IdEmpresa.TryParseReferencia()).Carteira.EnderecoPrincipal;
            }
            else
            {
                // A delivery reference is appended to the complement after " - Referência: ", and
                // the municipality is resolved from its name and UF.
                endereco = EnderecoFactory.Init().SetarCep(pedidoEcommerceDto.EnderecoEntrega.Cep).SetarLogradouro(pedidoEcommerceDto.EnderecoEntrega.Logradouro).SetarNumero(pedidoEcommerceDto.EnderecoEntrega.Numero).SetarComplemento(string.IsNullOrEmpty(pedidoEcommerceDto.EnderecoEntrega.Referencia)
                    ? pedidoEcommerceDto.EnderecoEntrega.Complemento
                    : $"{pedidoEcommerceDto.EnderecoEntrega.Complemento} - Referência: {pedidoEcommerceDto.EnderecoEntrega.Referencia}").SetarBairro(pedidoEcommerceDto.EnderecoEntrega.Bairro).SetarMunicipio(MunicipioValueObjectService.ObterMunicipioPorNomeESiglaUF(pedidoEcommerceDto.EnderecoEntrega.Municipio,
                    pedidoEcommerceDto.EnderecoEntrega.Uf)).Criar();
            }


            // Empty IE, mobile or phone values are passed as null instead of being built; the
            // e-mail is always set, even when empty.
            factory.SetarCarteira(CarteiraFactory.Init().SetarEmailPrincipal(EnderecoEletronicoFactory.Init().SetarEndereco(pedidoEcommerceDto.Cliente.Email).Criar<Email>()).SetarIE(string.IsNullOrEmpty(pedidoEcommerceDto.Cliente.Ie)
                ? null : IEFactory.Init().SetarNumero(pedidoEcommerceDto.Cliente.Ie).Criar()).AdicionarCelular(string.IsNullOrEmpty(pedidoEcommerceDto.Cliente.Celular) ? null : TelefoneFactory.Init().SetarNumero(pedidoEcommerceDto.Cliente.Celular).Criar<TelefoneMovel>()).SetarTelefonePrincipal(string.IsNullOrEmpty(pedidoEcommerceDto.Cliente.Telefone) ? null : TelefoneFactory.Init().SetarNumero(pedidoEcommerceDto.Cliente.Telefone).Criar<TelefoneFixo>()).SetarEnderecoPrincipal(endereco).Criar());

            Pessoa pessoa = factory.Criar();

            _pessoaRepositoryWrite.Add(pessoa);

            return pessoa;
        }
    }
}
