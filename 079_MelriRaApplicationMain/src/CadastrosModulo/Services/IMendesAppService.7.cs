/*
 * Writes comparison logs for one product record against a tax-classification consultation result.
 * Each log pairs a value the product record already holds (the "Base" calls) with the value the
 * consultation returned (the "Api" calls). For the CBS and IBS columns, the method first picks one
 * validity period of the consultation's reform-tax data. It then walks rules, their UFs and each
 * UF's CFOP tax characteristics, and builds one ConsultaProdutoIMendesLog per characteristic. Each
 * log is handed to the class's _consultaProdutoLogRepositoryWrite as soon as it is built.
 */
using System;
using System.Linq;
using MelriRa.Application.Core.AppServices;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.SingletonModulo;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Application.Main.Dto.DistribuicaoDto;
using MelriRa.Application.Main.Dto.Scripts;
using MelriRa.Application.Main.Dto.Singleton;
using MelriRa.Application.Main.Extensions;
using MelriRa.Application.Main.Extensions.Entities;
using MelriRa.Application.Main.Extensions.Entities.Cadastros;
using MelriRa.Domain.Core.Interfaces.Repository.Pagging;
using MelriRa.Domain.Core.Interfaces.Repository.SqlClient;
using MelriRa.Domain.Core.Repository.SqlClient;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ConsultasProduto;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Domain.Main.Comparers;
using MelriRa.Infrastructure.Crosscutting.Criptografia;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Log;
using MelriRa.Infrastructure.Crosscutting.Log.Interface;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Model.VersoesLayoutArquivos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Cadastros;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Cnae;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.E_Commerce;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.NFe;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrdemServico;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Produtos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.Distribuicao;
using MoreLinq;
using Newtonsoft.Json;
using IPercentualTributadoIbsCbs = MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces.IPercentualTributado;
using IPercentualReducaoAliquota = MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces.IPercentualReducaoAliquota;
using IPercentualIbsMunicipio = MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces.IPercentualIbsMunicipio;


namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public partial class IMendesAppService : IIMendesAppService
    {
        /// <summary>
        /// Writes one log per characteristic reached through Regras, then Ufs, then
        /// Cfop.CaracteristicasTributarias, so the count is a sum of products: two rules, each with
        /// three UFs whose CFOP lists two characteristics, give 12 logs. nomeUsuario is stored on
        /// every log unchanged. The emitente's tax regime decides which API code fills the ICMS CST
        /// column and whether the API benefit code is blanked. A null collection anywhere on this
        /// path makes the foreach or the member access throw NullReferenceException, as C# does.
        /// </summary>
        private void CriarLog(ProdutoEmpresa produtoEmpresa,
                              ConsultaProdutoIMendesDto consultaProdutoIMendesDto,
                              string nomeUsuario,
                              Emitente emitente)
        {
            // Picks the period in force now: periods are ordered by start date and the first one
            // with start <= now <= end wins, both bounds inclusive. If periods overlap, the one
            // that starts earliest is taken. For example, with periods January–June and
            // July–December and now in August, the second is chosen. The chosen period supplies
            // only the CBS and IBS "Api" values further down.
            var saneamentoGradeVigenteDto = consultaProdutoIMendesDto.SaneamentoGradeGrupo.SaneamentoGradeDadosRt.Periodos.OrderBy(x => x.DataVigenciaInicial).FirstOrDefault(x => x.DataVigenciaInicial <= DateTime.Now && x.DataVigenciaFinal >= DateTime.Now);
            // When no period covers the current moment (now is before all of them, in a gap, or
            // after the last), the earliest-starting period is used instead. If Periodos is empty
            // this stays null, and every CBS/IBS "Api" value below falls back through ?. to null,
            // an empty string or 0.
            if (HelperObject.IsNull(saneamentoGradeVigenteDto))
                saneamentoGradeVigenteDto = consultaProdutoIMendesDto.SaneamentoGradeGrupo.SaneamentoGradeDadosRt.Periodos.OrderBy(x => x.DataVigenciaInicial).FirstOrDefault();

            // Every rule is visited in order, and no rule is skipped or merged with another, so
            // two rules that list the same UF produce two sets of logs.
            foreach (var saneamentoGradeRegraDto in consultaProdutoIMendesDto.SaneamentoGradeGrupo.Regras)
            {
                // The UF string from the consultation is the key for every UF-specific "Base"
                // value below. It is matched against the record's UfsTributacao by Uf.Sigla with
                // string.Equals, which is an ordinal, case-sensitive comparison. A UF the record
                // has no entry for still gets logs, with 0 in its UF-specific base numbers.
                foreach (var saneamentoGradeUfDto in saneamentoGradeRegraDto.Ufs)
                {
                    // Each characteristic of the UF's CFOP becomes exactly one log entry. If a
                    // CFOP has no characteristics, nothing is written for that UF.
                    foreach (var caracteristicaTributariaDto in saneamentoGradeUfDto.Cfop.CaracteristicasTributarias)
                    {
                        // The API ICMS rate is logged without the FCP share when FCP is positive
                        // and no larger than ICMS. For example, ICMS 20 and FCP 2 give 18, while
                        // ICMS 1 and FCP 2 leave 1 because nothing is subtracted. With FCP 0 the
                        // rate is unchanged. The record's own ICMS rate on the base side is logged
                        // as stored.
                        var aliquotaBase = caracteristicaTributariaDto.Fcp > 0 && caracteristicaTributariaDto.PercentualIcms >= caracteristicaTributariaDto.Fcp ? caracteristicaTributariaDto.PercentualIcms - caracteristicaTributariaDto.Fcp : caracteristicaTributariaDto.PercentualIcms;
                        // UF-specific base values use the record's NaoContribuinte entry for this
                        // UF. When no UF entry matches, or To<...> yields null, the chain falls
                        // back to 0, and empty for CBS/IBS text. Simples Nacional, MEI and ME
                        // emitters get the CSOSN as the API ICMS code and an empty API benefit
                        // code; other regimes get the CST and the characteristic's benefit code. A
                        // missing TributacaoEcf logs NaoTributado and 0. PIS and COFINS API CST
                        // both take CstSai. CBS and IBS base CST and classification read the same
                        // fields. The IBS base rate is paired with the API's state rate.
                        var log = ConsultaProdutoIMendesLog.Criar()
                            .ComProdutoEmpresaReferencia(produtoEmpresa.Id)
                            .ComCodigoInterno(consultaProdutoIMendesDto.CodigoInterno)
                            .ComCodigoBarras(consultaProdutoIMendesDto.CodigoBarras)
                            .ComDescricao(consultaProdutoIMendesDto.Descricao)
                            .ComUf(saneamentoGradeUfDto.Uf)

                            .ComNcmBase(produtoEmpresa.NcmNbs.Codigo)
                            .ComNcmApi(consultaProdutoIMendesDto.SaneamentoGradeGrupo.Ncm)

                            .ComCfopBase(produtoEmpresa.TributacaoEstadual.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla.Equals(saneamentoGradeUfDto.Uf))?.NaoContribuinte.OperacaoFiscal.Cfop.Codigo ?? 0)
                            .ComCfopApi(caracteristicaTributariaDto.Cfop)

                            .ComCestBase(produtoEmpresa.CodigoEspecificadorSubstituicaoTributaria)
                            .ComCestApi(consultaProdutoIMendesDto.SaneamentoGradeGrupo.Cest)

                            .ComCstIcmsBase(produtoEmpresa.TributacaoEstadual.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla.Equals(saneamentoGradeUfDto.Uf))?.NaoContribuinte.SituacaoTributaria.Codigo ?? 0)
                            .ComCstIcmsApi(emitente.RegimeTributario.Is<SimplesNacional>() ||
                                           emitente.RegimeTributario.Is<SimplesNacionalMei>() ||
                                           emitente.RegimeTributario.Is<SimplesNacionalMe>() ? caracteristicaTributariaDto.Csosn : caracteristicaTributariaDto.Cst)

                            .ComAliquotaIcmsBase(produtoEmpresa.TributacaoEstadual.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla.Equals(saneamentoGradeUfDto.Uf))?.NaoContribuinte.To<IPercentualIcms>()?.PercentualIcms ?? 0)
                            .ComAliquotaIcmsApi(aliquotaBase)

                            .ComTributacaoEcfBase(produtoEmpresa.TributacaoEstadual.TributacaoEcf?.Tributacao ?? Tributacao.NaoTributado)
                            .ComTributacaoEcfApi(caracteristicaTributariaDto.InformacaoPdv.TributacaoEcf)

                            .ComAliquotaIcmsEcfBase(produtoEmpresa.TributacaoEstadual.TributacaoEcf?.Percentual ?? 0)
                            .ComAliquotaIcmsEcfApi(caracteristicaTributariaDto.InformacaoPdv.PercentualIcmsPdv)

                            .ComAliquotaFcpBase(produtoEmpresa.TributacaoEstadual.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla.Equals(saneamentoGradeUfDto.Uf))?.NaoContribuinte.To<IPercentualTributado>()?.PercentualFundoCombatePobrezaInterno ?? 0)
                            .ComAliquotaFcpApi(caracteristicaTributariaDto.Fcp)

                            .ComAliquotaIcmsStBase(produtoEmpresa.TributacaoEstadual.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla.Equals(saneamentoGradeUfDto.Uf))?.NaoContribuinte.To<IPercentualSubstituicaoTributaria>()?.PercentualIcms ?? 0)
                            .ComAliquotaIcmsStApi(caracteristicaTributariaDto.PercentualIcmsSt)

                            .ComAliquotaReducaoBaseCalculoIcmsBase(produtoEmpresa.TributacaoEstadual.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla.Equals(saneamentoGradeUfDto.Uf))?.NaoContribuinte.To<IPercentualReducaoBaseCalculo>()?.PercentualReducaoBaseCalculo ?? 0)
                            .ComAliquotaReducaoBaseCalculoIcmsApi(caracteristicaTributariaDto.ReducaoBaseCalculoIcms)

                            .ComAliquotaReducaoBaseCalculoIcmsStBase(produtoEmpresa.TributacaoEstadual.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla.Equals(saneamentoGradeUfDto.Uf))?.NaoContribuinte.To<IPercentualReducaoBaseCalculoSubstituicaoTributaria>()?.PercentualReducaoBaseCalculoSt ?? 0)
                            .ComAliquotaReducaoBaseCalculoIcmsStApi(caracteristicaTributariaDto.ReducaoBaseCalculoIcmsSt)

                            .ComAliquotaMvaBase(produtoEmpresa.TributacaoEstadual.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla.Equals(saneamentoGradeUfDto.Uf))?.NaoContribuinte.To<IPercentualSubstituicaoTributaria>()?.PercentualMva ?? 0)
                            .ComAliquotaMvaApi(caracteristicaTributariaDto.Iva)

                            .ComCstPisBase(produtoEmpresa.TributacaoFederal.TributacaoPisCofins.PISSaida.CstPISCOFINS.Codigo)
                            .ComCstPisApi(consultaProdutoIMendesDto.SaneamentoGradeGrupo.SaneamentoGradePisCofins.CstSai)

                            .ComAliquotaPisBase(produtoEmpresa.TributacaoFederal.TributacaoPisCofins.PISSaida.To<IPISCOFINSTributado>()?.Percentual ?? 0)
                            .ComAliquotaPisApi(consultaProdutoIMendesDto.SaneamentoGradeGrupo.SaneamentoGradePisCofins.PercentualPis)

                            .ComCstCofinsBase(produtoEmpresa.TributacaoFederal.TributacaoPisCofins.COFINSSaida.CstPISCOFINS.Codigo)
                            .ComCstCofinsApi(consultaProdutoIMendesDto.SaneamentoGradeGrupo.SaneamentoGradePisCofins.CstSai)

                            .ComAliquotaCofinsBase(produtoEmpresa.TributacaoFederal.TributacaoPisCofins.COFINSSaida.To<IPISCOFINSTributado>()?.Percentual ?? 0)
                            .ComAliquotaCofinsApi(consultaProdutoIMendesDto.SaneamentoGradeGrupo.SaneamentoGradePisCofins.PercentualCofins)

                            .ComAliquotaIpiBase(produtoEmpresa.TributacaoFederal.TributacaoIpi.IpiSaida.To<IPITributado>()?.PercentualIpi ?? 0)
                            .ComAliquotaIpiApi(consultaProdutoIMendesDto.SaneamentoGradeGrupo.SaneamentoGradeIpi.Percentual)

                            .ComCodigoEnquadramentoIpiBase(produtoEmpresa.TributacaoFederal.TributacaoIpi.IpiSaida.CodigoEnquadramentoIPI.Codigo)
                            .ComCodigoEnquadramentoIpiApi(consultaProdutoIMendesDto.SaneamentoGradeGrupo.SaneamentoGradeIpi.CodigoEnquadramento)

                            .ComNomeUsuario(nomeUsuario)
                            .ComCodigoBeneficioFiscalUfBase(produtoEmpresa.CodigoBeneficioFiscalUf.ToStringEmptyWhenNull())
                            .ComCodigoBeneficioFiscalUfApi((emitente.RegimeTributario.Is<SimplesNacional>() ||
                                                            emitente.RegimeTributario.Is<SimplesNacionalMei>() ||
                                                            emitente.RegimeTributario.Is<SimplesNacionalMe>()) ? string.Empty : caracteristicaTributariaDto.CodigoBeneficioFiscal)

                            .ComReducaoBaseCalculoIcmsEfetivoBase(produtoEmpresa.TributacaoEstadual.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla.Equals(saneamentoGradeUfDto.Uf))?.NaoContribuinte.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()?.PercentualReducaoBaseCalculoIcmsEfetivo ?? 0)
                            .ComReducaoBaseCalculoIcmsEfetivoApi(caracteristicaTributariaDto.ReducaoBaseCalculoIcmsEfetivo)
                            .ComPercentualIcmsEfetivoBase(produtoEmpresa.TributacaoEstadual.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla.Equals(saneamentoGradeUfDto.Uf))?.NaoContribuinte.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()?.PercentualIcmsEfetivo ?? 0)
                            .ComPercentualIcmsEfetivoApi(caracteristicaTributariaDto.PercentualIcmsEfetivo)

                            .ComCstCbsBase(!produtoEmpresa.TributacaoIbsCbs.IsNull() ? produtoEmpresa.TributacaoIbsCbs?.UfsTributacao?.FirstOrDefault(x => x.Uf.Sigla.Equals(saneamentoGradeUfDto.Uf))?.NaoContribuinte?.SituacaoTributaria?.Codigo.ToStringOrEmpty() : string.Empty)
                            .ComCstCbsApi(saneamentoGradeVigenteDto?.Cbs?.CST.ToStringEmptyWhenNull())
                            .ComClassificacaoTributariaCbsBase(!produtoEmpresa.TributacaoIbsCbs.IsNull() ? produtoEmpresa.TributacaoIbsCbs?.UfsTributacao?.FirstOrDefault(x => x.Uf.Sigla.Equals(saneamentoGradeUfDto.Uf))?.NaoContribuinte?.ClassificacaoTributariaIbsCbs?.Codigo.ToString() : string.Empty)
                            .ComClassificacaoTributariaCbsApi(saneamentoGradeVigenteDto?.Cbs?.ClassificacaoTributaria?.ToStringEmptyWhenNull())
                            .ComAliquotaCbsBase(!produtoEmpresa.TributacaoIbsCbs.IsNull() ? produtoEmpresa.TributacaoIbsCbs?.UfsTributacao?.FirstOrDefault(x => x.Uf.Sigla.Equals(saneamentoGradeUfDto.Uf))?.NaoContribuinte?.To<IPercentualTributadoIbsCbs>()?.AliquotaCbs ?? 0 : 0)
                            .ComAliquotaCbsApi(saneamentoGradeVigenteDto?.Cbs?.Aliquota ?? 0)
                            .ComReducaoCbsBase(!produtoEmpresa.TributacaoIbsCbs.IsNull() ? produtoEmpresa.TributacaoIbsCbs?.UfsTributacao?.FirstOrDefault(x => x.Uf.Sigla.Equals(saneamentoGradeUfDto.Uf))?.NaoContribuinte?.To<IPercentualReducaoAliquota>()?.PercentualReducaoAliquotaCbs ?? 0 : 0)
                            .ComReducaoCbsApi(saneamentoGradeVigenteDto?.Cbs?.Reducao ?? 0)

                            .ComCstIbsBase(!produtoEmpresa.TributacaoIbsCbs.IsNull() ? produtoEmpresa.TributacaoIbsCbs?.UfsTributacao?.FirstOrDefault(x => x.Uf.Sigla.Equals(saneamentoGradeUfDto.Uf))?.NaoContribuinte?.SituacaoTributaria?.Codigo.ToStringOrEmpty() : string.Empty)
                            .ComCstIbsApi(saneamentoGradeVigenteDto?.Ibs?.CST.ToStringEmptyWhenNull())
                            .ComClassificacaoTributariaIbsBase(!produtoEmpresa.TributacaoIbsCbs.IsNull() ? produtoEmpresa.TributacaoIbsCbs?.UfsTributacao?.FirstOrDefault(x => x.Uf.Sigla.Equals(saneamentoGradeUfDto.Uf))?.NaoContribuinte?.ClassificacaoTributariaIbsCbs?.Codigo.ToString() : string.Empty)
                            .ComClassificacaoTributariaIbsApi(saneamentoGradeVigenteDto?.Ibs?.ClassificacaoTributaria?.ToStringEmptyWhenNull())
                            .ComAliquotaIbsBase(!produtoEmpresa.TributacaoIbsCbs.IsNull() ? produtoEmpresa.TributacaoIbsCbs?.UfsTributacao?.FirstOrDefault(x => x.Uf.Sigla.Equals(saneamentoGradeUfDto.Uf))?.NaoContribuinte?.To<IPercentualTributadoIbsCbs>()?.AliquotaIbs ?? 0 : 0)
                            .ComAliquotaEstadualIbsApi(saneamentoGradeVigenteDto?.Ibs?.AliquotaEstadual ?? 0)
                            .ComReducaoIbsBase(!produtoEmpresa.TributacaoIbsCbs.IsNull() ? produtoEmpresa.TributacaoIbsCbs?.UfsTributacao?.FirstOrDefault(x => x.Uf.Sigla.Equals(saneamentoGradeUfDto.Uf))?.NaoContribuinte?.To<IPercentualReducaoAliquota>()?.PercentualReducaoAliquotaIbs ?? 0 : 0)
                            .ComReducaoIbsApi(saneamentoGradeVigenteDto?.Ibs?.Reducao ?? 0)
                            .ComAliquotaMunicipalIbsBase(!produtoEmpresa.TributacaoIbsCbs.IsNull() ? produtoEmpresa.TributacaoIbsCbs?.UfsTributacao?.FirstOrDefault(x => x.Uf.Sigla.Equals(saneamentoGradeUfDto.Uf))?.NaoContribuinte?.To<IPercentualIbsMunicipio>()?.AliquotaIbsMunicipio ?? 0 : 0)
                            .ComAliquotaMunicipalIbsApi(saneamentoGradeVigenteDto?.Ibs?.AliquotaMunicipal ?? 0);
                        // Each log is added right after it is built, inside the innermost loop, so
                        // the order of additions follows rule, then UF, then characteristic.
                        _consultaProdutoLogRepositoryWrite.Add(log);
                    }
                }
            }
        }
    }
}
