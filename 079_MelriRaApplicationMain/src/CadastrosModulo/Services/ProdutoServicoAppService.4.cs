/*
 * Fills a company product/service DTO with the lookup lists an edit screen needs, loads one such
 * record by id, and computes price-change previews for a filtered set of records.
 * ObterProdutoServicoEmpresaListasPreenchidas reads units of measure, active taxations, sectors,
 * custom types, costs and production phases, narrowing state, IBS/CBS and IS taxations by the
 * issuer's UF and municipal ones by its municipality. For a new DTO with no price-cost
 * calculation, it also makes sure a default calculation exists, storing one the first time it is
 * missing. CalcularPreco starts from active records of the user's company, narrows them by the
 * filter code, and maps each match to an item carrying its recalculated price.
 */
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.CalculosPrecoCusto;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.CadastrosProjection.TiposPersonalizado;
using MelriRa.Application.Core.Projections.IndustriasProjection.Custos;
using MelriRa.Application.Core.Projections.IndustriasProjection.FasesProducao;
using MelriRa.Application.Main.Dto.Cadastros.CalculosPrecoCusto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.CalculosPrecoCusto;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Enumerados;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Setores;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Custos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FasesProducao;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.CalculosPrecoCusto;
using MelriRa.Infrastructure.Crosscutting.Validation;
using static MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresaSpecifications;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    /// <summary>
    /// Classe de Serviço "ProdutoServicoAppService"
    /// </summary>
    public partial class ProdutoServicoAppService : IProdutoServicoAppService, IAdicionarEmpresaAppService<ProdutoServicoEmpresaDto>, IAtualizarEmpresaAppService<ProdutoServicoEmpresaDto>, IReferenciaEmpresaAppService<ProdutoServicoEmpresaDto>, IReferenciaAtualizarEmpresaAppService<ProdutoServicoEmpresaDto>
    {
        /// <summary>
        /// Mutates the given DTO in place and returns that same instance, so callers can use either
        /// reference. The issuer's Carteira, principal national address and municipality must all
        /// be present, because every location-bound list below reads through that chain.
        /// </summary>
        public ProdutoServicoEmpresaDto ObterProdutoServicoEmpresaListasPreenchidas(ProdutoServicoEmpresaDto dto,
            IUsuarioIdentity usuarioIdentity)
        {
            // The issuer supplies the UF and municipality that decide which state, IBS/CBS, IS and
            // municipal taxations are offered.
            var emitente = this.ObterEmitente(usuarioIdentity);

            dto.UnidadesMedida =
                UnidadeMedidaProjection.ProjectedAsCollectionDto(_unidadeMedidaRepositoryRead.Find(UnidadeMedidaSpecification.All()));

            // Federal taxations are filtered only by Ativo, with no location condition, unlike the
            // lists below.
            dto.TributacoesFederais =
                EntityDescricaoProjection.ProjectedAsCollectionEntityDescricaoDto(_tributacaoFederalRepositoryRead.GetByFields(tributacao => tributacao.Ativo));

            dto.TributacoesEstaduais =
                EntityDescricaoProjection.ProjectedAsCollectionEntityDescricaoDto(_tributacaoEstadualRepositoryRead.Find(TributacaoEstadualSpecifications.PorUf(EntitySpecification<TributacaoEstadual>.Ativo(), emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf)));

            dto.TributacoesIbsCbs =
                EntityDescricaoProjection.ProjectedAsCollectionEntityDescricaoDto(_tributacaoIbsCbsRepositoryRead.Find(TributacaoReformaTributariaSpecifications.PorUf(EntitySpecification<TributacaoIbsCbs>.Ativo(), emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf)));

            dto.TributacoesIs =
                EntityDescricaoProjection.ProjectedAsCollectionEntityDescricaoDto(_tributacaoIsRepositoryRead.Find(TributacaoReformaTributariaSpecifications.PorUf(EntitySpecification<TributacaoIs>.Ativo(), emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf)));

            dto.TributacoesMunicipais =
                EntityDescricaoProjection.ProjectedAsCollectionEntityDescricaoDto(_tributacaoMunicipalRepository.Find(TributacaoMunicipalSpecifications.PorMunicipio(TributacaoMunicipalSpecifications.Ativo(), emitente.Carteira.EnderecoPrincipalNacional.Municipio)));

            dto.Setores = SetorProjection.ProjectedAsCollectionDto(_setorRepositoryRead.Find(SetorSpecifications.Ativo()));

            // Replaces the null-object Personalizado with a real PersonalizadoDto so that Tipos
            // can be assigned on the next line.
            dto.ProdutoServico.Personalizado = dto.ProdutoServico.Personalizado.Is<PersonalizadoDtoNull>() ? new PersonalizadoDto() : dto.ProdutoServico.Personalizado;

            // Offers active custom types whose module is either GestaoCadastros or Vazio; types of
            // any other module are left out.
            dto.ProdutoServico.Personalizado.Tipos = TipoPersonalizadoProjection.ProjectedAsCollectionDto(_tipoPersonalizadoRepositoryRead.Find(TipoPersonalizadoSpecification.And(TipoPersonalizadoSpecification.Ativo(), TipoPersonalizadoSpecification.Or(TipoPersonalizadoSpecification.PorModulo(MotivoLimitacaoEdicaoPersonalizado.GestaoCadastros), TipoPersonalizadoSpecification.PorModulo(MotivoLimitacaoEdicaoPersonalizado.Vazio)))));

            #region CalculoPrecoCusto

            // Only a transient DTO (a record not yet saved) whose calculation is still the null
            // object gets a default; saved records and DTOs that already carry a calculation keep
            // theirs untouched.
            if(dto.IsTransient() && dto.CalculoPrecoCusto.Is<CalculoPrecoCustoDtoNull>())
            {
                // The default calculation is looked up under a fixed id, so all new records share
                // the same stored calculation.
                var calculoPrecoCusto = _calculoPrecoCustoRepositoryRead.GetById(CalculoPrecoCustoTodosConstituidoresSelecionados.Id);

                if (calculoPrecoCusto.IsNull())
                {
                    // Builds the default as active and made up of every constituent whose
                    // ConstituiValor is true.
                    var calculoPrecoCustoTodosConstituidoresSelecionados =
                        FluentFactory<CalculoPrecoCustoFactory>.Init()
                            .SetarId(CalculoPrecoCustoTodosConstituidoresSelecionados.Id)
                            .SetarDescricao(CalculoPrecoCustoTodosConstituidoresSelecionados.Descricao)
                            .SetarAtivo()
                            .AdicionarConstituidores(Constituidores.Lista.Where(x => x.ConstituiValor))
                            .Criar();

                    // Saving it under the fixed id lets the GetById above find it on later calls,
                    // so it is created only once.
                    _calculoPrecoCustoRepositoryWrite.Add(calculoPrecoCustoTodosConstituidoresSelecionados);

                    dto.CalculoPrecoCusto =
                        CalculoPrecoCustoProjection.ProjectedAsDto(
                            calculoPrecoCustoTodosConstituidoresSelecionados);
                }
                else
                {
                    dto.CalculoPrecoCusto = CalculoPrecoCustoProjection.ProjectedAsDto(calculoPrecoCusto);
                }
            }
            #endregion
            
            // Assumes ProdutoEmpresa and its FichaTecnica are already instantiated on the DTO;
            // only their lists are replaced here.
            dto.ProdutoEmpresa.FichaTecnica.Custos =
                CustoProjection.ProjectedAsCollectionDto(_custoRepositoryRead.Find(CustoSpecifications.Ativo()));

            dto.ProdutoEmpresa.FichaTecnica.FasesProducaoDto =
                FaseProducaoProjection.ProjectedAsCollectionDto(_faseProducaoRepositoryRead.Find(FaseProducaoSpecifications.Ativo()));

            return dto;
        }

        /// <summary>
        /// Loading and AtualizarDtoSync both run synchronously on the calling thread; the task
        /// started afterwards only hands back the value that is already loaded.
        /// </summary>
        public async Task<ProdutoServicoEmpresaDto> ObterProdutoServicoEmpresaListasPreenchidasPorId(string idProdutoServicoEmpresa, IUsuarioIdentity usuarioIdentity)
        {
            var produtoServicoEmpresa =
                ObterProdutoServicoEmpresaPorId(usuarioIdentity, idProdutoServicoEmpresa).FirstOrDefault();

            this.AtualizarDtoSync(produtoServicoEmpresa, usuarioIdentity);

            var resultado = await Task.Factory.StartNew(() =>
            {
                return produtoServicoEmpresa;
            });

            return resultado;
        }

        /// <summary>
        /// Returns one preview item per matching record, each with its price recomputed from the
        /// filter; the price change is applied to the loaded entities, and nothing is written back
        /// here.
        /// </summary>
        public async Task<IEnumerable<AlteracaoPrecoItemDto>> CalcularPreco(FiltroAlteracaoDto filtroAlteracaoDto, IUsuarioIdentity usuarioIdentity)
        {
            IEnumerable<ProdutoServicoEmpresa> resultado;

            AssertionConcern.AssertArgumentNotNull(filtroAlteracaoDto, "filtroAlteracaoDto");

            // Base specification of active records belonging to the user's company; every filter
            // code below narrows from it.
            var specPorProdutosServicosEmpresaIndex = PorEmpresa(PorAtivo(), usuarioIdentity.IdEmpresa);

            switch (filtroAlteracaoDto.CodigoFiltro)
            {
                // Codes 1, 3, 4, 5 and 6 use only the first entry of ReferenciaFiltro; extra
                // entries are ignored. Codes not listed in this switch, such as 2 or 8, reach
                // default and throw ArgumentOutOfRangeException.
                case 1:
                    resultado = _produtoServicoEmpresaRepositoryRead.ObterProdutoServicoEmpresaAlteracaoPrecoEPromocao(PorMarca(specPorProdutosServicosEmpresaIndex, filtroAlteracaoDto.ReferenciaFiltro.FirstOrDefault()));
                    break;

                case 3:                   
                    resultado = _produtoServicoEmpresaRepositoryRead.ObterProdutoServicoEmpresaAlteracaoPrecoEPromocao(PorSubGrupo(specPorProdutosServicosEmpresaIndex, filtroAlteracaoDto.ReferenciaFiltro.FirstOrDefault()));
                    break;

                case 6:
                    resultado = _produtoServicoEmpresaRepositoryRead.ObterProdutoServicoEmpresaAlteracaoPrecoEPromocao(PorTributacaoMunicipal(specPorProdutosServicosEmpresaIndex, filtroAlteracaoDto.ReferenciaFiltro.FirstOrDefault()));
                    break;

                case 5:
                    resultado = _produtoServicoEmpresaRepositoryRead.ObterProdutoServicoEmpresaAlteracaoPrecoEPromocao(PorTributacaoEstadual(specPorProdutosServicosEmpresaIndex, filtroAlteracaoDto.ReferenciaFiltro.FirstOrDefault()));
                    break;

                case 4:
                    resultado = _produtoServicoEmpresaRepositoryRead.ObterProdutoServicoEmpresaAlteracaoPrecoEPromocao(PorTributacaoFederal(specPorProdutosServicosEmpresaIndex, filtroAlteracaoDto.ReferenciaFiltro.FirstOrDefault()));
                    break;

                // For code 9, the references are movement ids: each must parse as an ObjectId or
                // ObjectId.Parse throws. The product references of all items of those movements
                // are gathered, so a product that appears in two movements is referenced twice.
                case 9:
                    var idsProdutosServicosEmpresaNota9 =
                        _movimentacaoRepositoryRead.GetIn(x => x.Id,
                                filtroAlteracaoDto.ReferenciaFiltro.Select(ObjectId.Parse))
                            .SelectMany(x => x.Itens.Select(y => y.ProdutoServicoEmpresaReferencia));

                    resultado = _produtoServicoEmpresaRepositoryRead.ObterProdutoServicoEmpresaAlteracaoPrecoEPromocao(PorProdutosServicosEmpresaReferencia(specPorProdutosServicosEmpresaIndex, idsProdutosServicosEmpresaNota9));
                    break;

                // Code 10 follows exactly the same path as code 9, from movement ids to item
                // product references.
                case 10:
                    var idsProdutosServicosEmpresaNota10 =
                        _movimentacaoRepositoryRead.GetIn(x => x.Id,
                                filtroAlteracaoDto.ReferenciaFiltro.Select(ObjectId.Parse))
                            .SelectMany(x => x.Itens.Select(y => y.ProdutoServicoEmpresaReferencia));

                    resultado = _produtoServicoEmpresaRepositoryRead.ObterProdutoServicoEmpresaAlteracaoPrecoEPromocao(PorProdutosServicosEmpresaReferencia(specPorProdutosServicosEmpresaIndex, idsProdutosServicosEmpresaNota10));
                    break;
                // Code 7 takes the references as product ids directly; with an empty list it falls
                // back to every active record of the company.
                case 7:
                    if (filtroAlteracaoDto.ReferenciaFiltro.Any())
                    {
                        resultado = _produtoServicoEmpresaRepositoryRead.ObterProdutoServicoEmpresaAlteracaoPrecoEPromocao(PorProdutosServicosEmpresaReferencia(specPorProdutosServicosEmpresaIndex, filtroAlteracaoDto.ReferenciaFiltro.Select(ObjectId.Parse)));
                    }
                    else
                    {
                        resultado = _produtoServicoEmpresaRepositoryRead.ObterProdutoServicoEmpresaAlteracaoPrecoEPromocao(PorEmpresa(specPorProdutosServicosEmpresaIndex, usuarioIdentity.IdEmpresa));
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // resultado may still be a lazy query, so ToListEmptyWhenNull forces enumeration, the
            // price changes and the mapping on the task's thread rather than on the caller's.
            var lista =
                await Task.Factory.StartNew(
                 () => resultado.Select(produtoServicoEmpresa =>
                {
                    // Morfar combines the filter with the record's current price, and
                    // SetarAlteracaoPreco stores the result on that same Preco, so the projection
                    // below already shows the altered price.
                    produtoServicoEmpresa.Preco.SetarAlteracaoPreco(AlteracaoProjection.Morfar(filtroAlteracaoDto, produtoServicoEmpresa.Preco, 0));
                    // Codes fall back to empty strings when null, and the description has
                    // non-printable characters removed and is upper-cased. When To<Produto>()
                    // yields null, the bar code is an empty string.
                    return new AlteracaoPrecoItemDto
                    {
                        CodigoInterno = produtoServicoEmpresa.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull(),
                        Descricao = produtoServicoEmpresa.ProdutoServico.Descricao.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis().ToUpper(),
                        Preco = PrecoProjection.ProjectedAsDto(produtoServicoEmpresa.Preco)
                        ,CodigoBarras = produtoServicoEmpresa.ProdutoServico.To<Produto>()?.CodigoBarras.ToStringEmptyWhenNull() ?? string.Empty
                    };
                }).ToListEmptyWhenNull());

            return lista;
        }
    }
}
