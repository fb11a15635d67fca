/*
 * Selects the company's product and service records that match the filter field of a quick-change
 * request. ObterProdutosServicosEmpresa starts from a company specification built from the user's
 * IdEmpresa. It switches on the filter field's option and casts CampoFiltro to the concrete field
 * class that option carries. It then queries in one of four ways: a specification passed to Find,
 * a property match through GetIn, a match on the underlying product or service through
 * GetInProdutoServico, or a two-step lookup through the price or stock repositories. An option
 * with no case throws an exception.
 */
using MelriRa.Application.Core.Contracts.AlteracoesRapidasModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.AuxiliaresModulo.Validators.AlteracaoRapidaValidator;
using MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.AlteracoesRapidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.AlteracoesRapidas.DadosReferencia;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.BasesCalculoICMS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.EmpresasAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.EmpresasAgg.ObterPorUf;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Estoque;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FabricantesAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FabricantesAgg.ImendesIndustria;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NcmsAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OfertasCondicionais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.UsuariosAgg;
using MelriRa.Domain.Main.Services.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.CustomException;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.GenerosItem;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.ProdutosServicosEmpresaVO;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class AlteracaoRapidaAppService : IAlteracaoRapidaAppService, IReferenciaEmpresaAppService<AlteracaoRapidaDto>
    {
        /// <summary>
        /// Returns the records whose stored value equals the filter's value for the chosen field.
        /// Each case casts CampoFiltro with a direct cast, so a field object of another class than
        /// the case expects fails with InvalidCastException before any query runs.
        /// </summary>
        private IEnumerable<ProdutoServicoEmpresa> ObterProdutosServicosEmpresa(IUsuarioIdentity usuarioIdentity, AlteracaoRapida alteracaoRapida)
        {
            // This specification is built from usuarioIdentity.IdEmpresa. It is the base that
            // every Find-based case narrows further, so those queries stay inside the user's
            // company.
            var specProdutoServico = EntityBaseEmpresaSpecification<ProdutoServicoEmpresa>.PorEmpresa(usuarioIdentity.IdEmpresa);

            // Campo is stored as a number and read as the OpcaoCampoAlteracaoRapida enum. A value
            // with no case below leaves the switch and reaches the throw at the end.
            switch ((OpcaoCampoAlteracaoRapida)alteracaoRapida.CampoFiltro.Campo)
            {
                // Ncm and Nbs share one branch, so both options search with the same PorNcmNbs
                // specification and the same text.
                case OpcaoCampoAlteracaoRapida.Ncm:
                case OpcaoCampoAlteracaoRapida.Nbs:

                    // This branch uses the as operator, not a direct cast, to read the text field.
                    var campoNcm = alteracaoRapida.CampoFiltro as CampoAlteracaoRapidaTexto;

                    // The text goes through IsEmptyUseNull before it reaches the specification.
                    return _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorNcmNbs(specProdutoServico, campoNcm.Informacao.IsEmptyUseNull()), usuarioIdentity);

                case OpcaoCampoAlteracaoRapida.Marca:

                    // Marca carries a list of references rather than a single one.
                    var campoMarca = (CampoAlteracaoRapidaListaReferencia)alteracaoRapida.CampoFiltro;
                    // GetIn matches each record's own Id against the list, so the result is the
                    // records whose Id appears in Referencias.
                    return _produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, campoMarca.Referencias, usuarioIdentity);

                case OpcaoCampoAlteracaoRapida.ReferenciaPrecoEtiqueta:

                    var campoReferenciaPrecoEtiqueta = (CampoAlteracaoRapidaCodigoDescricao)alteracaoRapida.CampoFiltro;
                    return _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorReferenciaPrecoEtiqueta(specProdutoServico, campoReferenciaPrecoEtiqueta.Codigo), usuarioIdentity);

                case OpcaoCampoAlteracaoRapida.Cest:

                    var campoCest = (CampoAlteracaoRapidaTexto)alteracaoRapida.CampoFiltro;
                    return _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorCest(specProdutoServico, campoCest.Informacao.IsEmptyUseNull()), usuarioIdentity);

                case OpcaoCampoAlteracaoRapida.CodigoBeneficioFiscalUf:

                    var campoCodigoBeneficioFiscalUf = (CampoAlteracaoRapidaTexto)alteracaoRapida.CampoFiltro;
                    return _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorCodigoBeneficioFiscalUf(specProdutoServico, campoCodigoBeneficioFiscalUf.Informacao.IsEmptyUseNull()), usuarioIdentity);

                case OpcaoCampoAlteracaoRapida.CodigoInformacaoAdicional:

                    var campoCodigoInformacaoAdicional = (CampoAlteracaoRapidaTexto)alteracaoRapida.CampoFiltro;
                    return _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorCodigoInformacaoAdicional(specProdutoServico, campoCodigoInformacaoAdicional.Informacao.IsEmptyUseNull()), usuarioIdentity);

                case OpcaoCampoAlteracaoRapida.Fabricante:

                    // Fabricante carries a single reference. It is wrapped in a one-element list
                    // because GetInProdutoServico takes a collection of values.
                    var campoFabricate = (CampoAlteracaoRapidaReferencia)alteracaoRapida.CampoFiltro;
                    // The selector casts the item to Produto to reach Marca.Id, so the match uses
                    // the product's Marca reference.
                    var marcaServices = _produtoServicoEmpresaRepositoryRead.GetInProdutoServico<ObjectId>(x => ((Produto)x).Marca.Id, new List<ObjectId>() { campoFabricate.Referencia }, usuarioIdentity);
                    return marcaServices;

                case OpcaoCampoAlteracaoRapida.ConfiguracaoTributacaoEstadual:

                    var campoTributacaoEstadual = (CampoAlteracaoRapidaReferencia)alteracaoRapida.CampoFiltro;
                    // The tributação cases pass the reference as a string made by
                    // ObjectId.ToString(). The preço índice cases below pass the ObjectId itself.
                    return _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorTributacaoEstadual(specProdutoServico, campoTributacaoEstadual.Referencia.ToString()), usuarioIdentity);

                case OpcaoCampoAlteracaoRapida.ConfiguracaoTributacaoIbsCbs:

                    var campoTributacaoIbsCbs = (CampoAlteracaoRapidaReferencia)alteracaoRapida.CampoFiltro;
                    return _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorTributacaoIbsCbs(specProdutoServico, campoTributacaoIbsCbs.Referencia.ToString()), usuarioIdentity);

                case OpcaoCampoAlteracaoRapida.ConfiguracaoTributacaoIs:

                    var campoTributacaoIs = (CampoAlteracaoRapidaReferencia)alteracaoRapida.CampoFiltro;
                    return _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorTributacaoIs(specProdutoServico, campoTributacaoIs.Referencia.ToString()), usuarioIdentity);

                case OpcaoCampoAlteracaoRapida.ConfiguracaoTributacaoMunicipal:

                    var campoTributacaoMunicipal = (CampoAlteracaoRapidaReferencia)alteracaoRapida.CampoFiltro;
                    return _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorTributacaoMunicipal(specProdutoServico, campoTributacaoMunicipal.Referencia.ToString()), usuarioIdentity);

                case OpcaoCampoAlteracaoRapida.ConfiguracaoTributacaoFederal:

                    var campoTributacaoFederal = (CampoAlteracaoRapidaReferencia)alteracaoRapida.CampoFiltro;
                    return _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorTributacaoFederal(specProdutoServico, campoTributacaoFederal.Referencia.ToString()), usuarioIdentity);

                case OpcaoCampoAlteracaoRapida.IndiceCalculoPrecoCusto:

                    var campoIndiceCalculoPrecoCusto = (CampoAlteracaoRapidaReferencia)alteracaoRapida.CampoFiltro;
                    // The reference is passed as an ObjectId, with no conversion to string.
                    return _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorIndiceCalculoPrecoCusto(specProdutoServico, campoIndiceCalculoPrecoCusto.Referencia), usuarioIdentity);

                case OpcaoCampoAlteracaoRapida.IndiceCalculoPrecoVenda:

                    var campoIndiceCalculoPrecoVenda = (CampoAlteracaoRapidaReferencia)alteracaoRapida.CampoFiltro;
                    return _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorIndiceCalculoPrecoVenda(specProdutoServico, campoIndiceCalculoPrecoVenda.Referencia), usuarioIdentity);

                case OpcaoCampoAlteracaoRapida.Grupo:

                    var campoGrupo = (CampoAlteracaoRapidaReferencia)alteracaoRapida.CampoFiltro;
                    // Grupo is matched against the item's SubGrupoReferencia.
                    var subGrupoService = _produtoServicoEmpresaRepositoryRead.GetInProdutoServico<ObjectId>(x => x.SubGrupoReferencia, new List<ObjectId>() { campoGrupo.Referencia }, usuarioIdentity);
                    return subGrupoService;

                case OpcaoCampoAlteracaoRapida.UnidadeMedida:

                    var campoUnidadeMedida = (CampoAlteracaoRapidaReferencia)alteracaoRapida.CampoFiltro;
                    // Unit of measure and taxable unit of measure each compare the Id of their own
                    // unit object, taken from the underlying product or service.
                    var produtoServicoEmpresaUnidadeMedida = _produtoServicoEmpresaRepositoryRead.GetInProdutoServico<ObjectId>(x => x.UnidadeMedida.Id, new List<ObjectId>() { campoUnidadeMedida.Referencia }, usuarioIdentity);
                    return produtoServicoEmpresaUnidadeMedida;

                case OpcaoCampoAlteracaoRapida.UnidadeMedidaTributavel:

                    var campoUnidadeMedidaTributavel = (CampoAlteracaoRapidaReferencia)alteracaoRapida.CampoFiltro;
                    var produtoServicoEmpresaUnidadeMedidaTributavel = _produtoServicoEmpresaRepositoryRead.GetInProdutoServico<ObjectId>(x => x.UnidadeMedidaTributavel.Id, new List<ObjectId>() { campoUnidadeMedidaTributavel.Referencia }, usuarioIdentity);
                    return produtoServicoEmpresaUnidadeMedidaTributavel;

                case OpcaoCampoAlteracaoRapida.CodigoContabilEntrada:

                    var campoCodigoContabilEntrada = (CampoAlteracaoRapidaTexto)alteracaoRapida.CampoFiltro;
                    // The contábil code text goes through IsEmptyUseNull and is placed in a
                    // one-element list that GetInProdutoServico matches against
                    // CodigoContabilEntrada.
                    var produtoServicoEmpresaCodigoContabilEntrada = _produtoServicoEmpresaRepositoryRead.GetInProdutoServico<string>(x => x.CodigoContabilEntrada, new List<string>() { campoCodigoContabilEntrada.Informacao.IsEmptyUseNull() }, usuarioIdentity);
                    return produtoServicoEmpresaCodigoContabilEntrada;

                case OpcaoCampoAlteracaoRapida.CodigoContabil:

                    var campoCodigoContabil = (CampoAlteracaoRapidaTexto)alteracaoRapida.CampoFiltro;
                    var produtoServicoEmpresaCodigoContabil = _produtoServicoEmpresaRepositoryRead.GetInProdutoServico<string>(x => x.CodigoContabil, new List<string>() { campoCodigoContabil.Informacao.IsEmptyUseNull() }, usuarioIdentity);
                    return produtoServicoEmpresaCodigoContabil;

                case OpcaoCampoAlteracaoRapida.TipoProdutoServico:

                    var campoTipoProdutoServico = (CampoAlteracaoRapidaCodigoDescricao)alteracaoRapida.CampoFiltro;
                    // TipoItem is matched by its Codigo, an int, taken from the filter's
                    // code-and-description field.
                    var produtoServicoEmpresa = _produtoServicoEmpresaRepositoryRead.GetInProdutoServico<int>(x => x.TipoItem.Codigo, new List<int>() { campoTipoProdutoServico.Codigo }, usuarioIdentity);
                    return produtoServicoEmpresa;

                case OpcaoCampoAlteracaoRapida.GeneroItem:

                    var campoGeneroItem = (CampoAlteracaoRapidaCodigoDescricao)alteracaoRapida.CampoFiltro;
                    // A Codigo of -1 selects the branch that matches a null GeneroItem. Any other
                    // code matches GeneroItem.Codigo.
                    if (campoGeneroItem.Codigo != -1)
                    {
                        // OfType<ProdutoEmpresa> keeps only ProdutoEmpresa instances and drops any
                        // other ProdutoServicoEmpresa subtype the query returns.
                        var generoItemService = _produtoServicoEmpresaRepositoryRead.GetInProdutoServico<int>(x => x.GeneroItem.Codigo, new List<int>() { campoGeneroItem.Codigo }, usuarioIdentity).OfType<ProdutoEmpresa>();
                        return generoItemService;
                    }
                    else
                    {
                        // The list holds a single null, so this query asks for records whose
                        // GeneroItem equals null. Its result is also narrowed to ProdutoEmpresa.
                        var produtoService = _produtoServicoEmpresaRepositoryRead.GetInProdutoServico<GeneroItem>(x => x.GeneroItem, new List<GeneroItem>() { null }, usuarioIdentity).OfType<ProdutoEmpresa>();
                        return produtoService;
                    }

                case OpcaoCampoAlteracaoRapida.PrecoCusto:

                    var campoPrecoCusto = (CampoAlteracaoRapidaDecimal)alteracaoRapida.CampoFiltro;
                    // Two-step lookup. Price documents whose Custo.Valor equals the filter value
                    // are fetched first, and their Ids then select the records through
                    // PrecoReferencia.
                    var precoIdPrecoCusto = _precoRepositoryRead.GetByFields(x => x.Custo.Valor == campoPrecoCusto.Valor);

                    // When no price matches, an empty sequence is returned and the second query is
                    // skipped. Example: 10.50 matching prices A and B leads to GetIn on
                    // PrecoReferencia in {A, B}; no match returns Enumerable.Empty.
                    return precoIdPrecoCusto.Any() ?
                        _produtoServicoEmpresaRepositoryRead.GetIn(x => x.PrecoReferencia, precoIdPrecoCusto.Select(x => x.Id), usuarioIdentity) :
                        Enumerable.Empty<ProdutoEmpresa>();

                case OpcaoCampoAlteracaoRapida.PrecoVenda:

                    var campoPrecoVenda = ((CampoAlteracaoRapidaDecimal)alteracaoRapida.CampoFiltro);
                    // Same two-step lookup as the cost case, but it compares Venda.Valor.
                    var precoIdPrecoVenda = _precoRepositoryRead.GetByFields(x => x.Venda.Valor == campoPrecoVenda.Valor);

                    return precoIdPrecoVenda.Any() ?
                        _produtoServicoEmpresaRepositoryRead.GetIn(x => x.PrecoReferencia, precoIdPrecoVenda.Select(x => x.Id), usuarioIdentity) :
                        Enumerable.Empty<ProdutoEmpresa>();

                case OpcaoCampoAlteracaoRapida.Impressora:

                    var campoImpressora = (CampoAlteracaoRapidaReferencia)alteracaoRapida.CampoFiltro;
                    // The printer reference is matched through GetIn directly on the record's
                    // ImpressoraReferencia.
                    var impressoraReferencia = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.ImpressoraReferencia, new List<ObjectId>() { campoImpressora.Referencia }, usuarioIdentity);
                    return impressoraReferencia;

                case OpcaoCampoAlteracaoRapida.LimiteDesconto:

                    var campoDecimalLimiteDesconto = (CampoAlteracaoRapidaDecimal)alteracaoRapida.CampoFiltro;
                    // Discount limit and commission use specifications on the company base.
                    // Cashback, next, matches PercentualCashback on the underlying item instead.
                    return _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorLimiteDesconto(specProdutoServico, campoDecimalLimiteDesconto.Valor), usuarioIdentity);

                case OpcaoCampoAlteracaoRapida.PercentualComissao:

                    var campoDecimalPercentualComissao = (CampoAlteracaoRapidaDecimal)alteracaoRapida.CampoFiltro;
                    return _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorPercentualComissao(specProdutoServico, campoDecimalPercentualComissao.Valor), usuarioIdentity);

                case OpcaoCampoAlteracaoRapida.PercentualCashback:

                    var campoDecimalPercentualCashback = (CampoAlteracaoRapidaDecimal)alteracaoRapida.CampoFiltro;
                    var percentualCashback = _produtoServicoEmpresaRepositoryRead.GetInProdutoServico<decimal>(x => x.PercentualCashback, new List<decimal>() { campoDecimalPercentualCashback.Valor }, usuarioIdentity);
                    return percentualCashback;

                case OpcaoCampoAlteracaoRapida.DiasPrimeiroContatoPosVenda:

                    // The int filter field is compared with DiasPrimeiroContatoPosVenda.
                    var campoDecimalDiasPrimeiroContatoPosVenda = (CampoAlteracaoRapidaInteiro)alteracaoRapida.CampoFiltro;
                    var diasPrimeiroContatoPosVenda = _produtoServicoEmpresaRepositoryRead.GetInProdutoServico<int>(x => x.DiasPrimeiroContatoPosVenda, new List<int>() { campoDecimalDiasPrimeiroContatoPosVenda.Valor }, usuarioIdentity);
                    return diasPrimeiroContatoPosVenda;

                case OpcaoCampoAlteracaoRapida.CodigoImendes:

                    var campoTextCodigoImendes = (CampoAlteracaoRapidaTexto)alteracaoRapida.CampoFiltro;
                    // The selector casts to Produto to read CodigoIMendes. The text is passed as
                    // Informacao without IsEmptyUseNull, unlike most text cases.
                    var codigoImendes = _produtoServicoEmpresaRepositoryRead.GetInProdutoServico<string>(x => ((Produto)x).CodigoIMendes, new List<string>() { campoTextCodigoImendes.Informacao }, usuarioIdentity);
                    return codigoImendes;

                case OpcaoCampoAlteracaoRapida.QuantidadeMinima:

                    var campoQuantidadeMinima = (CampoAlteracaoRapidaDecimal)alteracaoRapida.CampoFiltro;

                    // Two-step lookup through stock. Stock documents whose QuantidadeMinima equals
                    // the filter value are fetched, and their Ids select records by
                    // EstoqueReferencia.
                    var estoqueQuantidadeMinima = _estoqueRepositoryRead.GetByFields(x => x.QuantidadeMinima == campoQuantidadeMinima.Valor);

                    // EstoqueReferencia is read after casting to ProdutoEmpresa. When no stock
                    // document matches, the result is an empty sequence and the record query is
                    // skipped.
                    return estoqueQuantidadeMinima.Any() ?
                         _produtoServicoEmpresaRepositoryRead.GetIn(x => ((ProdutoEmpresa)x).EstoqueReferencia, estoqueQuantidadeMinima.Select(x => x.Id), usuarioIdentity) :
                         Enumerable.Empty<ProdutoEmpresa>();

                case OpcaoCampoAlteracaoRapida.QuantidadeMaxima:

                    var campoQuantidadeMaxima = (CampoAlteracaoRapidaDecimal)alteracaoRapida.CampoFiltro;

                    // Same as the minimum case, but it compares QuantidadeMaxima.
                    var estoqueQuantidadeMaxima = _estoqueRepositoryRead.GetByFields(x => x.QuantidadeMaxima == campoQuantidadeMaxima.Valor);
                    return estoqueQuantidadeMaxima.Any() ?
                        _produtoServicoEmpresaRepositoryRead.GetIn(x => ((ProdutoEmpresa)x).EstoqueReferencia, estoqueQuantidadeMaxima.Select(x => x.Id), usuarioIdentity) :
                        Enumerable.Empty<ProdutoEmpresa>();

                case OpcaoCampoAlteracaoRapida.Localizacao:

                    var campoLocalizacao = (CampoAlteracaoRapidaReferencia)alteracaoRapida.CampoFiltro;
                    // The location reference is converted to a string for the PorLocalizacao
                    // specification.
                    return _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorLocalizacao(specProdutoServico, campoLocalizacao.Referencia.ToString()), usuarioIdentity);

                case OpcaoCampoAlteracaoRapida.Pesavel:

                    var campoPesavel = (CampoAlteracaoRapidaBoolean)alteracaoRapida.CampoFiltro;
                    // The boolean is read from Produto.Pesavel through a cast, so true and false
                    // each select the matching items.
                    var pesavel = _produtoServicoEmpresaRepositoryRead.GetInProdutoServico<bool>(x => ((Produto)x).Pesavel, new List<bool>() { campoPesavel.Valor }, usuarioIdentity);
                    return pesavel;


                case OpcaoCampoAlteracaoRapida.Caracteristica:

                    var campoTextCaracteristica = (CampoAlteracaoRapidaTexto)alteracaoRapida.CampoFiltro;
                    // Caracteristica, like CodigoIMendes, receives the raw Informacao without
                    // IsEmptyUseNull.
                    var caracteristica = _produtoServicoEmpresaRepositoryRead.GetInProdutoServico<string>(x => ((Produto)x).Caracteristica, new List<string>() { campoTextCaracteristica.Informacao }, usuarioIdentity);
                    return caracteristica;

                case OpcaoCampoAlteracaoRapida.ProdutoServicoAtivoEmpresa:

                    var campoProdutoServicoAtivo = (CampoAlteracaoRapidaBoolean)alteracaoRapida.CampoFiltro;

                    // This Find call takes no usuarioIdentity. The company restriction here comes
                    // only from specProdutoServico.
                    return _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorProdutoServicoAtivo(specProdutoServico, campoProdutoServicoAtivo.Valor));

                case OpcaoCampoAlteracaoRapida.DisponivelApp:

                    var campoDisponivelApp = (CampoAlteracaoRapidaBoolean)alteracaoRapida.CampoFiltro;

                    // Availability in the app is filtered by a specification on the company base,
                    // with the boolean value as given.
                    var disponivelApp = _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorDisponivelApp(specProdutoServico, campoDisponivelApp.Valor), usuarioIdentity);
                    return disponivelApp;

                case OpcaoCampoAlteracaoRapida.CodigoBeneficioFiscalPresumido:


                    // The presumed-benefit code text goes through IsEmptyUseNull before building
                    // the specification.
                    var campoCodigoCreditoPresumido = (CampoAlteracaoRapidaTexto)alteracaoRapida.CampoFiltro;

                    return _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorCodigoBeneficioFiscalPresumido(specProdutoServico, campoCodigoCreditoPresumido.Informacao.IsEmptyUseNull()), usuarioIdentity);

                case OpcaoCampoAlteracaoRapida.PercentualCreditoPresumido:

                    var campoPercentualCreditoPresumido = (CampoAlteracaoRapidaDecimal)alteracaoRapida.CampoFiltro;

                    // The presumed-credit percentage is matched by a specification on the company
                    // base.
                    var produtoServicoEmpresaService = _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorPercentualCreditoPresumido(specProdutoServico, campoPercentualCreditoPresumido.Valor), usuarioIdentity);


                    return produtoServicoEmpresaService;
                case OpcaoCampoAlteracaoRapida.IndicadorArredondamentoTruncamento:
                    // This case rebuilds an IndicadorArredondamentoTruncamento object from the
                    // description so it can be compared with the stored one.
                    var campoCodigoDescricao = ((CampoAlteracaoRapidaCodigoDescricao)alteracaoRapida.CampoFiltro);

                    IndicadorArredondamentoTruncamento campoIat;

                    // RetornarValorPelaDescricao reads the description as an Iat value. Any
                    // non-zero value is treated as rounding (Arredondamento), and zero as
                    // truncation (Truncamento).
                    if (campoCodigoDescricao.Descricao.RetornarValorPelaDescricao<Iat>() != 0)
                    {
                        campoIat = new Arredondamento();
                    }
                    else
                    {
                        campoIat = new Truncamento();
                    }

                    // The built object is the only entry in the list matched against each item's
                    // IndicadorArredondamentoTruncamento.
                    return _produtoServicoEmpresaRepositoryRead.GetInProdutoServico<IndicadorArredondamentoTruncamento>(x => x.IndicadorArredondamentoTruncamento, new List<IndicadorArredondamentoTruncamento>() { campoIat }, usuarioIdentity);

                case OpcaoCampoAlteracaoRapida.AjusteEInformacaoValorProvenienteDocumentoFiscal:

                    var campoAjusteEInformacaoValorProvenienteDocumentoFiscal = (CampoAlteracaoRapidaReferencia)alteracaoRapida.CampoFiltro;
                    // The reference is converted to a string and combined with the company base in
                    // a dedicated specification, which the next line runs.
                    var specification = ProdutoServicoEmpresaSpecifications.PorAjusteEInformacaoValorProvenienteDocumentoFiscal(specProdutoServico, campoAjusteEInformacaoValorProvenienteDocumentoFiscal.Referencia.ToString());
                    return _produtoServicoEmpresaRepositoryRead.Find(specification, usuarioIdentity);

                case OpcaoCampoAlteracaoRapida.CodigoAtividade:

                    // The activity code arrives as an int field, but the stored value is a string.
                    var campoCodigoAtividade = (CampoAlteracaoRapidaInteiro)alteracaoRapida.CampoFiltro;

                    // ToStringOrEmpty turns the int into the string that is compared with
                    // Servico.DesdobroNacionalCodigoAtividade. The cast to Servico is inside the
                    // selector.
                    var codigoAtividadeService = _produtoServicoEmpresaRepositoryRead.GetInProdutoServico<string>(x => ((Servico)x).DesdobroNacionalCodigoAtividade, new List<string>() { campoCodigoAtividade.Valor.ToStringOrEmpty() }, usuarioIdentity);
                    return codigoAtividadeService;


                case OpcaoCampoAlteracaoRapida.CodigoTributacaoMunicipio:

                    var campoCodigoTributacaoMunicipio = (CampoAlteracaoRapidaTexto)alteracaoRapida.CampoFiltro;

                    // The municipal tax code text goes through IsEmptyUseNull before the
                    // specification is built.
                    var codigoTributacaoMunicipio = _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorCodigoTributacaoMunicipio(specProdutoServico, campoCodigoTributacaoMunicipio.Informacao.IsEmptyUseNull()), usuarioIdentity);
                    return codigoTributacaoMunicipio;

                case OpcaoCampoAlteracaoRapida.IndicadorOperacaoIbsCbs:

                    // The IBS/CBS operation indicator comes from a text field, even though the
                    // stored value is an int code.
                    var campoIntCodigoIndicadorOperacaoIbsCbs = (CampoAlteracaoRapidaTexto)alteracaoRapida.CampoFiltro;

                    // ToInt converts Informacao so it can be compared with
                    // Servico.IndicadorOperacaoIbsCbs.Codigo.
                    var indicadorOperacaoIbsCbs = _produtoServicoEmpresaRepositoryRead.GetInProdutoServico<int>(x => ((Servico)x).IndicadorOperacaoIbsCbs.Codigo, new List<int>() { campoIntCodigoIndicadorOperacaoIbsCbs.Informacao.ToInt() }, usuarioIdentity);

                    return indicadorOperacaoIbsCbs;

                case OpcaoCampoAlteracaoRapida.BaseCalculoReferenciaPrecoEtiqueta:
                    var campoBaseCalculo = (CampoAlteracaoRapidaDecimal)alteracaoRapida.CampoFiltro;
                    // Like the active-flag case, this Find call takes no usuarioIdentity and
                    // relies on specProdutoServico for company scoping.
                    return _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorBaseCalculoReferenciaPrecoEtiqueta(specProdutoServico, campoBaseCalculo.Valor));

            }

            // Reached only by options without a case. The message names the field's description
            // and the request's Origem, which is read as OpcaoAlteracaoRapida.
            throw new Exception(string.Format("Campo {0} não implementado para filtrar em {1}!", ((OpcaoCampoAlteracaoRapida)alteracaoRapida.CampoFiltro.Campo).RetornarDescricao(), ((OpcaoAlteracaoRapida)alteracaoRapida.Origem).RetornarDescricao()));
        }
    }
}
