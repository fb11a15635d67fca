/*
 * Loads a stored product/service company record and fills an editing DTO with its related data:
 * printer, subgroup, price calculations, tax selections, nutrition and extra info, components and
 * fuel tanks. It also updates prices in bulk, reads stock and runs paged searches of active or
 * inactive items. AtualizarDtoSync reads the record once, then reads each referenced entity by id
 * from its own read repository. Its tax selections search lists on the dto only after
 * ObterProdutoServicoEmpresaListasPreenchidas has received it, so that call must stay before them.
 * PesquisarAtivos and PesquisarInativos differ only in the active/inactive specification they hand
 * to the shared Pesquisar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MongoDB.Bson;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.CadastrosProjection.PostosCombustiveis;
using MelriRa.Application.Core.Projections.CadastrosProjection.CalculosPrecoCusto;
using MelriRa.Application.Core.Projections.CadastrosProjection.Grupos;
using MelriRa.Application.Core.Projections.CadastrosProjection.InformacoesExtras;
using MelriRa.Application.Core.Projections.CadastrosProjection.AjustesEInformacoesValoresProvenientesDocumentoFiscal;
using MelriRa.Application.Core.Projections.CadastrosProjection.InformacoesNutricionais;
using MelriRa.Application.Core.Projections.CadastrosProjection.AlteracoesPreco;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.Tributacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Enum;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Application.Main.Validation.CadastrosValidator.ProdutosServicosValidator;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco;
using MelriRa.Application.Main.Validation.CadastrosValidator.TributacoesEstadualValidator;
using MelriRa.Application.Main.Validation.CadastrosValidator.ProdutosServicosValidator.PrecoValidator;
using MelriRa.Application.Main.Validation.CadastroValidator.ProdutosServicosValidator;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public partial class ProdutoServicoAppService : IProdutoServicoAppService,
                                            IAdicionarEmpresaAppService<ProdutoServicoEmpresaDto>,
                                            IAtualizarEmpresaAppService<ProdutoServicoEmpresaDto>,
                                            IReferenciaEmpresaAppService<ProdutoServicoEmpresaDto>,
                                            IReferenciaAtualizarEmpresaAppService<ProdutoServicoEmpresaDto>

    {
        #region IReferenciaAtualizarEmpresaAppService

        /// <summary>
        /// Merges the caller's dto with the stored record. Fields the caller may have edited, such
        /// as Preco, survive. ProdutoEmpresa and every reference-driven field are always rebuilt
        /// from the database.
        /// </summary>
        private void AtualizarDtoSync(ProdutoServicoEmpresaDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, nameof(ProdutoServicoEmpresaDto));
            // Rejects the null-object subtype as well as a real null, so a placeholder dto never
            // reaches the repository lookup.
            AssertionConcern.AssertArgumentFalse(dto is ProdutoServicoEmpresaDtoNull, string.Format(Messages.exception_Invalido, nameof(ProdutoServicoEmpresaDto)));

            // ObjectId.Parse throws on an Id that is not a valid ObjectId string, so the dto must
            // already carry a persisted id.
            var produtoServicoEmpresaDb = _produtoServicoEmpresaRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(dto.Id));

            var produtoServicoEmpresaDto = CadastrosProjection.ProdutosServicos.ProdutoServicoEmpresaProjection.ProjectedAsDto(produtoServicoEmpresaDb);

            // A transient ProdutoServico means the caller sent nothing usable. The whole dto is
            // swapped for the stored projection, and every later assignment writes into that
            // projection instead.
            if (dto.ProdutoServico.IsTransient())
            {
                dto = produtoServicoEmpresaDto;
            }

            // Overwritten even when the caller's dto was kept, so incoming ProdutoEmpresa edits
            // are discarded here.
            dto.ProdutoEmpresa = produtoServicoEmpresaDto.ProdutoEmpresa;


            // The caller's price is kept unless it is the PrecoDtoNull placeholder, in which case
            // the stored price is used.
            if (HelperObject.Is<PrecoDtoNull>(dto.Preco))
            {
                dto.Preco = produtoServicoEmpresaDto.Preco;
            }

            dto.Impressora = ImpressoraProjection.ProjectedAsDto(_impressoraRepositoryRead.GetById(produtoServicoEmpresaDb.ImpressoraReferencia));
            dto.ProdutoServico.SubGrupo = SubGrupoProjection.ProjectedAsDto(_subGrupoRepositoryRead.GetById(produtoServicoEmpresaDb.To<IProdutoServicoEmpresa>().ProdutoServico.SubGrupoReferencia));

            // The cost calculation is loaded only when the reference is set. Otherwise
            // dto.CalculoPrecoCusto keeps whatever value it already had. The sale calculation
            // below is fetched without such a check.
            if (!HelperString.IsObjectIdDefaultOrEmpty(produtoServicoEmpresaDb.CalculoPrecoCustoReferencia.ToString()))
            {
                dto.CalculoPrecoCusto = CalculoPrecoCustoProjection.ProjectedAsDto(_calculoPrecoCustoRepositoryRead.GetById(produtoServicoEmpresaDb.CalculoPrecoCustoReferencia));
            }
            
            dto.CalculoPrecoVenda = AlteracaoPrecoProjection.ProjectedAsDto(_alteracaoPrecoRepositoryRead.GetById(produtoServicoEmpresaDb.CalculoPrecoVendaReferencia));

            // The tax selections that follow search TributacoesFederais, TributacoesIbsCbs and
            // similar lists on the dto, so they read whatever this call leaves there.
            ObterProdutoServicoEmpresaListasPreenchidas(dto, usuarioIdentity);

            // Matching compares the dto item's string Id with the ObjectId's string form. With no
            // match, an EntityDescricaoDtoNull placeholder is assigned rather than null.
            var tributacaoFederal = dto.TributacoesFederais.FirstOrDefault(x => x.Id == produtoServicoEmpresaDb.TributacaoFederalReferencia.ToString());
            dto.TributacaoFederal = tributacaoFederal ?? new EntityDescricaoDtoNull();

            var tributacaoIbsCbs = dto.TributacoesIbsCbs.FirstOrDefault(x => x.Id == produtoServicoEmpresaDb.TributacaoIbsCbsReferencia.ToString());
            dto.TributacaoIbsCbs = tributacaoIbsCbs ?? new EntityDescricaoDtoNull();

            // Product-only fields are read from the record typed as ProdutoEmpresa: state and IS
            // taxation, nutrition, extra info, fiscal-document adjustments and container.
            produtoServicoEmpresaDb.ToDo<ProdutoEmpresa>(produtoEmpresa =>
            {
                var tributacaoEstadual = dto.TributacoesEstaduais.FirstOrDefault(x => x.Id == produtoEmpresa.TributacaoEstadualReferencia.ToString());
                var tributacaoIs = dto.TributacoesIs.FirstOrDefault(x => x.Id == produtoEmpresa.TributacaoIsReferencia.ToString());

                dto.ProdutoEmpresa.TributacaoEstadual = tributacaoEstadual ?? new EntityDescricaoDtoNull();
                dto.ProdutoEmpresa.TributacaoIs = tributacaoIs ?? new EntityDescricaoDtoNull();
                // The key is left empty when no state taxation matched. Otherwise it is rebuilt
                // from the stored taxation record via RetornarChaveTributacaoEstadual.
                dto.ProdutoEmpresa.ChaveTributacaoEstadual = HelperObject.IsNull(tributacaoEstadual) ? string.Empty : RetornarChaveTributacaoEstadual(tributacaoEstadual.Id.TryParseReferencia());

                dto.ProdutoServico.Produto.InformacaoNutricional = InformacaoNutricionalProjection.ProjectedAsDto(_informacaoNutricionalRepositoryRead.GetById(produtoEmpresa.Produto.InformacaoNutricionalReferencia));
                dto.ProdutoServico.Produto.InformacaoExtra = InformacaoExtraProjection.ProjectedAsDto(_informacaoExtraRepositoryRead.GetById(produtoEmpresa.Produto.InformacaoExtraReferencia));

                dto.ProdutoEmpresa.AjusteEInformacaoValorProvenienteDocumentoFiscal = AjusteEInformacaoValorProvenienteDocumentoFiscalProjection.ProjectedAsDto(_ajusteEInformacaoValorProvenienteDocumentoFiscalRepositoryRead.GetById(produtoEmpresa.AjusteEInformacaoValorProvenienteDocumentoFiscalReferencia));

                // The check uses the stored VasilhameReferencia. The description is loaded from
                // the record whose id is in the dto's VasilhameProdutoServicoEmpresaReferencia,
                // and only its Descricao is kept.
                if (!produtoEmpresa.VasilhameReferencia.IsNullOrEmpty())
                {
                    dto.ProdutoEmpresa.VasilhameDescricao = new EntityDescricaoDto
                    {
                        Descricao =
                            _produtoServicoEmpresaRepositoryRead.GetOneBy(x => x.Id,
                                ObjectId.Parse(dto.ProdutoEmpresa.VasilhameProdutoServicoEmpresaReferencia)).ProdutoServico.Descricao
                    };
                }
            });

            // Services get only their municipal taxation selected, with the same placeholder used
            // when there is no match.
            produtoServicoEmpresaDb.ToDo<ServicoEmpresa>(servicoEmpresa =>
            {
                var tributacaoMunicipal = dto.TributacoesMunicipais.FirstOrDefault(x => x.Id == servicoEmpresa.TributacaoMunicipalReferencia.ToString());

                dto.ServicoEmpresa.TributacaoMunicipal = tributacaoMunicipal ?? new EntityDescricaoDtoNull();
            });

            produtoServicoEmpresaDb.To<IProdutoServicoEmpresa>().ProdutoServico.ToDo<Composicao>(composicao =>
            {
                // Distinct makes each product referenced by several components appear once in the
                // single GetIn query.
                var produtosReferencias = composicao.Componentes.Select(c => c.ProdutoReferencia).Distinct();

                var produtos = _produtoServicoRepositoryRead.GetIn(x => x.Id, produtosReferencias.ToArray());

                foreach (var produtoComponente in dto.ProdutoServico.Produto.Componentes)
                {
                    // Each dto component takes the description of the loaded product whose Id
                    // equals its parsed ProdutoReferencia, with non-printable characters removed.
                    produtoComponente.ProdutoDescricao = produtos.FirstOrDefault(x => x.Id.Equals(ObjectId.Parse(produtoComponente.ProdutoReferencia))).Descricao.RemoverCaracteresNaoImprimiveis();
                }
            });

            // For fuel, the company's tanks are kept only when active and when some nozzle on some
            // pump points to this record's Id.
            if (dto.ProdutoServico.Tipo == TipoProdutoServico.Combustivel)
            {
                var tanqueEmpresa = _tanqueRepositoryRead.Find(EntityBaseEmpresaSpecification<Tanque>.PorEmpresa(usuarioIdentity.IdEmpresa)).ToListEmptyWhenNull();
                dto.Tanques = tanqueEmpresa.Where(x => x.Ativo && x.Bombas.Any(bomba => bomba.Bicos.Any(bico => bico.ProdutoEmpresaReferencia == produtoServicoEmpresaDb.Id)))
                                                    .ProjectedAsCollectionTanqueCombustivelDto().ToListEmptyWhenNull();
            }
        }

        /// <summary>
        /// Builds a key from the non-contributor percentage of the state taxation by joining three
        /// parts with no separator: situation code, base-calculation percentage and ICMS
        /// percentage. For example, code "00", base 100 and ICMS 18 give "0010018". When the
        /// percentage is not an IPercentualTributado, both numeric parts fall back to 0, so code
        /// "40" gives "4000".
        /// </summary>
        private string RetornarChaveTributacaoEstadual(ObjectId idTributacaoEstadual)
        {
            var tributacaoEstadual = _tributacaoEstadualRepositoryRead.GetById(idTributacaoEstadual);
            var percentual = tributacaoEstadual.ObterPercentualNaoContribuinte();

            var chaveTributacaoEstadual =
                $"{percentual.SituacaoTributaria.Codigo}" +
                $"{percentual.To<IPercentualTributado>()?.PercentualBaseCalculo ?? 0}" +
                $"{percentual.To<IPercentualTributado>()?.PercentualIcms ?? 0}";

            return chaveTributacaoEstadual;
        }

        #endregion
        /// <summary>
        /// The whole batch is refused if any price is transient, before anything is written. Then
        /// all prices are projected with the user's name and updated in one call.
        /// </summary>
        public void AtualizarPrecos(IEnumerable<PrecoDto> listaPrecoDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentFalse(listaPrecoDto.Any(x => x.IsTransient()), string.Format(Messages.exception_Invalido, nameof(ProdutoServicoEmpresa)));
            _precoRepositoryPafWrite.Update(CadastrosProjection.ProdutosServicos.PrecoProjection.MorfarAtualizacaoPrecoCollection(listaPrecoDto, usuarioIdentity.NomeUsuario));
        }

        public EstoqueDto ObterEstoqueDto(string produtoServicoEmpresaReferencia)
        {
            var produtoServicoEmpresa = _produtoServicoEmpresaRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(produtoServicoEmpresaReferencia));
            // resultado is set only inside the ProdutoEmpresa callback. For any other record, null
            // is passed to the projection.
            Estoque resultado = null;
            produtoServicoEmpresa.ToDo<ProdutoEmpresa>(produtoEmpresa =>
            {
                resultado = produtoEmpresa.Estoque;
            });
            
            return EstoqueProjection.ProjectedAsDto(resultado);
        }

        public async Task<PaginaEntityDto> PesquisarAtivos(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity)
        {
            // pesquisa.Informacao must be a PesquisaProdutoServicoDto. Otherwise the cast yields
            // null and the next line throws.
            var dto = pesquisa.Informacao as PesquisaProdutoServicoDto;
            // Combines the active filter with an exact product/service type. dto.Informacao is
            // passed on as the free-text search term.
            var page = await Pesquisar(ProdutoServicoSpecifications.PorTipoExato(EntitySpecification<ProdutoServico>.Ativo(), dto.TipoProdutoServico), dto.Informacao, usuarioIdentity, pesquisa.Pagina, pesquisa.Tamanho);
            return page;
        }

        public async Task<PaginaEntityDto> PesquisarInativos(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity)
        {
            var dto = pesquisa.Informacao as PesquisaProdutoServicoDto;
            // Same as PesquisarAtivos except for the inactive filter.
            var page = await Pesquisar(ProdutoServicoSpecifications.PorTipoExato(EntitySpecification<ProdutoServico>.Inativo(), dto.TipoProdutoServico), dto.Informacao, usuarioIdentity, pesquisa.Pagina, pesquisa.Tamanho);
            return page;
        }

        /// <summary>
        /// The defaults of page 1 and size 15 apply only if a caller omits them. Both callers here
        /// always pass the request's Pagina and Tamanho.
        /// </summary>
        private async Task<PaginaEntityDto> Pesquisar(ISpecification<ProdutoServico> specification, string informacao, IUsuarioIdentity usuarioIdentity, short pagina = 1, short tamanho = 15)
        {
            var result = await _produtoServicoEmpresaRepositoryRead.Find(specification, informacao, usuarioIdentity, pagina, tamanho);
            // Keeps the repository's paging data and replaces its items with their DTO
            // projections.
            var resultProjecao = PaginaProjection.ProjectedAsDto(result, result.Lista.ProjectedAsCollectionDto());
            return resultProjecao;
        }
    }
}
