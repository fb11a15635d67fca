/*
 * Turns a tax-grade group returned by IMendes into stored tax records: federal taxation built from
 * an IPI record and a PIS/COFINS record, and an IBS/CBS record built UF by UF.
 * ObterTributacaoReformaTributariaIbsCbsReferencia stores a deep copy of the group in
 * _grupoOriginal, and CriarTributacaoFederal later reads that field, so that call must come first.
 * Matching active IPI and PIS/COFINS records are reused and are created only when none matches.
 * IBS/CBS ids are reused through a per-key cache. Each failure is appended to _listaErros with the
 * group code and then rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection.IMendes.SaneamentoGrades;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Application.Main.Dto.Cadastros.Emitentes;
using MelriRa.Application.Main.Dto.Cadastros.Emitentes.IMendes;
using MelriRa.Application.Main.Dto.Cadastros.Produto;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.EnquadramentosIpi;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MarcasProdutos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.SubRelacoesProdutos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Domain.Main.Aggregates.NotasPrestacaoDeServicoModeloNacionalModule;
using MelriRa.Domain.Main.Aggregates.TributacoesIcms;
using MelriRa.Domain.Main.Interface.Repositories;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.IMendes;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.IBPT.Models;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Collections;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Collections.Contracts;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.ConsultaProduto;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using Newtonsoft.Json;

using NClone;

using NFe.ImportCadProdutoServicoService.Models;

using NotaFiscalB2BModulo.Models;

using NotaFiscalDFeModulo.Models;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public partial class IMendesAppService
        : IIMendesAppService
    {
        /// <summary>
        /// Builds, persists and returns a new TributacaoFederal for the group, and adds a
        /// TributacaoIMendesSaneamentoGrade that links its Id to the group held in _grupoOriginal.
        /// </summary>
        private async Task<TributacaoFederal> CriarTributacaoFederal(SaneamentoGradeGrupoDto saneamentoGradeGrupo, Emitente emitente)
        {
            try
            {
                // Both CSTs come from the same call with the same arguments, so PIS and COFINS
                // always get the same value. They are computed from the DTO before
                // ObterTributacaoPisCofins writes its own normalized CstSai back into it.
                var cstPis = RetornarCstPisCofinsSaida(emitente.RegimeTributario, saneamentoGradeGrupo.SaneamentoGradePisCofins.CstSai, saneamentoGradeGrupo.SaneamentoGradePisCofins.Nri.ToStringEmptyWhenNull());
                var cstCofins = RetornarCstPisCofinsSaida(emitente.RegimeTributario, saneamentoGradeGrupo.SaneamentoGradePisCofins.CstSai, saneamentoGradeGrupo.SaneamentoGradePisCofins.Nri.ToStringEmptyWhenNull());

                // The three Simples Nacional regime checks make up the condition that overrides
                // the IPI values below.
                var ipiNaoRecolhe = emitente.RegimeTributario.Is<SimplesNacional>() || emitente.RegimeTributario.Is<SimplesNacionalMei>() || emitente.RegimeTributario.Is<SimplesNacionalMe>();

                // The DTO is changed in place here, before ObterTributacaoIpi runs, so any
                // override takes part in that method's lookup and in a newly created IPI record.
                // It applies for a Simples regime, for an emitente without IMendes data, or for an
                // Industrial activity type.
                if (ipiNaoRecolhe || emitente.IMendes is null || emitente.IMendes?.TipoAtividade == TipoDeAtividade.Industrial)
                {
                    saneamentoGradeGrupo.SaneamentoGradeIpi.CstSaida = "53"; // Saída não tributada
                    saneamentoGradeGrupo.SaneamentoGradeIpi.Percentual = 0;
                }

                // The NRI fragment, with its trailing space, is added only when RetornarNri
                // returns text for the PIS CST. Otherwise the description goes straight on to "CST
                // IPI".
                var nri = string.IsNullOrEmpty(saneamentoGradeGrupo.SaneamentoGradePisCofins.RetornarNri(cstPis)) ? string.Empty : $"NRI: {saneamentoGradeGrupo.SaneamentoGradePisCofins.Nri} ";

                // The reference is a random number from 1 to 9998, since the upper bound of
                // Random.Next is exclusive. HelperInteger.ToStringLeftZero formats it with width
                // 4.
                var descricao = $"Referência: {MelriRa.Infrastructure.Crosscutting.Helper.HelperInteger.ToStringLeftZero(new Random().Next(1,9999),4)} IMENDES - CST PIS: {cstPis} CST COFINS: {cstCofins} {nri}CST IPI: {saneamentoGradeGrupo.SaneamentoGradeIpi.CstSaida}";

                var tributacaoFederal =
                    FluentFactory<TributacaoFederalFactory>.Init()
                    .SetarDescricao(descricao)
                    .SetarAtivo(true)
                    .SetarTributacaoIPI(ObterTributacaoIpi(saneamentoGradeGrupo, emitente))
                    .SetarTributacaoPISCOFINS(ObterTributacaoPisCofins(saneamentoGradeGrupo, emitente))
                    .Criar();

                // This add is awaited, and tributacaoFederal.Id is then used as the link for the
                // grade record. The IPI and PIS/COFINS records obtained above are added with
                // synchronous Add calls.
                await _tributacaoFederalRepositoryWrite.AddAsync(tributacaoFederal);

                // MorfarGrupo takes _grupoOriginal, not a parameter, so the linked group is the
                // one most recently cloned by ObterTributacaoReformaTributariaIbsCbsReferencia.
                var tributacaoIMendesSaneamentoGrade =
                    FluentFactory<TributacaoIMendesSaneamentoGradeFactory>.Init()
                    .SetarTributacaoFederalReferencia(tributacaoFederal.Id)
                    .SetarGrupo(SaneamentoGradeGrupoProjections.MorfarGrupo(_grupoOriginal))
                    .Criar();

                _tributacaoIMendesSaneamentoGradeRepositoryWrite.Add(tributacaoIMendesSaneamentoGrade);

                return tributacaoFederal;
            }
            catch (Exception ex)
            {
                // ex.GetLastException() supplies the message. The exception is rethrown after
                // logging. A failure inside ObterTributacaoIpi or ObterTributacaoPisCofins is
                // therefore logged by that method's catch and again here.
                _listaErros.Add($"Código: {saneamentoGradeGrupo.Codigo} Erro: {ex.GetLastException().Message}");
                throw;
            }
        }

        /// <summary>
        /// Returns the first active IPI record whose key for this emitente equals the DTO's
        /// ChaveIpi. If none matches, it creates and adds a new record.
        /// </summary>
        private TributacaoIPI ObterTributacaoIpi(SaneamentoGradeGrupoDto saneamentoGradeGrupo, Emitente emitente)
        {
            try
            {
                // All active IPI records are loaded and compared in memory through
                // ObterChaveIpi(emitente).
                var tributacaoIpi = _tributacaoIpiRepositoryRead.GetByFields(x => x.Ativo).FirstOrDefault(x => x.ObterChaveIpi(emitente).Equals(saneamentoGradeGrupo.SaneamentoGradeIpi.ChaveIpi));

                if (tributacaoIpi.IsNotNull())
                    return tributacaoIpi;

                var descricao = $"Referência: {MelriRa.Infrastructure.Crosscutting.Helper.HelperInteger.ToStringLeftZero(new Random().Next(1,9999),4)} IMENDES - CST Saída: {saneamentoGradeGrupo.SaneamentoGradeIpi.CstSaida} %: {saneamentoGradeGrupo.SaneamentoGradeIpi.Percentual} CST Entrada: {saneamentoGradeGrupo.SaneamentoGradeIpi.CstEntrada}";

                // The entry CST is fixed at 2 whatever the DTO holds. The output CST and both
                // enquadramento codes are converted from DTO strings with ToInt, and the output
                // base is fixed at 100 percent.
                tributacaoIpi = FluentFactory<TributacaoIPIFactory>.Init().SetarDescricao(descricao)

                    /* D-Entrada */
                    .SetarCodigoCSTIPIEntrada(2)
                    .SetarCodigoCSTIPISaida(saneamentoGradeGrupo.SaneamentoGradeIpi.CstSaida.ToInt())
                    .SetarCodigoEnquadramentoIPIEntrada(saneamentoGradeGrupo.SaneamentoGradeIpi.CodigoEnquadramento.ToInt())

                    /* D-Saída */
                    .SetarCodigoEnquadramentoIPISaida(saneamentoGradeGrupo.SaneamentoGradeIpi.CodigoEnquadramento.ToInt())
                    .SetarPercentualBaseCalculoIPISaida(100)
                    .SetarPercentualIPISaida(saneamentoGradeGrupo.SaneamentoGradeIpi.Percentual)
                    .SetarAtivo(true)
                    .Criar();

                // The new record is only added to the write repository, not saved here. A later
                // group with the same key in the same run is not matched by the read query above.
                _tributacaoIpiRepositoryWrite.Add(tributacaoIpi);

                return tributacaoIpi;
            }
            catch(Exception ex)
            {
                _listaErros.Add($"Código: {saneamentoGradeGrupo.Codigo} Erro: {ex.GetLastException().Message}");
                throw;
            }
        }

        /// <summary>
        /// Returns an active PIS/COFINS record that matches both keys for the emitente's regime, or
        /// creates and adds one from the DTO.
        /// </summary>
        private TributacaoPISCOFINS ObterTributacaoPisCofins(SaneamentoGradeGrupoDto saneamentoGradeGrupo, Emitente emitente)
        {
            try
            {
                var listaTributacaoPisCofins = _tributacaoPisCofinsRepositoryRead.GetByFields(x => x.Ativo);

                // Normalizes the output and entry CSTs for the regime and writes them back into
                // the DTO. The key lookup and the new record below both depend on these updated
                // values, and so does every later reader of the DTO.
                saneamentoGradeGrupo.SaneamentoGradePisCofins.CstSai = RetornarCstPisCofinsSaida(emitente.RegimeTributario, saneamentoGradeGrupo.SaneamentoGradePisCofins.CstSai, saneamentoGradeGrupo.SaneamentoGradePisCofins.Nri.ToStringEmptyWhenNull());
                saneamentoGradeGrupo.SaneamentoGradePisCofins.CstEnt = RetornarCstPisCofinsEntrada(emitente.RegimeTributario, saneamentoGradeGrupo.SaneamentoGradePisCofins.CstEnt);

                // A record matches only when both ChavePis and ChaveCofins are equal. A record
                // with the same PIS key and a different COFINS key is not reused.
                var tributacaoPisCofins =
                    listaTributacaoPisCofins.FirstOrDefault(x =>
                        x.ChavePis.Equals(saneamentoGradeGrupo.SaneamentoGradePisCofins.ObterChavePis(emitente.RegimeTributario)) &&
                        x.ChaveCofins.Equals(saneamentoGradeGrupo.SaneamentoGradePisCofins.ObterChaveCofins(emitente.RegimeTributario)));

                if (tributacaoPisCofins.IsNotNull())
                    return tributacaoPisCofins;

                // Both CST labels in the description print CstSai. Only the percentages differ
                // between PIS and COFINS.
                var descricao = $"Referência: {MelriRa.Infrastructure.Crosscutting.Helper.HelperInteger.ToStringLeftZero(new Random().Next(1,9999),4)} IMENDES - CST PIS: {saneamentoGradeGrupo.SaneamentoGradePisCofins.CstSai} %: {saneamentoGradeGrupo.SaneamentoGradePisCofins.PercentualPis} " +
                    $"CST COFINS: {saneamentoGradeGrupo.SaneamentoGradePisCofins.CstSai} %: {saneamentoGradeGrupo.SaneamentoGradePisCofins.PercentualCofins}";

                // Entry and output use the same PIS and COFINS percentages, and each base comes
                // from RetornarBaseCalculoPisCofins with the CST of that side. The revenue nature
                // code falls back to 101 when Nri is null or empty, and is otherwise Nri converted
                // with ToInt. Subtracting from the net total is turned on for output only, and
                // subtracting ICMS from the base is turned off on all four sides.
                tributacaoPisCofins = FluentFactory<TributacaoPISCOFINSFactory>.Init()
                    .SetarDescricao(descricao)

                    /* PIS-PASEP Entrada */
                    .SetarCodigoCSTPISEntrada(saneamentoGradeGrupo.SaneamentoGradePisCofins.CstEnt.ToInt())
                    .SetarPercentualBaseCalculoPISEntrada(RetornarBaseCalculoPisCofins(saneamentoGradeGrupo.SaneamentoGradePisCofins.CstEnt, saneamentoGradeGrupo.SaneamentoGradePisCofins.PercentualPis))
                    .SetarPercentualPISEntrada(saneamentoGradeGrupo.SaneamentoGradePisCofins.PercentualPis)
                    .SetarAbaterIcmsBaseCalculoPisCofinsPISEntrada(false)

                    /* COFINS Entrada */
                    .SetarCodigoCSTCOFINSEntrada(saneamentoGradeGrupo.SaneamentoGradePisCofins.CstEnt.ToInt())
                    .SetarPercentualBaseCalculoCOFINSEntrada(RetornarBaseCalculoPisCofins(saneamentoGradeGrupo.SaneamentoGradePisCofins.CstEnt, saneamentoGradeGrupo.SaneamentoGradePisCofins.PercentualCofins))
                    .SetarPercentualCOFINSEntrada(saneamentoGradeGrupo.SaneamentoGradePisCofins.PercentualCofins)
                    .SetarAbaterIcmsBaseCalculoPisCofinsCOFINSEntrada(false)

                    /* PIS-PASEP Saida */
                    .SetarCodigoCSTPISSaida(saneamentoGradeGrupo.SaneamentoGradePisCofins.CstSai.ToInt())
                    .SetarPercentualBaseCalculoPISSaida(RetornarBaseCalculoPisCofins(saneamentoGradeGrupo.SaneamentoGradePisCofins.CstSai, saneamentoGradeGrupo.SaneamentoGradePisCofins.PercentualPis))
                    .SetarPercentualPISSaida(saneamentoGradeGrupo.SaneamentoGradePisCofins.PercentualPis)
                    .SetarCodigoNaturezaReceitaPISSaida(string.IsNullOrEmpty(saneamentoGradeGrupo.SaneamentoGradePisCofins.Nri) ? 101 : saneamentoGradeGrupo.SaneamentoGradePisCofins.Nri.ToInt())
                    .SetarAbaterValorDoTotalLiquidoPISSaida(true)
                    .SetarAbaterIcmsBaseCalculoPisCofinsPISSaida(false)

                    /* COFINS Saida */
                    .SetarCodigoCSTCOFINSSaida(saneamentoGradeGrupo.SaneamentoGradePisCofins.CstSai.ToInt())
                    .SetarPercentualBaseCalculoCOFINSSaida(RetornarBaseCalculoPisCofins(saneamentoGradeGrupo.SaneamentoGradePisCofins.CstSai, saneamentoGradeGrupo.SaneamentoGradePisCofins.PercentualCofins))
                    .SetarPercentualCOFINSSaida(saneamentoGradeGrupo.SaneamentoGradePisCofins.PercentualCofins)
                    .SetarCodigoNaturezaReceitaCOFINSSaida(string.IsNullOrEmpty(saneamentoGradeGrupo.SaneamentoGradePisCofins.Nri) ? 101 : saneamentoGradeGrupo.SaneamentoGradePisCofins.Nri.ToInt())
                    .SetarAbaterValorDoTotalLiquidoCOFINSSaida(true)
                    .SetarAbaterIcmsBaseCalculoPisCofinsCOFINSSaida(false)
                    .SetarAtivo(true).Criar();

                _tributacaoPisCofinsRepositoryWrite.Add(tributacaoPisCofins);

                return tributacaoPisCofins;
            }
            catch (Exception ex)
            {
                _listaErros.Add($"Código: {saneamentoGradeGrupo.Codigo} Erro: {ex.GetLastException().Message}");
                throw;
            }
        }

        /// <summary>
        /// Resolves the id of the IBS/CBS record for a group, creating it only when the cache has
        /// no entry for the group's key.
        /// </summary>
        private async Task<ObjectId> ObterTributacaoReformaTributariaIbsCbsReferencia(
            Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades.Grupo grupo,
            SaneamentoGradeGrupoDto saneamentoGradeGrupo,
            Emitente emitente,
            IEnumerable<ProdutoServicoEmpresa> produtosEmpresa = null)
        {
            // The clone is stored before the cache check, so even a cache hit leaves
            // _grupoOriginal pointing at this group for the next CriarTributacaoFederal.
            _grupoOriginal = Clone.ObjectGraph(grupo);

            // The cache must be loaded before it is read on the next line.
            await GarantirCacheReferenciasIMendesSaneamentoGrade();

            var chaveIbsCbs = grupo.ObterChaveIbsCbsIs();

            // Two groups with equal ObterChaveIbsCbsIs keys share one record. The second gets the
            // first one's Id, and no new IBS/CBS record or grade link is added for it.
            if (_cacheReferenciasIMendesSaneamentoGrade.IbsCbs.TryGetValue(chaveIbsCbs, out var referenciaExistente))
                return referenciaExistente;

            // The new Id is cached only after creation succeeds. If creation throws, nothing is
            // cached and the exception propagates.
            var tributacao = await CriarTributacaoReformaTributariaIbsCbs(grupo, saneamentoGradeGrupo, emitente, produtosEmpresa);

            _cacheReferenciasIMendesSaneamentoGrade.IbsCbs[chaveIbsCbs] = tributacao.Id;

            return tributacao.Id;
        }

        /// <summary>
        /// Builds the IBS/CBS record by adding one rule per UF of the group's first Regra. It then
        /// persists the record and adds a TributacaoIMendesSaneamentoGrade that links its Id to the
        /// grupo parameter.
        /// </summary>
        private async Task<TributacaoIbsCbs> CriarTributacaoReformaTributariaIbsCbs(
            Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades.Grupo grupo,
            SaneamentoGradeGrupoDto saneamentoGradeGrupo,
            Emitente emitente,
            IEnumerable<ProdutoServicoEmpresa> produtosEmpresa = null)
        {
            try
            {
                // The description lists the UFs of every Regra joined by "/", for example "SP/RJ".
                // The rules themselves are added only for the first Regra's UFs in the loop below.
                var tributacaoIbsCbsFactory =
                    FluentFactory<TributacaoIbsCbsFactory>.Init()
                        .SetarAtivo(true)
                        .SetarDescricao($"Referência: {MelriRa.Infrastructure.Crosscutting.Helper.HelperInteger.ToStringLeftZero(new Random().Next(1, 9999), 4)} IMENDES UF(s): {string.Join("/", saneamentoGradeGrupo.Regras.SelectMany(x => x.Ufs.Select(y => y.Uf)))}");

                TributacaoIbsCbs tributacaoIbsCbsAtual = null;

                // When products are given, only the first product's current IBS/CBS reference is
                // loaded, and it is passed to every UF call as the existing taxation.
                if (produtosEmpresa.IsNotNull() && produtosEmpresa.Any())
                {
                    var tributacaoReferenciaAtual = produtosEmpresa.FirstOrDefault().TributacaoIbsCbsReferencia;
                    tributacaoIbsCbsAtual = _tributacaoIbsCbsRepositoryRead.GetById(tributacaoReferenciaAtual);
                }

                var ufsIgnoradas = new List<string>();
                var ufsIncluidas = 0;

                // An empty Regras makes FirstOrDefault return null, so reading Ufs throws. The
                // outer catch logs that and rethrows.
                foreach (var uf in saneamentoGradeGrupo.Regras.FirstOrDefault().Ufs)
                {
                    try
                    {
                        // The same factory instance is passed to every UF call and is built only
                        // after the loop, so it collects the rules from all the UFs.
                        var regraAdicionada = await AdicionarUfTributacaoReformaTributariaIbsCbs(
                            emitente,
                            tributacaoIbsCbsFactory,
                            uf,
                            saneamentoGradeGrupo.SaneamentoGradeDadosRt,
                            tributacaoIbsCbsAtual);

                        // A false result means the UF was skipped. It is recorded with the message
                        // IMendes attached to it, if there is one, in parentheses.
                        if (regraAdicionada)
                            ufsIncluidas++;
                        else
                        {
                            var mensagem = uf.Mensagem.IsNullOrEmpty() ? string.Empty : $" ({uf.Mensagem})";
                            ufsIgnoradas.Add($"{uf.Uf}{mensagem}");
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure for one UF is recorded and the loop goes on. For example, SP
                        // added, RJ returning false with message "x", and MG throwing leave
                        // ufsIncluidas at 1 and the list as "RJ (x); MG (…)".
                        ufsIgnoradas.Add($"{uf.Uf} ({ex.GetLastException().Message})");
                    }
                }

                // Only a group in which no UF was added fails. This exception reaches the outer
                // catch, where it is logged and rethrown.
                if (ufsIncluidas == 0)
                    throw new Exception($"Nenhuma UF com grade IBS/CBS completa retornada pela IMendes. UF(s) ignorada(s): {string.Join("; ", ufsIgnoradas)}");

                // A partial result still creates the record, and the skipped UFs are logged as a
                // warning prefixed "Aviso".
                if (ufsIgnoradas.Any())
                    _listaErros.Add($"Aviso - Código: {saneamentoGradeGrupo.Codigo} UF(s) ignorada(s) por grade IBS/CBS incompleta na IMendes: {string.Join("; ", ufsIgnoradas)}");

                // Criar runs only after every UF has been tried, so the record holds the rules of
                // the UFs that were added.
                var tributacaoIbsCbs = tributacaoIbsCbsFactory.Criar();

                await _tributacaoIbsCbsRepositoryWrite.AddAsync(tributacaoIbsCbs);

                // The link uses the grupo parameter.
                // ObterTributacaoReformaTributariaIbsCbsReferencia has just cloned that same grupo
                // into _grupoOriginal.
                var tributacaoIMendesSaneamentoGrade =
                    FluentFactory<TributacaoIMendesSaneamentoGradeFactory>.Init()
                        .SetarTributacaoIbsCbsReferencia(tributacaoIbsCbs.Id)
                        .SetarGrupo(SaneamentoGradeGrupoProjections.MorfarGrupo(grupo))
                        .Criar();

                _tributacaoIMendesSaneamentoGradeRepositoryWrite.Add(tributacaoIMendesSaneamentoGrade);

                return tributacaoIbsCbs;
            }
            catch (Exception ex)
            {
                // Logs failures from the steps outside the UF loop, and the no-UF exception. The
                // exception then goes back to the caller, so nothing is cached for the key.
                _listaErros.Add($"Código: {saneamentoGradeGrupo.Codigo} Erro: {ex.GetLastException().Message}");
                throw;
            }
        }
    }
}
