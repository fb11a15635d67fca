/*
 * Turns a point-of-sale view-model item into a domain fiscal-document item. The concrete item
 * class depends on two things: the item's kind (product, fuel or service) and the pre-document's
 * movement type. A caller sets the pre-document and the view-model item through the two fluent
 * setters, then calls Criar, which reads both fields. Criar first resolves the company, the
 * customer's person history, the fiscal operation and, for products, a replacement IPI. It passes
 * these, with values from the item, its local product or service record and the exit
 * configuration, to one of nine item classes, and returns the result or null.
 */
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasCreditoPresumido;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresEscalaRelevante;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MongoDB.Bson;
using Otus.Infraestrutura.Models.DadosSistema;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    /// <summary>
    /// Keeps its inputs in two mutable fields instead of constructor arguments, so one instance can
    /// be reused. After a first Criar, calling SetarItem with another item and Criar again builds a
    /// second item against the same pre-document. No field is cleared after Criar, and nothing
    /// checks that both setters ran before it.
    /// </summary>
    public class ItemMovimentacaoFactory
    {
        /// <summary>
        /// Pre-document that Criar reads for the company, the consumer, the movement type, the fuel
        /// fiscal operation and the ISS discount flag. In every item kind, TipoMovimentacao alone
        /// decides between the cupom fiscal, NFC-e and plain exit classes.
        /// </summary>
        private PreDocumentoFiscal _preDocumentoFiscal;
        private ViewModels.ItemDocumentoFiscal _item;

        /// <summary>
        /// Stores the reference, replacing any earlier one, and returns this instance so SetarItem
        /// and Criar can be chained in one expression. A null argument is stored as is and fails
        /// only later, when Criar reads Empresa from it and throws NullReferenceException.
        /// </summary>
        public ItemMovimentacaoFactory SetarPreDocumentoFiscal(PreDocumentoFiscal preDocumentoFiscal)
        {
            _preDocumentoFiscal = preDocumentoFiscal;

            // Returning the same instance rather than a new factory means every value set through
            // the chain is visible to the Criar call at its end.
            return this;
        }

        /// <summary>
        /// Stores the view-model item for the next Criar and returns this instance for chaining.
        /// Null is not rejected here. For any pre-document that is not an Abastecimento, Criar then
        /// throws NullReferenceException while choosing the fiscal operation, because the `is` test
        /// on null is false and ProdutoServicoLocal is read next.
        /// </summary>
        public ItemMovimentacaoFactory SetarItem(ViewModels.ItemDocumentoFiscal itemDocumentoFiscal)
        {
            _item = itemDocumentoFiscal;

            return this;
        }

        /// <summary>
        /// Builds and returns the fiscal item. Preconditions: both setters have been called; the
        /// pre-document has Empresa and Consumidor.Pessoa; the item has a ProdutoServicoLocal with
        /// an Ncm. The values computed before the callbacks are passed into every constructor, so
        /// changing how empresa, pessoa or operacaoFiscal are resolved affects all nine item
        /// classes at once.
        /// </summary>
        public IItemDocumentoFiscal Criar()
        {
            IItemDocumentoFiscal item = null;
            // The `as` cast yields null instead of throwing when ObterPessoaHistorico returns
            // something that is not an EmpresaHistorico, and that null empresa is then passed to
            // whichever constructor runs. _preDocumentoFiscal.Empresa is read without a null
            // check, so this is the first line where an unset pre-document throws.
            var empresa = _preDocumentoFiscal.Empresa.ObterPessoaHistorico() as EmpresaHistorico;
            // Customer history passed to every constructor. The service branches also read
            // pessoa.EnderecoPrincipal directly. For services, a null pessoa or a missing main
            // address therefore throws there, even though the municipality itself is allowed to be
            // null.
            var pessoa = _preDocumentoFiscal.Consumidor.Pessoa.ObterPessoaHistorico();
            // Chooses the fiscal operation in order. An Abastecimento pre-document always uses
            // Obter5929, whatever the item's type. Otherwise a fuel item takes the pre-document's
            // fuel operation, and any other item uses the operation stored on its own local
            // product or service. Example: a fuel item on a PedidoVenda gets
            // ObterOperacaoFiscalCombustivel, while the same item on an Abastecimento gets
            // Obter5929.
            var operacaoFiscal = _preDocumentoFiscal.TipoMovimentacao == TipoMovimentacao.Abastecimento ? OperacaoFiscalCadastroInicial.Obter5929() :
                                    _item is ViewModels.ItemDocumentoFiscalCombustivel ? _preDocumentoFiscal.ObterOperacaoFiscalCombustivel() :
                                    _item.ProdutoServicoLocal.OperacaoFiscal;

            // Replacement IPI that only the two Orcamento (NFC-e) constructors receive, one for
            // products and one for fuel. Every other product and fuel branch passes the product's
            // own Ipi, and the service branches pass no IPI at all. The variable stays null unless
            // the item passes the product test below.
            IIPI ipiNaoTributado = null;
            // Guards the build, which reads Ipi through To<ProdutoLocal>(). The fuel NFC-e branch
            // passes this same variable. That constructor therefore receives a value only when
            // this Is<ItemDocumentoFiscalProduto> test held for the fuel item, and receives null
            // otherwise.
            if (_item.Is<ViewModels.ItemDocumentoFiscalProduto>())
            {
                // Builds a new IPI with CST code 53 and the enquadramento code copied from the
                // product's own Ipi; these are the only two values set on the builder. Ipi and
                // CodigoEnquadramentoIPI are read without null checks. A product with no IPI setup
                // therefore throws here even when the movement is not an Orcamento and the result
                // goes unused.
                ipiNaoTributado = IPIFactory.Init()
                                            .SetarCodigoCSTIPI(53)
                                            .SetarCodigoEnquadramentoIPI(_item.ProdutoServicoLocal.To<ProdutoLocal>().Ipi.CodigoEnquadramentoIPI.Codigo)
                                            .Criar();
            }

            // Product callback, which receives the item typed as ItemDocumentoFiscalProduto. It
            // picks the class with an if/else chain on TipoMovimentacao, so exactly one
            // constructor runs per invocation. All four calls share the stock, unit price,
            // discount, surcharge, date, local product record, NCM, company, customer, seller,
            // weights, Cest, authorizations and the configuration-driven DIFAL and presumed-credit
            // formulas.
            _item.ToDo<ViewModels.ItemDocumentoFiscalProduto>(itemProduto =>
            {
                // PedidoVenda maps to the cupom fiscal class and Orcamento to the NFC-e class.
                // PedidoVendaProdutoServico and every other type, Abastecimento included, build
                // the plain exit product class.
                if (_preDocumentoFiscal.TipoMovimentacao == TipoMovimentacao.PedidoVenda)
                {
                    // Cupom fiscal product item. Unlike the other three product calls, it passes
                    // the ECF rate index, Tributacao and PercentualAliquota from the view model;
                    // it passes no observation text and places the price table near the end of the
                    // list. It also passes the product's own Ipi. The constructor gets the
                    // negation of Ativo, so an active item passes false. Vendedor and the
                    // price-table chain are null-conditional, so a missing seller,
                    // TabelaPrecoLocal or TabelaPrecoDto yields null rather than an exception.
                    item = new ItemDocumentoFiscalSaidaProdutoCupomFiscal(itemProduto.Estoque,
                                                                          itemProduto.PrecoUnitario,
                                                                          itemProduto.Desconto,
                                                                          0,
                                                                          itemProduto.Acrescimo,
                                                                          0,
                                                                          itemProduto.DataHora,
                                                                          itemProduto.ProdutoServicoLocal.ProdutoServicoHistorico,
                                                                          itemProduto.ProdutoServicoLocal.ProdutoServicoEmpresaReferencia,
                                                                          itemProduto.ProdutoServicoLocal.Ncm.NcmNbs,
                                                                          empresa,
                                                                          pessoa,
                                                                          !itemProduto.Ativo,
                                                                          itemProduto.Vendedor?.PessoaHistorico,
                                                                          operacaoFiscal,
                                                                          itemProduto.ProdutoServicoLocal.To<ProdutoLocal>().Percentual,
                                                                          itemProduto.ProdutoServicoLocal.To<ProdutoLocal>().Ipi,
                                                                          itemProduto.ProdutoServicoLocal.Pis,
                                                                          itemProduto.ProdutoServicoLocal.Cofins,
                                                                          AutorizacaoProjection.MorfarCollection(itemProduto.Autorizacoes),
                                                                          itemProduto.ProdutoServicoLocal.Cest,
                                                                          itemProduto.LimiteDesconto,
                                                                          itemProduto.IndiceAliquotaEcf,
                                                                          itemProduto.Tributacao,
                                                                          itemProduto.PercentualAliquota,
                                                                          string.Empty,
                                                                          string.Empty,
                                                                          itemProduto.ProdutoServicoLocal.PesoBruto,
                                                                          itemProduto.ProdutoServicoLocal.PesoLiquido,
                                                                          false,
                                                                          ConfiguracaoDto.Saida.DescontarValorIcmsDesonerado.Valor,
                                                                          itemProduto.DepartamentoReferencia,
                                                                          itemProduto.IdPromocaoScanntech,
                                                                          itemProduto.TabelaPrecoLocal?.TabelaPrecoDto?.Morfar(),
                                                                          FormulasDifal.ObterPorCodigo(ConfiguracaoDto.Saida.FormulaDifal.Valor),
                                                                          itemProduto.ProdutoServicoLocal.CodigoBeneficioFiscalCreditoPresumido,
                                                                          itemProduto.ProdutoServicoLocal.PercentualCreditoPresumido,
                                                                          FormulasCreditoPresumido.ObterPorCodigo(ConfiguracaoDto.Saida.FormulaCreditoPresumido.Valor),
                                                                          string.Empty,
                                                                          itemProduto.ProdutoServicoLocal.To<ProdutoLocal>().PercentualReformaTributaria,
                                                                          false, 
                                                                          0, 
                                                                          string.Empty, 
                                                                          0,
                                                                          null,
                                                                          itemProduto.ComponentesRemovidos);
                }
                else if (_preDocumentoFiscal.TipoMovimentacao == TipoMovimentacao.Orcamento)
                {
                    // NFC-e product item for an Orcamento. It passes 4 before and 4 after
                    // PrecoUnitario, the observation text, ipiNaoTributado in place of the
                    // product's Ipi, the product's CodigoBeneficioFiscalUf and a trailing null
                    // after ComponentesRemovidos. DescontarValorIcmsDesonerado and the two formula
                    // codes are read from ConfiguracaoDto.Saida each time this line runs, so a
                    // configuration change applies to the next item built.
                    item = new ItemDocumentoFiscalSaidaProdutoNfce(itemProduto.Estoque,
                                                                   4,
                                                                   itemProduto.PrecoUnitario,
                                                                   4,
                                                                   itemProduto.Desconto,
                                                                   0,
                                                                   itemProduto.Acrescimo,
                                                                   0,
                                                                   0,
                                                                   0,
                                                                   itemProduto.DataHora,
                                                                   string.Empty,
                                                                   itemProduto.ProdutoServicoLocal.ProdutoServicoHistorico,
                                                                   itemProduto.ProdutoServicoLocal.ProdutoServicoEmpresaReferencia,
                                                                   itemProduto.ProdutoServicoLocal.Ncm.NcmNbs,
                                                                   empresa,
                                                                   pessoa,
                                                                   !itemProduto.Ativo,
                                                                   itemProduto.ObservacaoToString,
                                                                   itemProduto.Vendedor?.PessoaHistorico,
                                                                   itemProduto.TabelaPrecoLocal?.TabelaPrecoDto?.Morfar(),
                                                                   operacaoFiscal,
                                                                   itemProduto.ProdutoServicoLocal.To<ProdutoLocal>().Percentual,
                                                                   ipiNaoTributado,
                                                                   itemProduto.ProdutoServicoLocal.Pis,
                                                                   itemProduto.ProdutoServicoLocal.Cofins,
                                                                   AutorizacaoProjection.MorfarCollection(itemProduto.Autorizacoes),
                                                                   itemProduto.ProdutoServicoLocal.Cest,
                                                                   null,
                                                                   itemProduto.LimiteDesconto,
                                                                   string.Empty,
                                                                   string.Empty,
                                                                   itemProduto.ProdutoServicoLocal.PesoBruto,
                                                                   itemProduto.ProdutoServicoLocal.PesoLiquido,
                                                                   false,
                                                                   itemProduto.ProdutoServicoLocal.CodigoBeneficioFiscalUf,
                                                                   ConfiguracaoDto.Saida.DescontarValorIcmsDesonerado.Valor,
                                                                   itemProduto.DepartamentoReferencia,
                                                                   itemProduto.IdPromocaoScanntech,
                                                                   FormulasDifal.ObterPorCodigo(ConfiguracaoDto.Saida.FormulaDifal.Valor),
                                                                   itemProduto.ProdutoServicoLocal.CodigoBeneficioFiscalCreditoPresumido,
                                                                   itemProduto.ProdutoServicoLocal.PercentualCreditoPresumido,
                                                                   FormulasCreditoPresumido.ObterPorCodigo(ConfiguracaoDto.Saida.FormulaCreditoPresumido.Valor),
                                                                   string.Empty,
                                                                   itemProduto.ProdutoServicoLocal.To<ProdutoLocal>().PercentualReformaTributaria,
                                                                   false, 
                                                                   0, 
                                                                   string.Empty, 
                                                                   0,
                                                                   null,
                                                                   itemProduto.ComponentesRemovidos,
                                                                   null);
                }
                else if (_preDocumentoFiscal.TipoMovimentacao == TipoMovimentacao.PedidoVendaProdutoServico)
                {
                    // Plain exit product item for PedidoVendaProdutoServico. Its argument list is
                    // identical to the one in the final else branch, so a change to either must be
                    // made in both to keep the two paths building the same item. It passes the
                    // product's Ipi, a new NaoAplicavel instance, two empty strings around it, and
                    // two trailing nulls.
                    item = new ItemDocumentoFiscalSaidaProduto(itemProduto.Estoque,
                                                               4,
                                                               itemProduto.PrecoUnitario,
                                                               4,
                                                               itemProduto.Desconto,
                                                               0,
                                                               itemProduto.Acrescimo,
                                                               0,
                                                               0,
                                                               0,
                                                               itemProduto.DataHora,
                                                               string.Empty,
                                                               itemProduto.ProdutoServicoLocal.ProdutoServicoHistorico,
                                                               itemProduto.ProdutoServicoLocal.ProdutoServicoEmpresaReferencia,
                                                               itemProduto.ProdutoServicoLocal.Ncm.NcmNbs,
                                                               empresa,
                                                               pessoa,
                                                               !itemProduto.Ativo,
                                                               itemProduto.ObservacaoToString,
                                                               itemProduto.Vendedor?.PessoaHistorico,
                                                               itemProduto.TabelaPrecoLocal?.TabelaPrecoDto?.Morfar(),
                                                               operacaoFiscal,
                                                               itemProduto.ProdutoServicoLocal.To<ProdutoLocal>().Percentual,
                                                               itemProduto.ProdutoServicoLocal.To<ProdutoLocal>().Ipi,
                                                               itemProduto.ProdutoServicoLocal.Pis,
                                                               itemProduto.ProdutoServicoLocal.Cofins,
                                                               AutorizacaoProjection.MorfarCollection(itemProduto.Autorizacoes),
                                                               itemProduto.ProdutoServicoLocal.Cest,
                                                               null,
                                                               itemProduto.LimiteDesconto,
                                                               string.Empty,
                                                               string.Empty,
                                                               itemProduto.ProdutoServicoLocal.PesoBruto,
                                                               itemProduto.ProdutoServicoLocal.PesoLiquido,
                                                               new NaoAplicavel(),
                                                               string.Empty,
                                                               string.Empty,
                                                               false,
                                                               ConfiguracaoDto.Saida.DescontarValorIcmsDesonerado.Valor,
                                                               itemProduto.DepartamentoReferencia,
                                                               itemProduto.IdPromocaoScanntech,
                                                               FormulasDifal.ObterPorCodigo(ConfiguracaoDto.Saida.FormulaDifal.Valor),
                                                               itemProduto.ProdutoServicoLocal.CodigoBeneficioFiscalCreditoPresumido,
                                                               itemProduto.ProdutoServicoLocal.PercentualCreditoPresumido,
                                                               FormulasCreditoPresumido.ObterPorCodigo(ConfiguracaoDto.Saida.FormulaCreditoPresumido.Valor),
                                                               string.Empty,
                                                               itemProduto.ProdutoServicoLocal.To<ProdutoLocal>().PercentualReformaTributaria,
                                                               false, 
                                                               0, 
                                                               string.Empty, 
                                                               0,
                                                               null,
                                                               itemProduto.ComponentesRemovidos,
                                                               null,
                                                               null);
                }
                else
                {
                    // Fallback for every remaining movement type, Abastecimento included. For
                    // Abastecimento, the operacaoFiscal passed here is the Obter5929 one chosen
                    // above, not the product's own operation. The arguments otherwise match the
                    // PedidoVendaProdutoServico branch exactly.
                    item = new ItemDocumentoFiscalSaidaProduto(itemProduto.Estoque,
                                                               4,
                                                               itemProduto.PrecoUnitario,
                                                               4,
                                                               itemProduto.Desconto,
                                                               0,
                                                               itemProduto.Acrescimo,
                                                               0,
                                                               0,
                                                               0,
                                                               itemProduto.DataHora,
                                                               string.Empty,
                                                               itemProduto.ProdutoServicoLocal.ProdutoServicoHistorico,
                                                               itemProduto.ProdutoServicoLocal.ProdutoServicoEmpresaReferencia,
                                                               itemProduto.ProdutoServicoLocal.Ncm.NcmNbs,
                                                               empresa,
                                                               pessoa,
                                                               !itemProduto.Ativo,
                                                               itemProduto.ObservacaoToString,
                                                               itemProduto.Vendedor?.PessoaHistorico,
                                                               itemProduto.TabelaPrecoLocal?.TabelaPrecoDto?.Morfar(),
                                                               operacaoFiscal,
                                                               itemProduto.ProdutoServicoLocal.To<ProdutoLocal>().Percentual,
                                                               itemProduto.ProdutoServicoLocal.To<ProdutoLocal>().Ipi,
                                                               itemProduto.ProdutoServicoLocal.Pis,
                                                               itemProduto.ProdutoServicoLocal.Cofins,
                                                               AutorizacaoProjection.MorfarCollection(itemProduto.Autorizacoes),
                                                               itemProduto.ProdutoServicoLocal.Cest,
                                                               null,
                                                               itemProduto.LimiteDesconto,
                                                               string.Empty,
                                                               string.Empty,
                                                               itemProduto.ProdutoServicoLocal.PesoBruto,
                                                               itemProduto.ProdutoServicoLocal.PesoLiquido,
                                                               new NaoAplicavel(),
                                                               string.Empty,
                                                               string.Empty,
                                                               false,
                                                               ConfiguracaoDto.Saida.DescontarValorIcmsDesonerado.Valor,
                                                               itemProduto.DepartamentoReferencia,
                                                               itemProduto.IdPromocaoScanntech,
                                                               FormulasDifal.ObterPorCodigo(ConfiguracaoDto.Saida.FormulaDifal.Valor),
                                                               itemProduto.ProdutoServicoLocal.CodigoBeneficioFiscalCreditoPresumido,
                                                               itemProduto.ProdutoServicoLocal.PercentualCreditoPresumido,
                                                               FormulasCreditoPresumido.ObterPorCodigo(ConfiguracaoDto.Saida.FormulaCreditoPresumido.Valor),
                                                               string.Empty,
                                                               itemProduto.ProdutoServicoLocal.To<ProdutoLocal>().PercentualReformaTributaria,
                                                               false, 
                                                               0, 
                                                               string.Empty, 
                                                               0,
                                                               null,
                                                               itemProduto.ComponentesRemovidos,
                                                               null,
                                                               null);
                }
            });

            _item.ToDo<ViewModels.ItemDocumentoFiscalCombustivel>(itemProduto =>
            {
                // PedidoVenda builds the cupom fiscal fuel class and Orcamento the NFC-e fuel
                // class. Anything else reaches the plain exit fuel class at the end of the
                // callback.
                if (_preDocumentoFiscal.TipoMovimentacao == TipoMovimentacao.PedidoVenda)
                {
                    // Cupom fiscal fuel item. It matches the product cupom fiscal call except that
                    // Abastecimento.Id comes first and it ends with null instead of
                    // ComponentesRemovidos. It carries the ECF fields and the product's own Ipi,
                    // but none of the pump data (bico, bomba, tanque, encerrantes, ValorTotal)
                    // that the other two fuel classes receive.
                    item = new ItemDocumentoFiscalSaidaCombustivelCupomFiscal(itemProduto.Abastecimento.Id,
                                                                              itemProduto.Estoque,
                                                                              itemProduto.PrecoUnitario,
                                                                              itemProduto.Desconto,
                                                                              0,
                                                                              itemProduto.Acrescimo,
                                                                              0,
                                                                              itemProduto.DataHora,
                                                                              itemProduto.ProdutoServicoLocal.ProdutoServicoHistorico,
                                                                              itemProduto.ProdutoServicoLocal.ProdutoServicoEmpresaReferencia,
                                                                              itemProduto.ProdutoServicoLocal.Ncm.NcmNbs,
                                                                              empresa,
                                                                              pessoa,
                                                                              !itemProduto.Ativo,
                                                                              itemProduto.Vendedor?.PessoaHistorico,
                                                                              operacaoFiscal,
                                                                              itemProduto.ProdutoServicoLocal.To<ProdutoLocal>().Percentual,
                                                                              itemProduto.ProdutoServicoLocal.To<ProdutoLocal>().Ipi,
                                                                              itemProduto.ProdutoServicoLocal.Pis,
                                                                              itemProduto.ProdutoServicoLocal.Cofins,
                                                                              AutorizacaoProjection.MorfarCollection(itemProduto.Autorizacoes),
                                                                              itemProduto.ProdutoServicoLocal.Cest,
                                                                              itemProduto.LimiteDesconto,
                                                                              itemProduto.IndiceAliquotaEcf,
                                                                              itemProduto.Tributacao,
                                                                              itemProduto.PercentualAliquota,
                                                                              string.Empty,
                                                                              string.Empty,
                                                                              itemProduto.ProdutoServicoLocal.PesoBruto,
                                                                              itemProduto.ProdutoServicoLocal.PesoLiquido,
                                                                              false,
                                                                              ConfiguracaoDto.Saida.DescontarValorIcmsDesonerado.Valor,
                                                                              itemProduto.DepartamentoReferencia,
                                                                              itemProduto.IdPromocaoScanntech,
                                                                              itemProduto.TabelaPrecoLocal?.TabelaPrecoDto?.Morfar(),
                                                                              FormulasDifal.ObterPorCodigo(ConfiguracaoDto.Saida.FormulaDifal.Valor),
                                                                              itemProduto.ProdutoServicoLocal.CodigoBeneficioFiscalCreditoPresumido,
                                                                              itemProduto.ProdutoServicoLocal.PercentualCreditoPresumido,
                                                                              FormulasCreditoPresumido.ObterPorCodigo(ConfiguracaoDto.Saida.FormulaCreditoPresumido.Valor),
                                                                              string.Empty,
                                                                              itemProduto.ProdutoServicoLocal.To<ProdutoLocal>().PercentualReformaTributaria,
                                                                              false, 
                                                                              0,
                                                                              string.Empty,
                                                                              0,
                                                                              null);
                    // Leaves the lambda so the Orcamento check and the fallback constructor below
                    // are skipped. Without it, item would be overwritten by the plain exit fuel
                    // class.
                    return;
                }
                // Reached only when the movement is not PedidoVenda, because of the return above.
                if (_preDocumentoFiscal.TipoMovimentacao == TipoMovimentacao.Orcamento)
                {
                    // NFC-e fuel item. Like the product NFC-e call, it passes 4 before and 4 after
                    // PrecoUnitario, ipiNaoTributado instead of the product's Ipi, and
                    // CodigoBeneficioFiscalUf. It also passes the pump data straight from
                    // Abastecimento: NumeroDoBicoNoSoftware, NumeroDaBomba, NumeroDoTanque,
                    // EncerranteInicial, EncerranteFinal and ValorTotal. It ends with null and no
                    // ComponentesRemovidos.
                    item = new ItemDocumentoFiscalSaidaCombustivelNfce(itemProduto.Abastecimento.Id,
                                                                       itemProduto.Estoque,
                                                                       4,
                                                                       itemProduto.PrecoUnitario,
                                                                       4,
                                                                       itemProduto.Desconto,
                                                                       0,
                                                                       itemProduto.Acrescimo,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       itemProduto.DataHora,
                                                                       string.Empty,
                                                                       itemProduto.ProdutoServicoLocal.ProdutoServicoHistorico,
                                                                       itemProduto.ProdutoServicoLocal.ProdutoServicoEmpresaReferencia,
                                                                       itemProduto.ProdutoServicoLocal.Ncm.NcmNbs,
                                                                       empresa,
                                                                       pessoa,
                                                                       !itemProduto.Ativo,
                                                                       itemProduto.ObservacaoToString,
                                                                       itemProduto.Vendedor?.PessoaHistorico,
                                                                       itemProduto.TabelaPrecoLocal?.TabelaPrecoDto?.Morfar(),
                                                                       operacaoFiscal,
                                                                       itemProduto.ProdutoServicoLocal.To<ProdutoLocal>().Percentual,
                                                                       ipiNaoTributado,
                                                                       itemProduto.ProdutoServicoLocal.Pis,
                                                                       itemProduto.ProdutoServicoLocal.Cofins,
                                                                       AutorizacaoProjection.MorfarCollection(itemProduto.Autorizacoes),
                                                                       itemProduto.ProdutoServicoLocal.Cest,
                                                                       null,
                                                                       itemProduto.LimiteDesconto,
                                                                       itemProduto.Abastecimento.NumeroDoBicoNoSoftware,
                                                                       itemProduto.Abastecimento.NumeroDaBomba,
                                                                       itemProduto.Abastecimento.NumeroDoTanque,
                                                                       itemProduto.Abastecimento.EncerranteInicial,
                                                                       itemProduto.Abastecimento.EncerranteFinal,
                                                                       itemProduto.Abastecimento.ValorTotal,
                                                                       string.Empty,
                                                                       string.Empty,
                                                                       itemProduto.ProdutoServicoLocal.PesoBruto,
                                                                       itemProduto.ProdutoServicoLocal.PesoLiquido,
                                                                       false,
                                                                       itemProduto.ProdutoServicoLocal.CodigoBeneficioFiscalUf,
                                                                       ConfiguracaoDto.Saida.DescontarValorIcmsDesonerado.Valor,
                                                                       itemProduto.DepartamentoReferencia,
                                                                       itemProduto.IdPromocaoScanntech,
                                                                       FormulasDifal.ObterPorCodigo(ConfiguracaoDto.Saida.FormulaDifal.Valor),
                                                                       itemProduto.ProdutoServicoLocal.CodigoBeneficioFiscalCreditoPresumido,
                                                                       itemProduto.ProdutoServicoLocal.PercentualCreditoPresumido,
                                                                       FormulasCreditoPresumido.ObterPorCodigo(ConfiguracaoDto.Saida.FormulaCreditoPresumido.Valor),
                                                                       string.Empty,
                                                                       itemProduto.ProdutoServicoLocal.To<ProdutoLocal>().PercentualReformaTributaria,
                                                                       false, 
                                                                       0,
                                                                       string.Empty,
                                                                       0,
                                                                       null);
                    // Same role as the return above: it stops the fallback below from replacing
                    // the NFC-e item.
                    return;
                }
                // Plain exit fuel item for every other movement type, Abastecimento included. It
                // passes 3 before and 3 after PrecoUnitario, where the product classes pass 4 and
                // 4. It also passes the product's Ipi, the pump data and a new NaoAplicavel, and
                // ends with a single null and no ComponentesRemovidos.
                item = new ItemDocumentoFiscalSaidaCombustivel(
                    itemProduto.Abastecimento.Id,
                    itemProduto.Estoque,
                    3,
                    itemProduto.PrecoUnitario,
                    3,
                    itemProduto.Desconto,
                    0,
                    itemProduto.Acrescimo,
                    0,
                    0,
                    0,
                    itemProduto.DataHora,
                    string.Empty,
                    itemProduto.ProdutoServicoLocal.ProdutoServicoHistorico,
                    itemProduto.ProdutoServicoLocal.ProdutoServicoEmpresaReferencia,
                    itemProduto.ProdutoServicoLocal.Ncm.NcmNbs,
                    empresa,
                    pessoa,
                    !itemProduto.Ativo,
                    itemProduto.ObservacaoToString,
                    itemProduto.Vendedor?.PessoaHistorico,
                    itemProduto.TabelaPrecoLocal?.TabelaPrecoDto?.Morfar(),
                    operacaoFiscal,
                    itemProduto.ProdutoServicoLocal.To<ProdutoLocal>().Percentual,
                    itemProduto.ProdutoServicoLocal.To<ProdutoLocal>().Ipi,
                    itemProduto.ProdutoServicoLocal.Pis,
                    itemProduto.ProdutoServicoLocal.Cofins,
                    AutorizacaoProjection.MorfarCollection(itemProduto.Autorizacoes),
                    itemProduto.ProdutoServicoLocal.Cest,
                    null,
                    itemProduto.LimiteDesconto,
                    itemProduto.Abastecimento.NumeroDoBicoNoSoftware,
                    itemProduto.Abastecimento.NumeroDaBomba,
                    itemProduto.Abastecimento.NumeroDoTanque,
                    itemProduto.Abastecimento.EncerranteInicial,
                    itemProduto.Abastecimento.EncerranteFinal,
                    itemProduto.Abastecimento.ValorTotal,
                    string.Empty,
                    string.Empty,
                    itemProduto.ProdutoServicoLocal.PesoBruto,
                    itemProduto.ProdutoServicoLocal.PesoLiquido,
                    new NaoAplicavel(),
                    string.Empty,
                    string.Empty,
                    false,
                    ConfiguracaoDto.Saida.DescontarValorIcmsDesonerado.Valor,
                    itemProduto.DepartamentoReferencia,
                    itemProduto.IdPromocaoScanntech,
                    FormulasDifal.ObterPorCodigo(ConfiguracaoDto.Saida.FormulaDifal.Valor),
                    itemProduto.ProdutoServicoLocal.CodigoBeneficioFiscalCreditoPresumido,
                    itemProduto.ProdutoServicoLocal.PercentualCreditoPresumido,
                    FormulasCreditoPresumido.ObterPorCodigo(ConfiguracaoDto.Saida.FormulaCreditoPresumido.Valor),
                    string.Empty,
                    itemProduto.ProdutoServicoLocal.To<ProdutoLocal>().PercentualReformaTributaria,
                    false, 
                    0,
                    string.Empty,
                    0,
                    null);
            });

            // Service callback, which receives the item typed as ItemDocumentoFiscalServico and,
            // like the fuel callback, uses returns that leave only the lambda. Services read Iss
            // and CodigoTributacaoMunicipio through To<ServicoLocal>() and take Quantidade instead
            // of a stock object. They take PercentualReformaTributaria and DescritivoConcatenado
            // from the view model. Every service constructor receives the customer's municipality
            // IBGE code twice.
            _item.ToDo<ViewModels.ItemDocumentoFiscalServico>(itemServico =>
            {
                // PedidoVenda selects the cupom fiscal service class and Orcamento the NFC-e
                // service class. Any other type reaches the plain exit service class.
                if (_preDocumentoFiscal.TipoMovimentacao == TipoMovimentacao.PedidoVenda)
                {
                    // Cupom fiscal service item. Both municipality arguments fall back to 9999999
                    // when EnderecoPrincipal.Municipio is null; for example, a customer whose main
                    // address has no municipality passes 9999999 twice. This is the only service
                    // branch that calls ObterPermiteDescontoIss on the pre-document and the only
                    // one passing IndiceAliquotaEcf. It passes no observation text.
                    item = new ItemDocumentoFiscalSaidaServicoCupomFiscal(itemServico.Quantidade,
                                                                          itemServico.PrecoUnitario,
                                                                          itemServico.Desconto,
                                                                          itemServico.Acrescimo,
                                                                          itemServico.DataHora,
                                                                          itemServico.ProdutoServicoLocal.ProdutoServicoHistorico,
                                                                          itemServico.ProdutoServicoLocal.ProdutoServicoEmpresaReferencia,
                                                                          itemServico.ProdutoServicoLocal.Ncm.NcmNbs,
                                                                          empresa,
                                                                          pessoa,
                                                                          !itemServico.Ativo,
                                                                          itemServico.Vendedor?.PessoaHistorico,
                                                                          pessoa.EnderecoPrincipal.Municipio?.CodigoIbge ?? 9999999,
                                                                          pessoa.EnderecoPrincipal.Municipio?.CodigoIbge ?? 9999999,
                                                                          operacaoFiscal,
                                                                          itemServico.ProdutoServicoLocal.To<ServicoLocal>().Iss,
                                                                          itemServico.ProdutoServicoLocal.Pis,
                                                                          itemServico.ProdutoServicoLocal.Cofins,
                                                                          AutorizacaoProjection.MorfarCollection(itemServico.Autorizacoes),
                                                                          itemServico.LimiteDesconto,
                                                                          _preDocumentoFiscal.ObterPermiteDescontoIss(),
                                                                          itemServico.IndiceAliquotaEcf,
                                                                          string.Empty,
                                                                          string.Empty,
                                                                          itemServico.ProdutoServicoLocal.To<ServicoLocal>().CodigoTributacaoMunicipio,
                                                                          itemServico.DepartamentoReferencia,
                                                                          itemServico.TabelaPrecoLocal?.TabelaPrecoDto?.Morfar(),
                                                                          itemServico.DescritivoConcatenado,
                                                                          itemServico.PercentualReformaTributaria,
                                                                          false, 
                                                                          0);
                    // Leaves the lambda so the fallback constructor below does not overwrite the
                    // cupom fiscal service item.
                    return;
                }
                // Reached only for movements other than PedidoVenda, because of the return above.
                if (_preDocumentoFiscal.TipoMovimentacao == TipoMovimentacao.Orcamento)
                {
                    // NFC-e service item. Unlike the product and fuel NFC-e calls, it passes 4
                    // before PrecoUnitario but 3 after it. It passes the observation text, null in
                    // the slot after the authorizations, and a trailing true. The municipality
                    // fallback is the same 9999999 used in the cupom fiscal branch.
                    item = new ItemDocumentoFiscalSaidaServicoNfce(itemServico.Quantidade,
                                                                   4,
                                                                   itemServico.PrecoUnitario,
                                                                   3,
                                                                   itemServico.Desconto,
                                                                   0,
                                                                   itemServico.Acrescimo,
                                                                   0,
                                                                   0,
                                                                   0,
                                                                   itemServico.DataHora,
                                                                   string.Empty,
                                                                   itemServico.ProdutoServicoLocal.ProdutoServicoHistorico,
                                                                   itemServico.ProdutoServicoLocal.ProdutoServicoEmpresaReferencia,
                                                                   itemServico.ProdutoServicoLocal.Ncm.NcmNbs,
                                                                   empresa,
                                                                   pessoa,
                                                                   !itemServico.Ativo,
                                                                   itemServico.ObservacaoToString,
                                                                   itemServico.Vendedor?.PessoaHistorico,
                                                                   itemServico.TabelaPrecoLocal?.TabelaPrecoDto?.Morfar(),
                                                                   pessoa.EnderecoPrincipal.Municipio?.CodigoIbge ?? 9999999,
                                                                   pessoa.EnderecoPrincipal.Municipio?.CodigoIbge ?? 9999999,
                                                                   operacaoFiscal,
                                                                   itemServico.ProdutoServicoLocal.To<ServicoLocal>().Iss,
                                                                   itemServico.ProdutoServicoLocal.Pis,
                                                                   itemServico.ProdutoServicoLocal.Cofins,
                                                                   AutorizacaoProjection.MorfarCollection(itemServico.Autorizacoes),
                                                                   null,
                                                                   itemServico.LimiteDesconto,
                                                                   string.Empty,
                                                                   string.Empty,
                                                                   itemServico.ProdutoServicoLocal.To<ServicoLocal>().CodigoTributacaoMunicipio,
                                                                   itemServico.DepartamentoReferencia,
                                                                   itemServico.DescritivoConcatenado,
                                                                   itemServico.PercentualReformaTributaria,
                                                                   false, 
                                                                   0,
                                                                   true);
                    // Prevents the plain exit service constructor below from replacing the NFC-e
                    // item.
                    return;
                }

                // Plain exit service item for all other movement types, Abastecimento included. It
                // passes 3 before and 3 after PrecoUnitario and ends with null followed by true,
                // one argument more than the NFC-e service call.
                item = new ItemDocumentoFiscalSaidaServico(itemServico.Quantidade,
                                                           3,
                                                           itemServico.PrecoUnitario,
                                                           3,
                                                           itemServico.Desconto,
                                                           0,
                                                           itemServico.Acrescimo,
                                                           0,
                                                           0,
                                                           0,
                                                           itemServico.DataHora,
                                                           string.Empty,
                                                           itemServico.ProdutoServicoLocal.ProdutoServicoHistorico,
                                                           itemServico.ProdutoServicoLocal.ProdutoServicoEmpresaReferencia,
                                                           itemServico.ProdutoServicoLocal.Ncm.NcmNbs,
                                                           empresa,
                                                           pessoa,
                                                           !itemServico.Ativo,
                                                           itemServico.ObservacaoToString,
                                                           itemServico.Vendedor?.PessoaHistorico,
                                                           itemServico.TabelaPrecoLocal?.TabelaPrecoDto?.Morfar(),
                                                           pessoa.EnderecoPrincipal.Municipio?.CodigoIbge ?? 9999999,
                                                           pessoa.EnderecoPrincipal.Municipio?.CodigoIbge ?? 9999999,
                                                           operacaoFiscal,
                                                           itemServico.ProdutoServicoLocal.To<ServicoLocal>().Iss,
                                                           itemServico.ProdutoServicoLocal.Pis,
                                                           itemServico.ProdutoServicoLocal.Cofins,
                                                           AutorizacaoProjection.MorfarCollection(itemServico.Autorizacoes),
                                                           null,
                                                           itemServico.LimiteDesconto,
                                                           string.Empty,
                                                           string.Empty,
                                                           itemServico.ProdutoServicoLocal.To<ServicoLocal>().CodigoTributacaoMunicipio,
                                                           itemServico.DepartamentoReferencia,
                                                           itemServico.DescritivoConcatenado,
                                                           itemServico.PercentualReformaTributaria,
                                                           false, 
                                                           0,
                                                           null,
                                                           true);
            });

            // Returns whatever the callbacks assigned, or null if none did. Both fields keep their
            // values, so a later Criar without new setter calls rebuilds from the same inputs.
            return item;
        }
    }
}
