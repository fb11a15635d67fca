/*
 * Applies one tax-grid sanitization group to a company product/service DTO. It sets the NCM/NBS,
 * the ANP fuel type, the CEST and the state fiscal-benefit code, then links the state, federal
 * and, when periods are present, IBS/CBS taxation records. Each taxation reference is looked up in
 * an in-memory cache that maps a group key to a taxation id. The cache is loaded once from the
 * sanitization-grade repository into an instance field and reused by later lookups. When the state
 * key is missing from the cache, a new state taxation is created and its id is added, so later
 * groups with the same key reuse it.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.NsCMNsBS;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesFederal;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesIsMonofasicasIpi;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesIssqn;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesReformaTributaria;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.TributacoesDadosRt;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.TributacoesIsMonofasicasIpi;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesDadosRt;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual.TributacoesConsultaIMendes;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesIsMonofasicasIpi;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesIssqn;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Enum;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Empresas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesDadosRt;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.CodigoSituacaoOperacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.NiveisImportancia;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.CstCofins;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.CstIbsCbs;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.CstIcms;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.CstIpi;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.CstIs;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.CstPis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.Origens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.Services.NcmNbs;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.TributacoesIssqn;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.TributacoesIssqn.CodigosIbgeMunicipios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.ClassificacoesTributaria;
using MelriRa.Domain.Main.Aggregates.VendasAgg.DFe;
using MelriRa.Domain.Main.Services.CadastrosSer.NsCMNsBS;
using MelriRa.Domain.Main.Services.CadastrosSer.Origens;
using MelriRa.Domain.Main.Services.CadastrosSer.Tributacoes;
using MelriRa.Domain.Main.Services.CadastrosSer.TributacoesFederal;
using MelriRa.Domain.Main.Services.VendasSer;
using MelriRa.Infrastructure.Crosscutting.DbModels;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AccountIntegration;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Model.Tributo.TributoFederal.IBS;
using MelriRa.Infrastructure.Crosscutting.Model.Tributo.TributoFederal.IPI;
using MelriRa.Infrastructure.Crosscutting.Model.Tributo.TributoFederal.IS;
using MelriRa.Infrastructure.Crosscutting.Model.Tributo.TributoFederal.PIS_COFINS;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposProdutoANP;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Crosscutting.ValueObject.VendasVO.DFe;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MoreLinq;
using NClone;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public partial class IMendesAppService : IIMendesAppService
    {
        /// <summary>
        /// Mutates and returns produtoServicoEmpresaDto when one is passed, otherwise a freshly
        /// obtained DTO; the emitente's main national address supplies the UF used for NCM lookup
        /// and for filtering rules.
        /// </summary>
        private async Task<ProdutoServicoEmpresaDto> AtualizarTributacoes(Grupo grupo, SaneamentoGradeGrupoDto saneamentoGradeGrupo, Emitente emitente, IUsuarioIdentity usuarioIdentity, ProdutoServicoEmpresaDto produtoServicoEmpresaDto = null)
        {
            // With no sanitization group nothing is applied, and a new default DTO is returned
            // even if the caller passed one.
            if (saneamentoGradeGrupo.IsNull())
            {
                return await _produtoServicoAppService.ObterDto(usuarioIdentity);
            }
            var uf = emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf;
            
            var produtoServico = produtoServicoEmpresaDto.IsNull() ? await _produtoServicoAppService.ObterDto(usuarioIdentity) : produtoServicoEmpresaDto;
            
            // The NCM is reduced to digits before lookup and is resolved together with the UF's
            // IBGE code, so the same NCM can project differently per state.
            produtoServico.NcmNbs = _ncmnbsService.ObterPorCodigo(saneamentoGradeGrupo.Ncm.ApenasNumeros(), uf.CodigoIbge).ProjectedAsDto();
            
            // Null-object placeholders are swapped for real DTOs so the ANP and CEST assignments
            // below write to an instance whose values are kept.
            if (produtoServico.ProdutoServico.Produto.Is<ProdutoDtoNull>())
            {
                produtoServico.ProdutoServico.Produto = new ProdutoDto();
            }
            
            if (produtoServico.ProdutoEmpresa.Is<ProdutoEmpresaDtoNull>())
            {
                produtoServico.ProdutoEmpresa = new ProdutoEmpresaDto();
            }
            
            //Tipo do produto ANP - Essa informação está acima do nivel de tributação, porém viemos dentro do mesmo objeto.
            if (!saneamentoGradeGrupo.CodigoAnp.IsNullOrEmpty() && produtoServico.ProdutoServico.Tipo == TipoProdutoServico.Venda)
            {
                // Only a product still typed as Venda is considered, and the ANP code string is
                // converted with ToInt before the lookup.
                var tipoProdutoAnp = new TipoProdutoANPValueObjectRepository().ObterPorCodigo(saneamentoGradeGrupo.CodigoAnp.ToInt());
                
                if (tipoProdutoAnp.IsNotNull())
                {
                    // A known ANP code turns the sale product into a fuel product; an unknown code
                    // leaves both the type and the ANP field unchanged.
                    produtoServico.ProdutoServico.Tipo = TipoProdutoServico.Combustivel;
                    produtoServico.ProdutoServico.Produto.TipoProdutoAnp = tipoProdutoAnp.ProjectedAsDto();
                }
            }
            
            //CEST
            produtoServico.ProdutoEmpresa.CodigoEspecificadorSubstituicaoTributaria = saneamentoGradeGrupo.Cest.ApenasNumeros();
            
            //Beneficio Fiscal
            foreach (var regra in saneamentoGradeGrupo.Regras)
            {
                // Both sides are lowercased, so a rule UF of "sp" matches an emitente sigla of
                // "SP"; rules for other UFs are ignored.
                foreach (var item in regra.Ufs.Where((x) => x.Uf.ToLower().Equals(uf.Sigla.ToLower())))
                {
                    foreach (var caracteristicaTributaria in item.Cfop.CaracteristicasTributarias)
                    {
                        if (!caracteristicaTributaria.CodigoBeneficioFiscal.IsNullOrEmpty())
                        {
                            // Emitentes in any of the three Simples Nacional regimes get an empty
                            // benefit code; every other regime gets the code from the
                            // characteristic.
                            produtoServico.ProdutoEmpresa.CodigoBeneficioFiscalUf = emitente.RegimeTributario.Is<SimplesNacional>() ||
                                                                                    emitente.RegimeTributario.Is<SimplesNacionalMei>() ||
                                                                                    emitente.RegimeTributario.Is<SimplesNacionalMe>()
                                                                                        ? string.Empty
                                                                                        : caracteristicaTributaria.CodigoBeneficioFiscal;
                            // This break only leaves the characteristics loop, so a later matching
                            // UF entry or rule can overwrite the code; the last match wins.
                            break;
                        }
                    }
                }
            }
            
            // The id comes from the cache or from a newly created state taxation, so the GetById
            // below is expected to find a record.
            var tributacaoEstadualReferencia = await ObterTributacaoEstadualReferencia(grupo, saneamentoGradeGrupo, emitente);
            // A default ObjectId becomes an empty Id string and a null description becomes an
            // empty string in the resulting reference DTO.
            var tributacaoEstadual = _tributacaoEstadualRepositoryRead.GetById(tributacaoEstadualReferencia);
            produtoServico.ProdutoEmpresa.TributacaoEstadual = new EntityDescricaoDto { Id = tributacaoEstadual.Id.ToStringEmptyWhenDefault(), 
                                                                                        Descricao = tributacaoEstadual.Descricao.ToStringEmptyWhenNull() };
            
            //Tributação Federal
            var tributacaoFederalReferencia = await ObterTributacaoFederalReferencia(grupo, saneamentoGradeGrupo, emitente);
            var tributacaoFederal = _tributacaoFederalRepositoryRead.GetById(tributacaoFederalReferencia);
            produtoServico.TributacaoFederal = new EntityDescricaoDto {Id = tributacaoFederal.Id.ToStringEmptyWhenDefault(),
                                                                       Descricao = tributacaoFederal.Descricao.ToStringEmptyWhenNull()};
            
            //Reforma Tributária            
            if (saneamentoGradeGrupo.SaneamentoGradeDadosRt.Periodos.Any())
            {
                // IBS/CBS resolution is wrapped so a failure is logged instead of propagating; a
                // failure here does not stop the product from being returned.
                var log = new GerarLog();
                var tributacaoReformaTributariaIbsCbsReferencia = (string)null;
                // Awaiting the continuation, not the original task, guarantees the local reference
                // is assigned (or left null on fault) before it is read below, and swallows the
                // exception after the log.
                await ObterTributacaoReformaTributariaIbsCbsReferencia(grupo, saneamentoGradeGrupo, emitente).ContinueWith((task) =>
                {
                    // On fault the innermost exception's message is written to the log and the
                    // reference string stays null.
                    if (task.IsFaulted)
                    {
                        log.GravarLog(task.Exception.GetLastException().Message);
                    }
                    else
                    {
                        // The returned reference is turned into a string here and parsed back by
                        // TryParseReferencia before the repository read.
                        tributacaoReformaTributariaIbsCbsReferencia = task.Result.ToString();
                    }
                });
       
                var tributacaoIbsCbs = _tributacaoIbsCbsRepositoryRead.GetById(tributacaoReformaTributariaIbsCbsReferencia.TryParseReferencia());
                produtoServico.TributacaoIbsCbs = new EntityDescricaoDto {Id = tributacaoIbsCbs.Id.ToStringEmptyWhenDefault(),
                                                                          Descricao = tributacaoIbsCbs.Descricao.ToStringEmptyWhenNull()};                
            }
            
            
            // Populates the DTO's selection lists for this user after all tax fields are set, so
            // the lists reflect the final product type and taxations.
            _produtoServicoAppService.ObterProdutoServicoEmpresaListasPreenchidas(produtoServico, usuarioIdentity);
            return produtoServico;
        }
        
        /// <summary>
        /// Builds the lookup cache only once per service instance; every caller that reads
        /// _cacheReferenciasIMendesSaneamentoGrade must await this first.
        /// </summary>
        private async Task GarantirCacheReferenciasIMendesSaneamentoGrade()
        {
            // Once built, the cache is never reloaded here, so records created elsewhere after
            // loading are only seen if added to the dictionaries explicitly.
            if (_cacheReferenciasIMendesSaneamentoGrade.IsNotNull())
            {
                return;
            }
            
            var cache = new CacheReferenciasIMendesSaneamentoGrade();

            // Loads every sanitization-grade taxation record in one query; a null list is treated
            // as empty, giving an empty but non-null cache.
            var tributacoes = await _tributacaoIMendesSaneamentoGradeRepositoryRead.Find(EntityBaseSpecification<TributacaoIMendesSaneamentoGradeBase>.All());
            var tributacoesList = tributacoes.Lista.ToListEmptyWhenNull();
            
            // Records are split by concrete subtype into four dictionaries, each keyed by a key
            // derived from the record's group.
            foreach (var tributacao in tributacoesList.OfType<TributacaoIMendesSaneamentoGradeEstadual>())
            {
                var chaveEstadual = tributacao.Grupo.ObterChaveEstadual();
                // Indexer assignment means that when two records produce the same key, the one
                // read later silently replaces the earlier one.
                cache.Estadual[chaveEstadual] = tributacao.TributacaoEstadualReferencia;
            }

            foreach (var federal in tributacoesList.OfType<TributacaoIMendesSaneamentoGradeFederal>())
            {
                var chaveFederal = federal.Grupo.ObterChaveFederal();
                cache.Federal[chaveFederal] = federal.TributacaoFederalReferencia;
            }
            
            // IBS/CBS and IS share the same key function but live in separate dictionaries, so
            // identical keys do not collide across them.
            foreach (var ibsCbs in tributacoesList.OfType<TributacaoIMendesSaneamentoGradeIbsCbs>())
            {
                var chaveIbsCbs = ibsCbs.Grupo.ObterChaveIbsCbsIs();
                cache.IbsCbs[chaveIbsCbs] = ibsCbs.TributacaoIbsCbsReferencia;
            }
            
            foreach (var isSelectiva in tributacoesList.OfType<TributacaoIMendesSaneamentoGradeIs>())
            {
                var chaveIs = isSelectiva.Grupo.ObterChaveIbsCbsIs();
                cache.Is[chaveIs] = isSelectiva.TributacaoIsReferencia;
            }

            // Assigned only after all four dictionaries are filled, so the non-null check above
            // never sees a partly built cache.
            _cacheReferenciasIMendesSaneamentoGrade = cache;          
        }
        
        #region [ Tributação Estadual              ]
        
        /// <summary>
        /// Returns the id of the state taxation matching the group's state key, creating one on a
        /// cache miss; produtosEmpresa is passed through to the creation step.
        /// </summary>
        private async Task<ObjectId> ObterTributacaoEstadualReferencia(Grupo grupo, SaneamentoGradeGrupoDto saneamentoGradeGrupo, Emitente emitente, IEnumerable<ProdutoServicoEmpresa> produtosEmpresa = null)
        {
            // Keeps a deep copy of the group as it was on entry in the shared _grupoOriginal
            // field, independent of any later changes to grupo.
            _grupoOriginal = Clone.ObjectGraph(grupo);
            // Ensures the cache exists before the TryGetValue below reads the Estadual dictionary.
            await GarantirCacheReferenciasIMendesSaneamentoGrade();

            var chaveEstadual = grupo.ObterChaveEstadual();
            // A hit returns the stored id without touching the repository, so repeated groups with
            // equal state keys map to the same taxation.
            if (_cacheReferenciasIMendesSaneamentoGrade.Estadual.TryGetValue(chaveEstadual, out var tributacao))
            {
                return tributacao;
            }

            // Only reached on a miss; the created taxation supplies the id that is both cached and
            // returned.
            var tributacaoEstadual = await CriarTributacaoEstadual(grupo, saneamentoGradeGrupo, emitente, produtosEmpresa);
            // Caching the new id prevents a second creation when another group in the same run
            // produces the same state key.
            _cacheReferenciasIMendesSaneamentoGrade.Estadual[chaveEstadual] = tributacaoEstadual.Id;
            return tributacaoEstadual.Id;
        }        
        #endregion
    }
}
