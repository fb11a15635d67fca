/*
 * Applies one bulk change to a selection of company-level product and service records, choosing
 * the work by the field held in the change's CampoAlterar. CampoAlterar is cast to a concrete
 * subtype that matches the field (reference, text, decimal, integer, boolean, or
 * code/description), and its value is written in one of three ways. Some cases hand the records to
 * an Atualizar* helper of this class and then save the entities it returns through a repository
 * Update. Other cases mutate the loaded entities in place and save them. The rest call a targeted
 * repository method with record Ids, with ProdutoServicoReferencia links, or with stock
 * references, so nothing is changed in memory. Any field without a case throws.
 */
using MelriRa.Application.Core.Contracts.AlteracoesRapidasModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Pagination;
using MelriRa.Domain.Core.Specifications;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.AlteracoesRapidas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Opcionais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.UnidadeMedidaTributavel;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Interfaces.Repositories.Auxiliares;
using MelriRa.Domain.Main.Interfaces.Repositories.Cadastros;
using MelriRa.Domain.Main.Specifications.CadastrosSpecifications.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Core.Specifications.Calculadoras;
using MelriRa.Infrastructure.Crosscutting.Core.Specifications.Composites;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Enum.Auxiliares;
using MelriRa.Infrastructure.Crosscutting.Enum.Financeiro;
using MelriRa.Infrastructure.Crosscutting.Enum.PaginationEnum;
using MelriRa.Infrastructure.Crosscutting.Enum.Sat;
using MelriRa.Infrastructure.Crosscutting.Enum.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Enum.Vendas;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Helper.Comparers;
using MelriRa.Infrastructure.Crosscutting.Helper.Mensagens;
using MelriRa.Infrastructure.Crosscutting.Model.ExportacaoDados.GerenciadorContabil;
using MelriRa.Infrastructure.Crosscutting.Model.ExportacaoDados.Simples;
using MelriRa.Infrastructure.Crosscutting.Model.ReferenciasPrecoEtiqueta;
using MelriRa.Infrastructure.Data.Core.Context.MainPanel;
using MelriRa.Infrastructure.Data.Core.Specifications.Composites;
using MongoDB.Bson;
using MoreLinq;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class AlteracaoRapidaAppService : IAlteracaoRapidaAppService, IReferenciaEmpresaAppService<AlteracaoRapidaDto>
    {
        /// <summary>
        /// Requires CampoAlterar to be the subtype each case casts it to; with the `as` casts, a
        /// mismatched subtype yields null, and the value read that follows throws
        /// NullReferenceException. emitente is used only by the NCM_NBS/GNB case, and nomeUsuario
        /// only by the price and index cases. A selection with zero items still reaches the
        /// repositories, with empty sequences.
        /// </summary>
        private void AplicarAlteracao(AlteracaoRapida alteracaoRapida,
                                        IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa,
                                        Pessoa emitente, string nomeUsuario)
        {
            // Each case writes through a specific repository.
            // _produtoServicoEmpresaRepositoryWrite is keyed by the item's own Id, and
            // _produtoServicoRepositoryWrite by ProdutoServicoReferencia.
            // _produtoEmpresaRepositoryBaseWrite, _precoRepositoryWrite and
            // _estoqueRepositoryWrite cover the product-only data.
            switch (alteracaoRapida.CampoAlterar.Campo)
            {
                case OpcaoCampoAlteracaoRapida.CEST:
                    // AtualizarCest returns the entities to persist, and only that returned
                    // sequence is saved, not the original selection.
                    var lProdutosCest = AtualizarCest(alteracaoRapida, produtosServicosEmpresa);
                    _produtoServicoEmpresaRepositoryWrite.Update(lProdutosCest);
                    break;

                case OpcaoCampoAlteracaoRapida.CodigoBeneficioFiscalUf:
                    var lProdutosCodigoBeneficioFiscalUf = AtualizarCodigoBeneficioFiscalUf(alteracaoRapida, produtosServicosEmpresa);
                    _produtoServicoEmpresaRepositoryWrite.Update(lProdutosCodigoBeneficioFiscalUf);
                    break;

                case OpcaoCampoAlteracaoRapida.SistematicaAtacadista:
                    var lProdutosAtacadista = AtualizarSistematicaAtacadista(alteracaoRapida, produtosServicosEmpresa);
                    _produtoServicoEmpresaRepositoryWrite.Update(lProdutosAtacadista);
                    break;

                case OpcaoCampoAlteracaoRapida.CodigoInformacaoAdicional:
                    var lProdutosCodigoInformacaoAdicional = AtualizarCodigoInformacaoAdicional(alteracaoRapida, produtosServicosEmpresa);
                    _produtoServicoEmpresaRepositoryWrite.Update(lProdutosCodigoInformacaoAdicional);
                    break;

                case OpcaoCampoAlteracaoRapida.TributacaoEstadual:
                    // The state tax reference is written by Id for every selected item, products
                    // and services alike.
                    var campoTributacaoEstadual = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaReferencia);

                    _produtoServicoEmpresaRepositoryWrite.AtualizarTributacaoEstadual(produtosServicosEmpresa.Select(x => x.Id), campoTributacaoEstadual.Referencia);
                    // This second call stamps the last state-tax change date for the same Ids, and
                    // it runs after the value is written. The municipal and federal cases below
                    // have no matching date call.
                    _produtoServicoEmpresaRepositoryWrite.AtualizarDataUltimaAlteracaoTributacaoEstadual(produtosServicosEmpresa.Select(x => x.Id));

                    break;

                case OpcaoCampoAlteracaoRapida.TributacaoIbsCbs:
                    var campoTributacaoIbsCbs = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaReferencia);

                    // Same two-step pattern as the state tax case: first write the reference, then
                    // record the IBS/CBS last-change date.
                    _produtoServicoEmpresaRepositoryWrite.AtualizarTributacaoIbsCbs(produtosServicosEmpresa.Select(x => x.Id), campoTributacaoIbsCbs.Referencia);
                    _produtoServicoEmpresaRepositoryWrite.AtualizarDataUltimaAlteracaoTributacaoIbsCbs(produtosServicosEmpresa.Select(x => x.Id));

                    break;

                case OpcaoCampoAlteracaoRapida.TributacaoIs:
                    var campoTributacaoIs = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaReferencia);

                    // Same pattern again for IS: the reference is written first, then its own
                    // change date is stamped.
                    _produtoServicoEmpresaRepositoryWrite.AtualizarTributacaoIs(produtosServicosEmpresa.Select(x => x.Id), campoTributacaoIs.Referencia);
                    _produtoServicoEmpresaRepositoryWrite.AtualizarDataUltimaAlteracaoTributacaoIs(produtosServicosEmpresa.Select(x => x.Id));

                    break;

                case OpcaoCampoAlteracaoRapida.TributacaoMunicipal:
                    var campoTributacaoMunicipal = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaReferencia);

                    // Only the reference is written here, and no last-change date is recorded,
                    // unlike the state, IBS/CBS and IS cases.
                    _produtoServicoEmpresaRepositoryWrite.AtualizarTributacaoMunicipal(produtosServicosEmpresa.Select(x => x.Id), campoTributacaoMunicipal.Referencia);

                    break;

                case OpcaoCampoAlteracaoRapida.TributacaoFederal:
                    var campoTributacaoFederal = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaReferencia);

                    _produtoServicoEmpresaRepositoryWrite.AtualizarTributacaoFederal(produtosServicosEmpresa.Select(x => x.Id), campoTributacaoFederal.Referencia);

                    break;

                case OpcaoCampoAlteracaoRapida.UnidadeMedida:
                    // The result of this helper is saved through the product/service repository,
                    // not the company-level one. The unit of measure lives on the record reached
                    // through ProdutoServicoReferencia.
                    var listaProdutoServicoUnidadeMedida = AtualizarUnidadeMedida(alteracaoRapida, produtosServicosEmpresa);
                    _produtoServicoRepositoryWrite.Update(listaProdutoServicoUnidadeMedida);
                    break;

                case OpcaoCampoAlteracaoRapida.UnidadeMedidaTributavel:
                    var listaProdutoServicoUnidadeMedidaTribuavel = AtualizarUnidadeMedidaTributavel(alteracaoRapida, produtosServicosEmpresa);
                    _produtoServicoRepositoryWrite.Update(listaProdutoServicoUnidadeMedidaTribuavel);
                    break;

                case OpcaoCampoAlteracaoRapida.Subgrupo:
                    var campoSubgrupo = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaReferencia);

                    // Subgroup is set on the linked product/service records, found through each
                    // item's ProdutoServicoReferencia rather than its Id.
                    _produtoServicoRepositoryWrite.AtualizarSubgrupo(produtosServicosEmpresa.Select(x => x.ProdutoServicoReferencia), campoSubgrupo.Referencia);
                    break;

                case OpcaoCampoAlteracaoRapida.CodigoContabilEntrada:
                    var campoCodigoContabilEntrada = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaTexto);

                    // The entry and exit accounting codes go through IsEmptyUseNull before being
                    // stored. The IMendes code and description cases further down pass their text
                    // unchanged.
                    _produtoServicoRepositoryWrite.AtualizarCodigoContabilEntrada(produtosServicosEmpresa.Select(x => x.ProdutoServicoReferencia), campoCodigoContabilEntrada.Informacao.IsEmptyUseNull());

                    break;

                case OpcaoCampoAlteracaoRapida.CodigoContabilSaida:
                    var campoCodigoContabilSaida = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaTexto);

                    _produtoServicoRepositoryWrite.AtualizarCodigoContabilSaida(produtosServicosEmpresa.Select(x => x.ProdutoServicoReferencia), campoCodigoContabilSaida.Informacao.IsEmptyUseNull());

                    break;

                case OpcaoCampoAlteracaoRapida.TipoItem:
                    var campoTipoItem = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaCodigoDescricao);

                    // TipoItem and GeneroItem store the Codigo of the chosen option. IAT, further
                    // down, stores the Descricao instead.
                    _produtoServicoRepositoryWrite.AtualizarTipoItem(produtosServicosEmpresa.Select(x => x.ProdutoServicoReferencia), campoTipoItem.Codigo);

                    break;

                case OpcaoCampoAlteracaoRapida.GeneroItem:
                    var campoGeneroItem = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaCodigoDescricao);

                    _produtoServicoRepositoryWrite.AtualizarGeneroItem(produtosServicosEmpresa.Select(x => x.ProdutoServicoReferencia), campoGeneroItem.Codigo);
                    break;

                // NCM_NBS and GNB fall through to the same handler. It is the only place that
                // receives the emitente, and its result is saved through the product-level base
                // repository.
                case OpcaoCampoAlteracaoRapida.NCM_NBS:
                case OpcaoCampoAlteracaoRapida.GNB:
                    var lProdutosStatusNCM = AtualizarNcmNbs(alteracaoRapida, produtosServicosEmpresa, emitente);
                    _produtoEmpresaRepositoryBaseWrite.Update(lProdutosStatusNCM);
                    break;

                case OpcaoCampoAlteracaoRapida.Marca:
                    var campoMarca = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaReferencia);

                    _produtoServicoRepositoryWrite.AtualizarMarca(produtosServicosEmpresa.Select(x => x.ProdutoServicoReferencia), campoMarca.Referencia);
                    break;

                case OpcaoCampoAlteracaoRapida.PrecoVenda:
                    // Price changes apply only to ProdutoEmpresa items, so services in the
                    // selection are skipped. For example, a selection of two products and one
                    // service produces two Preco entries.
                    var precoVenda = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaDecimal);

                    var listaPrecoVenda = new List<Preco>();
                    foreach (var produtoEmpresa in produtosServicosEmpresa.OfType<ProdutoEmpresa>())
                    {
                        // The new sale value is set on the loaded Preco first, so the factory
                        // below reads the updated sale value alongside the untouched cost.
                        produtoEmpresa.Preco.Venda.AlterarValor(precoVenda.Valor);
                        // A full Preco is rebuilt with both sale and cost, the existing Preco Id
                        // and the current user name. The repository Update therefore targets the
                        // existing price record, and the user is recorded with it.
                        var precoVendaAlterado = FluentFactory<PrecoFactory>.
                            Init().
                            SetarPrecoVenda(produtoEmpresa.Preco.Venda).
                            SetarPrecoCusto(produtoEmpresa.Preco.Custo).
                            SetarId(produtoEmpresa.Preco.Id).
                            SetarNomeUsuario(nomeUsuario).
                            Criar();

                        listaPrecoVenda.Add(precoVendaAlterado);
                    }

                    // All rebuilt prices are saved in one Update call after the loop, not one call
                    // per product.
                    _precoRepositoryWrite.Update(listaPrecoVenda);

                    break;

                case OpcaoCampoAlteracaoRapida.PrecoCusto:
                    var precoCusto = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaDecimal);

                    var listaPrecoCusto = new List<Preco>();
                    // Mirror of the sale-price case: cost is changed in place, and the rebuilt
                    // Preco keeps the current sale value.
                    foreach (var produtoEmpresa in produtosServicosEmpresa.OfType<ProdutoEmpresa>())
                    {
                        produtoEmpresa.Preco.Custo.AlterarValor(precoCusto.Valor);
                        var precoCustoAlterado = FluentFactory<PrecoFactory>.
                            Init().
                            SetarPrecoVenda(produtoEmpresa.Preco.Venda).
                            SetarPrecoCusto(produtoEmpresa.Preco.Custo).
                            SetarId(produtoEmpresa.Preco.Id).
                            SetarNomeUsuario(nomeUsuario).
                            Criar();

                        listaPrecoCusto.Add(precoCustoAlterado);
                    }

                    // Saves every rebuilt cost price in a single batch.
                    _precoRepositoryWrite.Update(listaPrecoCusto);

                    break;

                case OpcaoCampoAlteracaoRapida.PercentualLimiteDesconto:
                    // The discount limit and production environment helpers return product-level
                    // entities, and those are saved through the product base repository.
                    var lProdutoLimiteDesconto = AtualizarPercentualLimiteDesconto(alteracaoRapida, produtosServicosEmpresa);
                    _produtoEmpresaRepositoryBaseWrite.Update(lProdutoLimiteDesconto);
                    break;

                case OpcaoCampoAlteracaoRapida.AmbienteProducao:
                    var lProdutoStatusAmbiente = AtualizarAmbienteProducao(alteracaoRapida, produtosServicosEmpresa);
                    _produtoEmpresaRepositoryBaseWrite.Update(lProdutoStatusAmbiente);
                    break;

                case OpcaoCampoAlteracaoRapida.PercentualComissao:
                    var campoPercentualComissao = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaDecimal);

                    // Commission is a company-level value written by Id. Cashback, just below, is
                    // written on the linked product/service record instead.
                    _produtoServicoEmpresaRepositoryWrite.AtualizarPercentualComissao(produtosServicosEmpresa.Select(x => x.Id), campoPercentualComissao.Valor);
                    break;

                case OpcaoCampoAlteracaoRapida.PercentualCashback:

                    var campoPercentualCashback = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaDecimal);

                    _produtoServicoRepositoryWrite.AtualizarPercentualCashback(produtosServicosEmpresa.Select(x => x.ProdutoServicoReferencia), campoPercentualCashback.Valor);
                    break;

                case OpcaoCampoAlteracaoRapida.DiasContatoPosVenda:
                    var campoDiasContatoPosVenda = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaInteiro);

                    // Takes the integer subtype, so the post-sale contact interval is whole days
                    // from CampoAlteracaoRapidaInteiro.
                    _produtoServicoRepositoryWrite.AtualizarDiasContatoPosVenda(produtosServicosEmpresa.Select(x => x.ProdutoServicoReferencia), campoDiasContatoPosVenda.Valor);

                    break;

                case OpcaoCampoAlteracaoRapida.CodigoIMendes:
                    var campoCodigoIMendes = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaTexto);
                    // The IMendes code text is passed as entered, with no empty-to-null
                    // conversion.
                    _produtoServicoRepositoryWrite.AtualizarCodigoIMendes(produtosServicosEmpresa.Select(x => x.ProdutoServicoReferencia), campoCodigoIMendes.Informacao);

                    break;

                case OpcaoCampoAlteracaoRapida.DescricaoIMendes:
                    var campoDescricaoIMendes = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaTexto);

                    _produtoServicoRepositoryWrite.AtualizarDescricaoIMendes(produtosServicosEmpresa.Select(x => x.ProdutoServicoReferencia), campoDescricaoIMendes.Informacao);

                    break;

                case OpcaoCampoAlteracaoRapida.PermiteVendaFracionada:
                    var campoPermiteVendaFracionada = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaBoolean);

                    // Stock settings exist only for products. Each ProdutoEmpresa contributes its
                    // EstoqueReferencia, and the stock repository updates those stock records
                    // directly.
                    _estoqueRepositoryWrite.AtualizarPermiteVendaFracionada(produtosServicosEmpresa.OfType<ProdutoEmpresa>().Select(x => x.EstoqueReferencia), campoPermiteVendaFracionada.Valor);
                    break;

                case OpcaoCampoAlteracaoRapida.QuantidadeMinimaEstoque:
                    var campoQuantidadeMinimaEstoque = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaDecimal);

                    // Minimum and maximum stock quantities follow the same path, products only and
                    // addressed by stock reference. Each is set independently, and no check
                    // between them happens here.
                    _estoqueRepositoryWrite.AtualizarQuantidadeMinimaEstoque(produtosServicosEmpresa.OfType<ProdutoEmpresa>().Select(x => x.EstoqueReferencia), campoQuantidadeMinimaEstoque.Valor);
                    break;

                case OpcaoCampoAlteracaoRapida.QuantidadeMaximaEstoque:
                    var campoQuantidadeMaximaEstoque = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaDecimal);

                    _estoqueRepositoryWrite.AtualizarQuantidadeMaximaEstoque(produtosServicosEmpresa.OfType<ProdutoEmpresa>().Select(x => x.EstoqueReferencia), campoQuantidadeMaximaEstoque.Valor);
                    break;

                case OpcaoCampoAlteracaoRapida.Localizacao:
                    var campoLocalizacao = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaReferencia);

                    // Location is a reference stored per company-level item and written by Id.
                    _produtoServicoEmpresaRepositoryWrite.AtualizarLocalizacao(produtosServicosEmpresa.Select(x => x.Id), campoLocalizacao.Referencia);
                    break;

                case OpcaoCampoAlteracaoRapida.Pesavel:
                    var campoPesavel = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaBoolean);

                    var lProdutos = produtosServicosEmpresa.OfType<ProdutoEmpresa>();
                    foreach (var produtoEmpresa in lProdutos)
                    {
                        // The weighable flag is set on each product in memory, and the same
                        // filtered sequence is then handed to Update. Services are neither changed
                        // nor saved.
                        produtoEmpresa.AtualizarPesavel(campoPesavel.Valor);
                    }

                    _produtoServicoEmpresaRepositoryWrite.Update(lProdutos);

                    break;

                case OpcaoCampoAlteracaoRapida.DisponivelApp:
                    var campoDisponivelApp = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaBoolean);

                    var lProdutosDisponivelApp = produtosServicosEmpresa.OfType<ProdutoEmpresa>();
                    foreach (var produtoServicoEmpresa in produtosServicosEmpresa)
                    {
                        produtoServicoEmpresa.SetarDisponivelApp(campoDisponivelApp.Valor);
                    }

                    _produtoServicoEmpresaRepositoryWrite.Update(lProdutosDisponivelApp);

                    break;

                case OpcaoCampoAlteracaoRapida.Caracteristica:
                    var campoCaracteristica = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaTexto);

                    _produtoServicoRepositoryWrite.AtualizarCaracteristica(produtosServicosEmpresa.Select(x => x.ProdutoServicoReferencia), campoCaracteristica.Informacao);
                    break;

                case OpcaoCampoAlteracaoRapida.CodigoBeneficioPresumido:
                    var lProdutosCodigoBeneficioPresumido = AtualizarCodigoBeneficioPresumido(alteracaoRapida, produtosServicosEmpresa);
                    _produtoServicoEmpresaRepositoryWrite.Update(lProdutosCodigoBeneficioPresumido);
                    break;

                case OpcaoCampoAlteracaoRapida.PercentualCreditoPresumido:
                    var lProdutosPercentualCreditoPresumido = AtualizarPercentualCreditoPresumido(alteracaoRapida, produtosServicosEmpresa);
                    _produtoServicoEmpresaRepositoryWrite.Update(lProdutosPercentualCreditoPresumido);
                    break;

                case OpcaoCampoAlteracaoRapida.IAT:
                    var campoIAT = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaCodigoDescricao);

                    // IAT takes the Descricao of the chosen option, not its Codigo.
                    _produtoServicoRepositoryWrite.AtualizarIat(produtosServicosEmpresa.Select(x => x.ProdutoServicoReferencia) ,campoIAT.Descricao);
                    break;

                case OpcaoCampoAlteracaoRapida.AjusteEInformacaoValorProvenienteDocumentoFiscal:
                    var campoAjusteEInformacaoValorProvenienteDocumentoFiscal = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaReferencia);

                    // The document-adjustment reference is written by Id for every selected item.
                    _produtoServicoEmpresaRepositoryWrite.AtualizarAjusteEInformacaoValorProvenienteDocumentoFiscal(produtosServicosEmpresa.Select(x => x.Id), campoAjusteEInformacaoValorProvenienteDocumentoFiscal.Referencia);
                    break;

                case OpcaoCampoAlteracaoRapida.Desdobro:
                    var lProdutosDesdobro = AtualizarDesdobro(alteracaoRapida, produtosServicosEmpresa);
                    _produtoServicoEmpresaRepositoryWrite.Update(lProdutosDesdobro);
                    break;

                case OpcaoCampoAlteracaoRapida.CodigoTributacaoMunicipio:
                    // Only ServicoEmpresa items are passed to the helper, so products in the
                    // selection are left out of the municipal tax code change.
                    var lProdutosCodigoTributacaoMunicipio = AtualizarCodigoTributacaoMunicipio(alteracaoRapida, produtosServicosEmpresa.OfType<ServicoEmpresa>());
                    _produtoServicoEmpresaRepositoryWrite.Update(lProdutosCodigoTributacaoMunicipio);
                    break;

                case OpcaoCampoAlteracaoRapida.IndicadorOperacaoIbsCbs:
                    var lProdutosIndicadorOperacaoIbsCbs = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaTexto);

                    // The IBS/CBS operation indicator arrives as text, is converted with ToInt,
                    // and is written only for services, through their ProdutoServicoReferencia.
                    _produtoServicoRepositoryWrite.AtualizarIndicadorOperacaoIbsCbs(produtosServicosEmpresa.OfType<ServicoEmpresa>().Select(x => x.ProdutoServicoReferencia), lProdutosIndicadorOperacaoIbsCbs.Informacao.ToInt());
                    break;

                case OpcaoCampoAlteracaoRapida.Vendavel:
                    var lProdutosVendavel = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaBoolean);

                    // Unlike the product-only flags above, the sellable flag is set on every
                    // selected item, products and services, and the whole selection is saved.
                    foreach (var produtoServicoEmpresa in produtosServicosEmpresa)
                    {
                        produtoServicoEmpresa.AtualizarVendavel(lProdutosVendavel.Valor);
                    }

                    _produtoServicoEmpresaRepositoryWrite.Update(produtosServicosEmpresa);

                    break;

                case OpcaoCampoAlteracaoRapida.ReferenciaPrecoBasePrecoEtiqueta:
                    // The base value for the label price reference is a decimal and applies only
                    // to products.
                    var campoBasePreco = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaDecimal);

                    var lProdutos2 = produtosServicosEmpresa.OfType<ProdutoEmpresa>();
                    foreach (var produtoEmpresa in lProdutos2)
                    {
                        produtoEmpresa.AtualizarBaseCalculoReferenciaPrecoEtiqueta(campoBasePreco.Valor);
                    }

                    _produtoEmpresaRepositoryBaseWrite.Update(lProdutos2);

                    break;

                case OpcaoCampoAlteracaoRapida.ReferenciaPrecoEtiqueta:
                    var campoReferencia = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaCodigoDescricao);

                    // The code is resolved to a ReferenciasPrecoEtiqueta value once, before the
                    // loop. Every product then receives the same resolved value.
                    var referenciaPrecoEtiquetaEnum = ReferenciasPrecoEtiqueta.ObterPorCodigo(campoReferencia.Codigo);

                    var lProdutos1 = produtosServicosEmpresa.OfType<ProdutoEmpresa>();
                    foreach (var produtoEmpresa in lProdutos1)
                    {
                        produtoEmpresa.AtualizarReferenciaPrecoEtiqueta(referenciaPrecoEtiquetaEnum);
                    }

                    // Products updated with the label price reference are saved through the
                    // product base repository, as in the base-value case.
                    _produtoEmpresaRepositoryBaseWrite.Update(lProdutos1);

                    break;

                case OpcaoCampoAlteracaoRapida.IndiceCalculoPrecoVenda:
                    var referenciaIndiceCalculoPrecoVenda = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaReferencia).Referencia;

                    // The sale-price index is written by Id and passes nomeUsuario, so the
                    // repository can record who made the change. The cost-index case below does
                    // the same.
                    _produtoServicoEmpresaRepositoryWrite.AtualizarIndiceCalculoPrecoVenda(produtosServicosEmpresa.Select(x => x.Id), referenciaIndiceCalculoPrecoVenda, nomeUsuario);

                    break;

                case OpcaoCampoAlteracaoRapida.IndiceCalculoPrecoCusto:
                    var referenciaIndiceCalculoPrecoCusto = (alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaReferencia).Referencia;

                    _produtoServicoEmpresaRepositoryWrite.AtualizarIndiceCalculoPrecoCusto(produtosServicosEmpresa.Select(x => x.Id), referenciaIndiceCalculoPrecoCusto, nomeUsuario);

                    break;
                default:
                    // Fields with no case here stop the change with an exception. The message
                    // names both the field and the change's Origem, using their descriptions.
                    throw new Exception($"Campo {alteracaoRapida.CampoAlterar.Campo.RetornarDescricao()} não implementado para alteração em {alteracaoRapida.Origem.RetornarDescricao()}!");
            }
        }
    }
}
