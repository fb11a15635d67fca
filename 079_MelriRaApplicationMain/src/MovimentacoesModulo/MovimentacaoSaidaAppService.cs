/*
 * Checks whether the stock on hand covers each active product item of a stored movement, and
 * reports the items that fall short. The service takes a large set of repositories and application
 * services through its constructor and keeps them in readonly fields for the life of the instance.
 * VerificarQuantidades loads the movement by its parsed reference and looks up each item's company
 * product record. It compares the item's movement quantity with that product's stock balance and
 * stock quantity, and reshapes the projected stock DTO into a shortfall figure. Items with enough
 * stock add nothing, so an empty result means no shortage was found.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NaturezasOperacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.SaldosIcmsStRetido;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.MovimentacoesModulo {
    public partial class MovimentacaoSaidaAppService : IMovimentacaoSaidaAppService {
        #region [ Construtor & Propriedades ]
        /// <summary>
        /// Dependencies received through the constructor. Each one is assigned exactly once there,
        /// and the readonly modifier prevents any later reassignment.
        /// </summary>
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly ISequenciaMovimentacaoRepositoryRead _sequenciaMovimentacaoRepositoryRead;
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        private readonly ITributacaoFederalRepositoryRead _tributacaoFederalRepositoryRead;
        private readonly IKitRepositoryRead _kitRepositoryRead;
        private readonly IRepositoryRead<FormaPagamento> _formaPagamentoRepositoryRead;
        private readonly INotaFiscalEletronicaSaidaAppService _notaFiscalEletronicaSaidaAppService;
        private readonly INotaFiscalServicoAppService _notaFiscalServicoAppService;
        private readonly INotaManualAppService _notaManualAppService;
        private readonly IPessoaAppService _pessoaAppService;
        private readonly IInternacaoAppService _internacaoAppService;
        private readonly INaturezaOperacaoRepositoryRead _naturezaOperacaoRepositoryRead;
        private readonly IRepositoryRead<TabelaPreco> _tabelaPrecoRepositoryRead;
        private readonly IRegistroPafEcfRepositoryWrite _registroPafEcfRepositoryWrite;
        private readonly IRegistroPafEcfRepositoryRead _registroPafEcfRepositoryRead;
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;
        private readonly IRepositoryRead<RegistroAbastecimento> _abastecimentoRepositoryRead;
        private readonly IRepositoryRead<SaldoIcmsStRetido> _saldoIcmsStRetidoRepositoryRead;
        private readonly IRepositoryRead<TipoPersonalizado> _tiposPersonalizadosRepositoryRead;
        private readonly IParcelaRepositoryRead<ParcelaRecebimento> _recebimentosRepositoryRead;
        private readonly IRepositoryWrite<ParcelaRecebimento> _recebimentoRepositoryWrite;
        private readonly IRepositoryRead<UnidadeMedida> _unidadeMedidaRepositoryRead;
        private readonly INotaFiscalServicoEletronicaV2AppService _notaFiscalServicoEletronicaAppService;
        private readonly INotaFiscalServicoEletronicaNacionalAppService _notaFiscalServicoEletronicaNacionalAppService;
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;
        private readonly IValidacaoEstoqueAppService _validacaoEstoqueAppService;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IObjetoRepositoryRead _objetoRepositoryRead;
        private readonly IDocumentoAuxiliarVendaOrdemServicoAppService _documentoAuxiliarVendaOrdemServicoAppService;
        private readonly IAlteracaoPrecoAppService _alteracaoPrecoAppService;
        private readonly IGestaoContratoRepositoryRead _gestaoContratoRepositoryRead;
        private readonly IRepositoryRead<TributacaoEstadual> _tributacaoEstadualRepositoryRead;

        /// <summary>
        /// Assigns each argument to its matching field and makes no null checks, so a null argument
        /// is only noticed when a method first dereferences that field. The extra pair of braces
        /// opens a nested block and has no effect on the assignments.
        /// </summary>
        public MovimentacaoSaidaAppService(IMovimentacaoRepositoryRead movimentacaoRepositoryRead, IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite, IPessoaRepositoryRead pessoaRepositoryRead, IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead, IConfiguracaoRepositoryRead configuracaoRepositoryRead, IContaRepositoryRead contaRepositoryRead, ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead, IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead, IRepositoryTreeRead<CentroCusto> centroCustoRepositoryRead, IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead, ITributacaoFederalRepositoryRead tributacaoFederalRepositoryRead, IKitRepositoryRead kitRepositoryRead, IRepositoryRead<FormaPagamento> formaPagamentoRepositoryRead, INotaFiscalEletronicaSaidaAppService notaFiscalEletronicaSaidaAppService, INotaFiscalServicoAppService notaFiscalServicoAppService, INotaManualAppService notaManualAppService, IPessoaAppService pessoaAppService, INaturezaOperacaoRepositoryRead naturezaOperacaoRepositoryRead, IRepositoryRead<TabelaPreco> tabelaPrecoRepositoryRead, IRegistroPafEcfRepositoryWrite registroPafEcfRepositoryWrite, IRegistroPafEcfRepositoryRead registroPafEcfRepositoryRead, ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite, IRepositoryRead<RegistroAbastecimento> abastecimentoRepositoryRead, IRepositoryRead<SaldoIcmsStRetido> saldoIcmsStRetidoRepositoryRead, IRepositoryRead<TipoPersonalizado> tiposPersonalizadosRepositoryRead, IParcelaRepositoryRead<ParcelaRecebimento> recebimentosRepositoryRead, IRepositoryWrite<ParcelaRecebimento> recebimentoRepositoryWrite, IRepositoryRead<UnidadeMedida> unidadeMedidaRepositoryRead, INotaFiscalServicoEletronicaV2AppService notaFiscalServicoEletronicaAppService, IUsuarioRepositoryRead usuarioRepositoryRead, IValidacaoEstoqueAppService validacaoEstoqueAppService, IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead, IInternacaoAppService internacaoAppService, IObjetoRepositoryRead objetoRepositoryRead, INotaFiscalServicoEletronicaNacionalAppService notaFiscalServicoEletronicaNacionalAppService, IDocumentoAuxiliarVendaOrdemServicoAppService documentoAuxiliarVendaOrdemServicoAppService, IAlteracaoPrecoAppService alteracaoPrecoAppService, IGestaoContratoRepositoryRead gestaoContratoRepositoryRead, IRepositoryRead<TributacaoEstadual> tributacaoEstadualRepositoryRead) { {
                _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
                _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
                _pessoaRepositoryRead = pessoaRepositoryRead;
                _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
                _configuracaoRepositoryRead = configuracaoRepositoryRead;
                _contaRepositoryRead = contaRepositoryRead;
                _sequenciaMovimentacaoRepositoryRead = sequenciaMovimentacaoRepositoryRead;
                _planoContaRepositoryRead = planoContaRepositoryRead;
                _centroCustoRepositoryRead = centroCustoRepositoryRead;
                _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
                _tributacaoFederalRepositoryRead = tributacaoFederalRepositoryRead;
                _kitRepositoryRead = kitRepositoryRead;
                _formaPagamentoRepositoryRead = formaPagamentoRepositoryRead;
                _notaFiscalEletronicaSaidaAppService = notaFiscalEletronicaSaidaAppService;
                _notaFiscalServicoAppService = notaFiscalServicoAppService;
                _notaManualAppService = notaManualAppService;
                _pessoaAppService = pessoaAppService;
                _naturezaOperacaoRepositoryRead = naturezaOperacaoRepositoryRead;
                _tabelaPrecoRepositoryRead = tabelaPrecoRepositoryRead;
                _registroPafEcfRepositoryWrite = registroPafEcfRepositoryWrite;
                _registroPafEcfRepositoryRead = registroPafEcfRepositoryRead;
                _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
                _abastecimentoRepositoryRead = abastecimentoRepositoryRead;
                _saldoIcmsStRetidoRepositoryRead = saldoIcmsStRetidoRepositoryRead;
                _tiposPersonalizadosRepositoryRead = tiposPersonalizadosRepositoryRead;
                _recebimentosRepositoryRead = recebimentosRepositoryRead;
                _recebimentoRepositoryWrite = recebimentoRepositoryWrite;
                _unidadeMedidaRepositoryRead = unidadeMedidaRepositoryRead;
                _notaFiscalServicoEletronicaAppService = notaFiscalServicoEletronicaAppService;
                _usuarioRepositoryRead = usuarioRepositoryRead;
                _validacaoEstoqueAppService = validacaoEstoqueAppService;
                _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
                _internacaoAppService = internacaoAppService;
                _objetoRepositoryRead = objetoRepositoryRead;
                _notaFiscalServicoEletronicaNacionalAppService = notaFiscalServicoEletronicaNacionalAppService;
                _documentoAuxiliarVendaOrdemServicoAppService = documentoAuxiliarVendaOrdemServicoAppService;
                _alteracaoPrecoAppService = alteracaoPrecoAppService;
                _gestaoContratoRepositoryRead = gestaoContratoRepositoryRead;
                _tributacaoEstadualRepositoryRead = tributacaoEstadualRepositoryRead;
            }
        }
        #endregion

        #region [ Métodos ]

        /// <summary>
        /// Builds a list of shortfall entries for a movement, one for each item whose needed
        /// quantity exceeds either the product's stock balance or its stock quantity. The body runs
        /// synchronous repository calls inside Task.Factory.StartNew so the caller can await it,
        /// and the await returns the list built inside that delegate.
        /// </summary>
        public async Task<IEnumerable<QuantidadeNecessariaDto>> VerificarQuantidades(string movimentacaoReferencia, IUsuarioIdentity usuarioIdentity) {
            return await Task.Factory.StartNew(() => {
                var erros = new List<QuantidadeNecessariaDto>();
                // The movement is read once from its string reference, and its Itens collection is
                // reused on every pass of the loop below.
                var movimentacao = _movimentacaoRepositoryRead.GetById(movimentacaoReferencia.TryParseReferencia());
                // Only items that implement IItemDocumentoAuxiliarProduto are checked, and any
                // item flagged Cancelado is dropped before the loop.
                var itens = movimentacao.Itens.OfType<IItemDocumentoAuxiliarProduto>().ToListEmptyWhenNull().Where(x => !x.Cancelado);
                foreach (var i in itens) {
                    // The lookup is narrowed to the movement's company, to products, and to the
                    // item's company-product reference, so the same product registered under
                    // another company is never matched.
                    ISpecification<ProdutoServicoEmpresa> produtoServicoEmpresaSpec = EntityBaseEmpresaSpecification<ProdutoServicoEmpresa>.PorEmpresa(movimentacao.EmpresaReferencia).Produto().PorProdutoServicoEmpresaReferencia(i.ProdutoServicoEmpresaReferencia);
                    var pse = _produtoServicoEmpresaRepositoryRead.FindOne(produtoServicoEmpresaSpec);
                    // The needed quantity comes from the item's stock movement, not from a
                    // quantity field on the item itself.
                    var quantidadeNecessaria = i.EstoqueMovimentacao.Quantidade;
                    // Both stock figures fall back to 0 when the record does not convert to
                    // ProdutoEmpresa. That makes any positive needed quantity count as a
                    // shortfall, because it exceeds 0.
                    var quantidadeNovoSaldo = pse.To<ProdutoEmpresa>()?.Estoque.QuantidadeSaldo ?? 0;
                    var quantidadeEstoqueAnterior = pse.To<ProdutoEmpresa>()?.Estoque.Quantidade ?? 0;
                    // The projected stock DTO is edited in place so that it holds the missing
                    // amount rather than the amount on hand. It is then returned to the caller as
                    // EstoqueNecessario.
                    var estoque = pse.To<ProdutoEmpresa>()?.Estoque.ProjectedAsDto();
                    // Grid stock is tracked per barcode, so in this branch the shortfall is
                    // written into each matching grade rather than into the DTO's overall
                    // Quantidade. Any other stock DTO takes the else branch, where the shortfall
                    // is the total needed quantity minus the previous stock, floored at 0. For
                    // example, needing 10 with 8 in stock stores 2, and needing 3 with 5 in stock
                    // stores 0.
                    if (estoque.IsExactlyObject<EstoqueGradeDto>()) {
                        // Iterates the lines of the item's stock movement, which carry per-barcode
                        // quantities for grid products.
                        foreach (var itemEstoque in i.EstoqueMovimentacao.To<EstoqueBaseMovimentacao>()?.Itens) {
                            // The two negated IsNot checks let through a line that is either an
                            // ItemEstoqueGrade or an ItemEstoqueGradeSerial. Every other kind of
                            // line is skipped.
                            if (!itemEstoque.IsNot<ItemEstoqueGrade>() || !itemEstoque.IsNot<ItemEstoqueGradeSerial>()) {
                                // The grade is matched on CodigoBarras against the movement line.
                                // When no grade matches, grade is null and that line is left out
                                // of the DTO.
                                var grade = estoque.To<EstoqueGradeDto>()?.Grades?.FirstOrDefault(x => x.CodigoBarras.Equals(itemEstoque.To<IItemEstoqueGrade>().CodigoBarras));
                                // The per-grade shortfall is the line quantity minus the grade's
                                // stock, floored at 0. Moving 5 against 2 in stock stores 3, and
                                // moving 2 against 5 stores 0. The DTO's top-level Quantidade
                                // keeps its projected value in this branch.
                                if (!grade.IsNull())
                                    grade.Estoque.Quantidade = itemEstoque.Quantidade - grade.Estoque.Quantidade < 0
                                        ? 0
                                        : itemEstoque.Quantidade - grade.Estoque.Quantidade;
                            }
                        }
                    } else
                        estoque.Quantidade = quantidadeNecessaria - quantidadeEstoqueAnterior < 0 ? 0 : quantidadeNecessaria - quantidadeEstoqueAnterior;

                    // The error test always compares the item's total needed quantity against both
                    // stock figures, so failing either one reports the item. The grade shortfalls
                    // above only shape what is reported. For example, needing 10 with a balance of
                    // 12 and a quantity of 8 adds an entry, and for a non-grid product its
                    // EstoqueNecessario quantity is 2. The shortfall DTO is computed for every
                    // item but is kept only when this test passes.
                    if (quantidadeNecessaria > quantidadeNovoSaldo ||
                        quantidadeNecessaria > quantidadeEstoqueAnterior)
                        erros.Add(new QuantidadeNecessariaDto {
                            ProdutoEmpresaReferencia = pse.Id.ToStringEmptyWhenDefault(),
                            CodigoInterno = pse.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull(),
                            Descricao = pse.ProdutoServico.Descricao.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis(),
                            QuantidadeEstoque = quantidadeEstoqueAnterior,
                            QuantidadeSaldo = quantidadeNovoSaldo,
                            QuantidadeNecessaria = quantidadeNecessaria,
                            EstoqueNecessario = estoque
                        });
                }

                // The list is returned even when it is empty. An empty list means every checked
                // item was covered by both the stock balance and the stock quantity.
                return erros;
            });
        }

        #endregion
    }
}
