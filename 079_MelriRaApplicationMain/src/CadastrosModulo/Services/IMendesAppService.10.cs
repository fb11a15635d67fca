/*
 * Builds state tax records (TributacaoEstadual) from grouped tax grades returned by the IMendes
 * service, and resolves the federal tax reference for a group. CriarTributacaoEstadual may load an
 * existing state tax through the first company product. It passes each UF of the first rule to
 * AdicionarUfTributacao, which groups the tax characteristics by destination code into Percentual
 * objects built by RetornarPercentual and adds one UF entry to a shared factory. UFs that are
 * skipped or fail are collected as warnings, and only a group with no usable UF fails.
 * ObterTributacaoFederalReferencia adjusts IPI for some emitters and returns a cached federal id
 * or creates and caches a new one, using the shared _cacheReferenciasIMendesSaneamentoGrade and
 * _grupoOriginal fields.
 */
namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Web;
    using Core.Contracts.CadastrosModulo;
    using Core.Projections.CadastrosProjection.IMendes.SaneamentoGrades;
    using Domain.Core;
    using Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
    using Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
    using Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
    using Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Categoria;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Subcategoria;
    using Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
    using Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
    using Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
    using Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
    using Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades;
    using Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
    using Infrastructure.Crosscutting;
    using Infrastructure.Crosscutting.Enum.IMendes;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.Lib.Enum;
    using Infrastructure.Crosscutting.Lib.Helper;
    using Infrastructure.Crosscutting.Lib.IMendes;
    using Infrastructure.Crosscutting.Lib.WCF;
    using Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;
    using Infrastructure.Crosscutting.Model.RegimesTributario;
    using Infrastructure.Crosscutting.MongoDb.BuilderFilter.TokensServicos;
    using Infrastructure.Crosscutting.MongoDb.BuilderUpdate.TokensServicos;
    using Infrastructure.Crosscutting.Service.IMendes.Classes.Requisicao;
    using Infrastructure.Crosscutting.Service.IMendes.Classes.Requisicao.Cfop;
    using Infrastructure.Crosscutting.Service.IMendes.Classes.Requisicao.Element;
    using Infrastructure.Crosscutting.Service.IMendes.Classes.Requisicao.Icms;
    using Infrastructure.Crosscutting.Service.IMendes.Classes.Requisicao.Ipi;
    using Infrastructure.Crosscutting.Service.IMendes.Classes.Requisicao.Ncm;
    using Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.Cest;
    using Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.ConversaoUnidadeMedida;
    using Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades;
    using Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria;
    using Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
    using Infrastructure.Data.Core.Interfaces;
    using MongoDB.Bson;
    using MoreLinq;
    using NClone;
    using PageOptions;

    public partial class IMendesAppService : IIMendesAppService
    {
        /// <summary>
        /// Returns the persisted TributacaoEstadual for one IMendes group, together with its
        /// TributacaoIMendesSaneamentoGrade link record. Any exception, including the "no UF" one
        /// thrown inside, reaches the outer catch, which logs it to _listaErros and rethrows it to
        /// the caller.
        /// </summary>
        private async Task<TributacaoEstadual> CriarTributacaoEstadual(
            Grupo grupo,
            SaneamentoGradeGrupoDto saneamentoGradeGrupo,
            Emitente emitente,
            IEnumerable<ProdutoServicoEmpresa> produtosEmpresa = null)
        {
            // Everything below shares tributacaoEstadualFactory, so the UF entries and the ECF
            // data must all be set before Criar is called.
            try
            {
                // The reference number comes from Random.Next(1, 9999), so it ranges from 1 to
                // 9998, and ToStringLeftZero(4) formats it. The UF list joins the UFs of every
                // rule with "/", for example "SP/RJ". That list can name UFs that are ignored
                // later or that belong to rules past the first.
                var tributacaoEstadualFactory = TributacaoEstadualFactory.Init()
                    .SetarAtivo(true)
                    .SetarDescricao($"Referência: {new Random().Next(1, 9999).ToStringLeftZero(4)} IMENDES UF(s): {string.Join("/", saneamentoGradeGrupo.Regras.SelectMany(x => x.Ufs.Select(y => y.Uf)))}");

                // Stays null when no products are passed. In that case RetornarPercentual falls
                // back to the national origin and the Publico percentual is taken only from
                // assumirTributacao.
                TributacaoEstadual tributacaoEstadualAtual = null;
                if (produtosEmpresa.IsNotNull() && produtosEmpresa.Any())
                {
                    // Only the first product is read, and its state tax reference is assumed to
                    // apply to the whole set.
                    var produto = produtosEmpresa.FirstOrDefault().To<ProdutoEmpresa>();
                    var tributacaoId = ((ProdutoEmpresaPersistencia)produto).TributacaoEstadualReferencia;
                    // The reference is read through the ProdutoEmpresaPersistencia type, which is
                    // where TributacaoEstadualReferencia is exposed.
                    tributacaoEstadualAtual = _tributacaoEstadualRepositoryRead.GetById(tributacaoId);
                }

                // Processa UF por UF de forma independente, de modo que a falha de uma UF
                // (ex.: uma UF sem a CFOP de venda cadastrada) nao invalide todas as demais.
                var ufsIgnoradas = new List<string>();
                // Counts only the UFs for which AdicionarUfTributacao returned true.
                var ufsIncluidas = 0;
                // Only the UFs of the first rule are turned into UF entries. If Regras is empty,
                // FirstOrDefault returns null and reading Ufs throws, which the outer catch logs
                // and rethrows.
                var ufsRegra = saneamentoGradeGrupo.Regras.FirstOrDefault().Ufs;
                foreach (var uf in ufsRegra)
                {
                    // This inner try keeps one failing UF from stopping the loop; the failure is
                    // only recorded.
                    try
                    {
                        // A false result means the UF had no tax characteristics. An exception,
                        // for example from ObterOperacaoFiscal, is handled by the catch below.
                        var incluiu = await AdicionarUfTributacao(emitente, tributacaoEstadualFactory, uf, tributacaoEstadualAtual);
                        if (incluiu)
                        {
                            ufsIncluidas++;
                        }
                        else
                        {
                            // The entry gets a reason only when IMendes sent a message, for
                            // example "SP" or "SP (message)".
                            var motivo = uf.Mensagem.IsNullOrEmpty() ? string.Empty : $" ({uf.Mensagem})";
                            ufsIgnoradas.Add($"{uf.Uf}{motivo}");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Stores the UF together with the message of ex.GetLastException(), so the
                        // warning or error text shows why each UF was dropped.
                        ufsIgnoradas.Add($"{uf.Uf} ({ex.GetLastException().Message})");
                    }
                }

                // If every UF was skipped or failed, no state tax is created. The message lists
                // each ignored UF.
                if (ufsIncluidas == 0)
                {
                    throw new Exception($"Nenhuma UF com grade estadual completa retornada pela IMendes. UF(s) ignorada(s): {string.Join("; ", ufsIgnoradas)}");
                }

                // A partial result is still kept, but it is reported as a warning that carries the
                // group code.
                if (ufsIgnoradas.Any())
                {
                    _listaErros.Add($"Aviso - Código: {saneamentoGradeGrupo.Codigo} UF(s) ignorada(s) por grade estadual incompleta na IMendes: {string.Join("; ", ufsIgnoradas)}");
                }

                // The emitter's UF comes from the main national address of its Carteira; it is
                // used to choose the ECF source.
                var ufEmitente = emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf;
                // Aplica ECF apenas para a UF do emitente
                foreach (var regra in saneamentoGradeGrupo.Regras)
                {
                    // The comparison is case-insensitive because both sides are lowercased. All
                    // rules are scanned here, not only the first one.
                    foreach (var uf in regra.Ufs.Where(x => x.Uf.ToLower().Equals(ufEmitente.Sigla.ToLower())))
                    {
                        foreach (var caracteristicaTributaria in uf.Cfop.CaracteristicasTributarias)
                        {
                            // Takes the first characteristic that has PDV information.
                            if (caracteristicaTributaria.InformacaoPdv.IsNotNull())
                            {
                                tributacaoEstadualFactory.SetarTributacaoEcf(TributacaoEcf.Criar()
                                .ComPercentual(caracteristicaTributaria.InformacaoPdv.PercentualIcmsPdv)
                                .ComTributacao(caracteristicaTributaria.InformacaoPdv.TributacaoEcf)
                                .Build());
                                // The break leaves only the characteristic loop. A matching UF in
                                // a later rule calls SetarTributacaoEcf again.
                                break;
                            }
                        }
                    }
                }

                // Builds the tax only after every UF entry and the ECF data have been added to the
                // factory.
                var tributacaoEstadual = tributacaoEstadualFactory.Criar();

                // The link record below stores tributacaoEstadual.Id, so the state tax is built
                // and added to the repository first.
                await _tributacaoEstadualRepositoryWrite.AddAsync(tributacaoEstadual);
                var tributacaoIMendesSaneamentoGrade = FluentFactory<TributacaoIMendesSaneamentoGradeFactory>.Init()
                    .SetarTributacaoEstadualReferencia(tributacaoEstadual.Id)
                    .SetarGrupo(SaneamentoGradeGrupoProjections.MorfarGrupo(grupo))
                    .Criar();
                // The link record pairs the new state tax with the morphed group, so that tax can
                // be found for this group.
                _tributacaoIMendesSaneamentoGradeRepositoryWrite.Add(tributacaoIMendesSaneamentoGrade);

                return tributacaoEstadual;
            }
            catch (Exception e)
            {
                // The error is logged with the group code and then rethrown, so the caller also
                // sees the failure.
                _listaErros.Add($"Código: {saneamentoGradeGrupo.Codigo} Erro: {e.GetLastException().Message}");
                throw;
            }
        }

        /// <summary>
        /// Adiciona a UF informada (e suas CFOPs) na tributacao estadual em construcao.
        /// Retorna false quando a UF nao possui caracteristicas tributarias (CFOP de venda),
        /// indo para a lista de UF(s) ignorada(s).
        /// </summary>
        private async Task<bool> AdicionarUfTributacao(
            Emitente emitente,
            TributacaoEstadualFactory tributacaoEstadualFactory,
            SaneamentoGradeUfDto uf,
            TributacaoEstadual tributacaoEstadualAtual = null)
        {
            // Grade estadual incompleta (sem CFOP de venda): pula apenas esta UF.
            if (uf.Cfop?.CaracteristicasTributarias == null || uf.Cfop.CaracteristicasTributarias.Count == 0)
            {
                // The UF is left out of the factory, and the caller lists it as ignored.
                return false;
            }

            // Each buffer holds one destination category. A buffer stays null when no
            // characteristic with its code appears.
            Percentual industria = null;
            Percentual contribuinte = null;
            Percentual naoContribuinte = null;
            Percentual produtorRuralPessoaFisica = null;
            Percentual produtorRuralPessoaJuridica = null;

            foreach (var caracteristicaTributaria in uf.Cfop.CaracteristicasTributarias)
            {
                // The fiscal operation is fetched for every characteristic, including ones whose
                // code the switch ignores, such as 5 or values above 9.
                var operacaoFiscal = await ObterOperacaoFiscal(caracteristicaTributaria.Cfop);

                // The codes map as follows: 0 is industry, 1 to 3 contributor, 4 rural producer
                // company, 6 rural producer individual, and 7 to 9 non-contributor. When several
                // characteristics fall into the same bucket, the last one wins: codes 1 and then 3
                // leave the code 3 values in contribuinte.
                switch (caracteristicaTributaria.Codigo)
                {
                    case 0:
                        industria = RetornarPercentual(emitente, uf, tributacaoEstadualAtual, caracteristicaTributaria, operacaoFiscal);
                        break;

                    //Código de destino pode ter varios códigos de "CST" no mesmo codigo de destino.
                    case var _ when caracteristicaTributaria.Codigo >= 1 && caracteristicaTributaria.Codigo <= 3:
                        contribuinte = RetornarPercentual(emitente, uf, tributacaoEstadualAtual, caracteristicaTributaria, operacaoFiscal);
                        break;

                    case 6:
                        produtorRuralPessoaFisica = RetornarPercentual(emitente, uf, tributacaoEstadualAtual, caracteristicaTributaria, operacaoFiscal);
                        break;

                    case 4:
                        produtorRuralPessoaJuridica = RetornarPercentual(emitente, uf, tributacaoEstadualAtual, caracteristicaTributaria, operacaoFiscal);
                        break;

                    case var _ when caracteristicaTributaria.Codigo >= 7 && caracteristicaTributaria.Codigo <= 9:
                        naoContribuinte = RetornarPercentual(emitente, uf, tributacaoEstadualAtual, caracteristicaTributaria, operacaoFiscal);
                        break;
                }
            }

            // This looks up the existing entry for the emitter's UF, not for the UF being
            // processed. It is used as the fallback for Publico.
            var uftributacao = tributacaoEstadualAtual?.UfsTributacao.FirstOrDefault(
                x => x.Uf.Sigla == emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla);
            // Defaults to false when the emitter has no IMendes settings.
            var assumirTributacao = emitente.IMendes?.AssumirTributacaoParaTodosOsTiposDePessoa ?? false;
            // The clone is changed so that the non-contributor Percentual, which is used directly,
            // keeps its own effective values. The clone's effective base is set to 100 and its
            // effective ICMS to 0.
            var percentualNaoContribuinte = Clone.ObjectGraph(naoContribuinte);
            percentualNaoContribuinte.ToDo<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>(x =>
            {
                x.SetarPercentualBaseCalculoIcmsEfetivo(100);
                x.SetarPercentualIcmsEfetivo(0.0m);
            });
            // Each missing bucket becomes the modified clone when assumirTributacao is set, and
            // null otherwise. The Simples Nacional variants reuse the same contributor and
            // industry objects. For Publico, with an existing tax and assumirTributacao off, the
            // existing entry for this UF is used, or else the emitter UF's entry. For example,
            // processing RJ for an emitter in SP with no existing RJ entry takes the SP Publico.
            var uFTributacaoFactory = FluentFactory<UFTributacaoFactory>.Init()
                .SetarUf(new UFValueObjectRepository().ObterCodigoIbgePorSigla(uf.Uf))
                .SetarPercentualParaNaoContribuinte(naoContribuinte)
                .SetarPercentualParaContribuinte(contribuinte.IsNotNull() ? contribuinte : (assumirTributacao ? percentualNaoContribuinte : null))
                .SetarPercentualParaContribuinteSimplesNacional(contribuinte.IsNotNull() ? contribuinte : (assumirTributacao ? percentualNaoContribuinte : null))
                .SetarPercentualParaIndustria(industria.IsNotNull() ? industria : (assumirTributacao ? percentualNaoContribuinte : null))
                .SetarPercentualParaIndustriaSimplesNacional(industria.IsNotNull() ? industria : (assumirTributacao ? percentualNaoContribuinte : null))
                .SetarPercentualParaPublico(tributacaoEstadualAtual.IsNotNull() && !assumirTributacao ? (tributacaoEstadualAtual.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla == uf.Uf).IsNotNull() ? tributacaoEstadualAtual.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla == uf.Uf)?.Publico : uftributacao?.Publico) : (assumirTributacao ? percentualNaoContribuinte : uftributacao?.Publico))
                .SetarPercentualParaProdutorRuralPessoaFisica(produtorRuralPessoaFisica.IsNotNull() ? produtorRuralPessoaFisica : (assumirTributacao ? percentualNaoContribuinte : null))
                .SetarPercentualParaProdutorRuralPessoaJuridica(produtorRuralPessoaJuridica.IsNotNull() ? produtorRuralPessoaJuridica : (assumirTributacao ? percentualNaoContribuinte : null))
                .Criar();
            // Adds the entry to the factory owned by CriarTributacaoEstadual.
            tributacaoEstadualFactory.AdicionarUfTributacao(uFTributacaoFactory);
            // Returning true makes the caller count this UF as included.
            return true;
        }

        /// <summary>
        /// Maps one IMendes characteristic to a Percentual. The three Simples Nacional regimes use
        /// the CSOSN code and the others use CST. Intrastate, which means the destination UF equals
        /// the emitter's UF without regard to case, uses the corrected internal ICMS; otherwise the
        /// interstate rate is used. The base modalities are fixed at 3 and 4.
        /// </summary>
        private static Percentual RetornarPercentual(Emitente emitente, SaneamentoGradeUfDto uf, TributacaoEstadual tributacaoEstadualAtual, SaneamentoGradeCaracteristicaTributariaDto caracteristicaTributaria, OperacaoFiscal operacaoFiscal)
        {
            // FCP is subtracted from ICMS only when FCP is positive and not above ICMS. For
            // example, ICMS 20 and FCP 2 give 18, while ICMS 2 and FCP 3 keep 2.
            decimal percentualIcmsInternoCorrigido = caracteristicaTributaria.Fcp > 0 && caracteristicaTributaria.PercentualIcms >= caracteristicaTributaria.Fcp ? (caracteristicaTributaria.PercentualIcms - caracteristicaTributaria.Fcp) : caracteristicaTributaria.PercentualIcms;
            // Each base percentage is 100 minus its reduction, or 0 when ZerarBaseCalculo is set;
            // a reduction of 33.33 gives 66.67. The same FCP fills the three FCP fields. Origin
            // comes from the non-contributor entry for the emitter's UF in the existing tax, or
            // else defaults to national. The benefit code flag is set only when a code is present.
            return PercentualFactory.Init()
                   .SetarCodigoSituacaoTributaria(
                       emitente.RegimeTributario.Is<SimplesNacional>() || emitente.RegimeTributario.Is<SimplesNacionalMei>() || emitente.RegimeTributario.Is<SimplesNacionalMe>()
                           ? caracteristicaTributaria.Csosn.ToInt()
                           : caracteristicaTributaria.Cst.ToInt())
                   .SetarPercentualIcms(uf.Uf.ToUpper().Equals(emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla.ToUpper()) ? percentualIcmsInternoCorrigido : caracteristicaTributaria.PercentualIcmsInterestadual)
                   .SetarPercentualBaseCalculo(caracteristicaTributaria.ZerarBaseCalculo ? 0.0m : (100.00m - caracteristicaTributaria.ReducaoBaseCalculoIcms))
                   .SetarPercentualBaseCalculoSt(caracteristicaTributaria.ZerarBaseCalculo ? 0.0m : (100.00m - caracteristicaTributaria.ReducaoBaseCalculoIcmsSt))
                   .SetarPercentualBaseCalculoIcmsEfetivo(caracteristicaTributaria.ZerarBaseCalculo ? 0.0m : (100.00m - caracteristicaTributaria.ReducaoBaseCalculoIcmsEfetivo))
                   .SetarPercentualSubstituicaoTributaria(caracteristicaTributaria.PercentualIcmsSt)
                   .SetarPercentualFundoCombatePobreza(caracteristicaTributaria.Fcp)
                   .SetarPercentualFundoCombatePobrezaInterno(caracteristicaTributaria.Fcp)
                   .SetarPercentualFundoCombatePobrezaStInterno(caracteristicaTributaria.Fcp)
                   .SetarPercentualDiferimento(caracteristicaTributaria.PercentualDiferimento)
                   .SetarPercentualIcmsEfetivo(caracteristicaTributaria.PercentualIcmsEfetivo)
                   .SetarPercentualInterno(percentualIcmsInternoCorrigido)
                   .SetarMotivoDesoneracaoIcms(MotivosDesoneracaoICMS.ObterPorCodigo(caracteristicaTributaria.MotivoDesoneracaoIcms.ToInt()))
                   .SetarPercentualMva(caracteristicaTributaria.Iva)
                   .SetarCodigoOrigemMercadoria(tributacaoEstadualAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla == emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla)?.NaoContribuinte?.OrigemMercadoria?.Codigo ?? OrigemMercadoriaValueObjectRepository.OrigemMercadoriaNacional)
                   .SetarInterestadual(!uf.Uf.ToUpper().Equals(emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla.ToUpper()))
                   .SetarModalidadeBaseCalculo(3)
                   .SetarModalidadeBaseCalculoSt(4)
                   .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToStringEmptyWhenDefault())
                   .SetarEnviarCodigoBeneficioFiscal(!caracteristicaTributaria.CodigoBeneficioFiscal.IsNullOrEmpty())
                   .SetarCodigoBeneficioFiscalUf(caracteristicaTributaria.CodigoBeneficioFiscal.ToStringEmptyWhenNull())
                   .Criar();
        }

        /// <summary>
        /// Stores a clone of grupo in the shared _grupoOriginal field, replacing the clone from any
        /// earlier call, and returns the id of the federal tax for the group's federal key.
        /// </summary>
        private async Task<ObjectId> ObterTributacaoFederalReferencia(Grupo grupo, SaneamentoGradeGrupoDto saneamentoGradeGrupo, Emitente emitente)
        {
            // Mantém uma cópia do grupo original.
            _grupoOriginal = Clone.ObjectGraph(grupo);

            // This change is made to the DTO before the cache lookup, so it happens even when the
            // cached id is returned.
            if (emitente.RegimeTributario.Is<SimplesNacional>() ||
                emitente.RegimeTributario.Is<SimplesNacionalMei>() ||
                emitente.RegimeTributario.Is<SimplesNacionalMe>() ||
                emitente.IMendes.IsNull() ||
                emitente.IMendes?.TipoAtividade == TipoDeAtividade.Comercio)
            {
                // CST 53 is set together with a 0 percent rate for these emitters.
                saneamentoGradeGrupo.SaneamentoGradeIpi.CstSaida = "53"; // ipi agregada nao eh viavel para simples nacional
                saneamentoGradeGrupo.SaneamentoGradeIpi.Percentual = 0;
            }

            // The federal cache dictionary must be filled before TryGetValue reads it.
            await GarantirCacheReferenciasIMendesSaneamentoGrade();

            // Groups that share a federal key reuse one federal tax instead of creating
            // duplicates.
            var chaveFederal = grupo.ObterChaveFederal();
            if (_cacheReferenciasIMendesSaneamentoGrade.Federal.TryGetValue(chaveFederal, out var tributacaoFederalReferenciaFromCache))
            {
                return tributacaoFederalReferenciaFromCache;
            }

            // On a cache miss, the new federal tax's id is stored, so later groups with the same
            // key get it from the cache.
            var tributacaoFederal = await CriarTributacaoFederal(saneamentoGradeGrupo, emitente);
            _cacheReferenciasIMendesSaneamentoGrade.Federal[chaveFederal] = tributacaoFederal.Id;
            return tributacaoFederal.Id;
        }
    }
}
