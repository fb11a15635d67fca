using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesEstadual
{
    /// <summary>
    /// Holds extension methods only, with no state of its own, so each call depends only on its
    /// arguments.
    /// </summary>
    public static class PercentualProjection
    {
        public static PercentualDto ProjectedAsDto(this IPercentual percentual)
        {
            // Returns the null-object DTO rather than null, so callers can read it without a null
            // check. The two Morfar methods check for this type and turn it back into null.
            if (percentual.IsNull())
                return new PercentualDtoNull();

            // The operation is fully projected only when the object is a concrete Percentual with
            // its OperacaoFiscal loaded. Otherwise the DTO carries an OperacaoFiscalDto with only
            // Id set, taken from OperacaoFiscalReferencia.ToString(). Observacao and
            // CodigoBeneficioFiscalUf become empty strings when null, never null.
            var percentualDto =
                new PercentualDto
                {
                    OperacaoFiscal = percentual.To<Percentual>().IsNull() || percentual.To<Percentual>().OperacaoFiscal.IsNull()
                        ? new OperacaoFiscalDto { Id = percentual.OperacaoFiscalReferencia.ToString() }
                        : OperacaoFiscalProjection.ProjectedAsDto(percentual.To<Percentual>().OperacaoFiscal),
                    OrigemMercadoria = OrigemMercadoriaProjection.ProjectedAsDto(percentual.OrigemMercadoria),
                    Observacao = percentual.Observacao.ToStringEmptyWhenNull(),
                    EnviarCodigoBeneficioFiscal = percentual.EnviarCodigoBeneficioFiscal,
                    CodigoBeneficioFiscalUf = percentual.CodigoBeneficioFiscalUf.ToStringEmptyWhenNull()
                };

            // A situação tributária is either a CSOSN or a CSTICMS code, and each has its own
            // projection. Both results are cast to the common SituacaoTributariaDto base, so the
            // DTO field holds either kind. The lambda argument is not used; the code is converted
            // again through ToCSOSN or ToCSTICMS.
            percentual.SituacaoTributaria.ToDo<CSOSN>(csosn => percentualDto.SituacaoTributaria = (SituacaoTributariaDto)CSOSNProjection.ProjectedAsDto(percentual.SituacaoTributaria.ToCSOSN()));
            // This line is the CSTICMS counterpart of the one above and assigns the same DTO
            // field. For any given code, only the line matching its type runs.
            percentual.SituacaoTributaria.ToDo<CSTICMS>(csosn => percentualDto.SituacaoTributaria = (SituacaoTributariaDto)CSTICMSProjection.ProjectedAsDto(percentual.SituacaoTributaria.ToCSTICMS()));
            // These two blocks use concrete classes rather than interfaces, and they only copy the
            // base-calculation type enum for FCP ST.
            percentual.ToDo<BaseCalculoFcpSt>(fcp =>
            {
                percentualDto.TipoBaseCalculoFcpSt = fcp.TipoBaseCalculoFcpSt;
            });
            // This block copies the base-calculation type used for deferral.
            percentual.ToDo<BaseCalculoDiferimento>(diferimento =>
            {
                percentualDto.TipoBaseCalculoDiferimento = diferimento.TipoBaseCalculoDiferimento;
            });
            // Covers the taxed fields: modality, ICMS value, base value, base percentage and
            // internal FCP percentage and value. PercentualBaseCalculo set here can be replaced
            // further down by the Simples Nacional ST block.
            percentual.ToDo<IPercentualTributado>(tributado =>
            {
                percentualDto.ModalidadeBaseCalculo = ModalidadeBaseCalculoProjection.ProjectedAsDto(tributado.ModalidadeBaseCalculo);
                percentualDto.Valor = tributado.Valor;
                percentualDto.ValorBaseCalculo = tributado.ValorBaseCalculo;
                percentualDto.PercentualBaseCalculo = tributado.PercentualBaseCalculo;
                percentualDto.PercentualFundoCombatePobrezaInterno = tributado.PercentualFundoCombatePobrezaInterno;
                percentualDto.ValorFundoCombatePobrezaInterno = tributado.ValorFundoCombatePobrezaInterno;
            });
            // Copies the substituição tributária fields: ST base and value, MVA, ST modality and
            // the internal ST FCP trio. The FCP ST percentage and value can be replaced by the
            // "cobrado anteriormente" block further down.
            percentual.ToDo<IPercentualSubstituicaoTributaria>(substituicaoTributaria =>
            {
                percentualDto.ValorBaseCalculoSt = substituicaoTributaria.ValorBaseCalculoSt;
                percentualDto.ValorSt = substituicaoTributaria.ValorSt;
                percentualDto.PercentualBaseCalculoSt = substituicaoTributaria.PercentualBaseCalculoSt;
                percentualDto.PercentualMva = substituicaoTributaria.PercentualMva;
                percentualDto.ModalidadeBaseCalculoSt = ModalidadeBaseCalculoStProjection.ProjectedAsDto(substituicaoTributaria.ModalidadeBaseCalculoSt);
                percentualDto.PercentualFundoCombatePobrezaStInterno = substituicaoTributaria.PercentualFundoCombatePobrezaStInterno;
                percentualDto.ValorFundoCombatePobrezaStInterno = substituicaoTributaria.ValorFundoCombatePobrezaStInterno;
                percentualDto.ValorBaseCalculoFundoCombatePobrezaStInterno = substituicaoTributaria.ValorBaseCalculoFundoCombatePobrezaStInterno;
            });
            // Runs after the IPercentualTributado block, so for this class its
            // PercentualBaseCalculo wins over the one copied there.
            percentual.ToDo<PercentualSubstituicaoTributariaSimplesNacional>(substituicaoTributaria =>
            {
                percentualDto.PercentualBaseCalculo = substituicaoTributaria.PercentualBaseCalculo;
            });
            // Copies ST that was charged earlier. The domain property BaseCalculoIcmsEfetivo feeds
            // the DTO's ValorBaseCalculoIcmsEfetivo, so the names differ on purpose. If the object
            // is also an IPercentualSubstituicaoTributaria, the FCP ST percentage and value from
            // this block replace the ones set there.
            percentual.ToDo<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>(substituicaoTributaria =>
            {
                percentualDto.PercentualFundoCombatePobrezaStInterno = substituicaoTributaria.PercentualFundoCombatePobrezaStInterno;
                percentualDto.ValorFundoCombatePobrezaStInterno = substituicaoTributaria.ValorFundoCombatePobrezaStInterno;
                percentualDto.BaseCalculoStRetido = substituicaoTributaria.BaseCalculoStRetido;
                percentualDto.ValorIcmsStRetido = substituicaoTributaria.ValorIcmsStRetido;
                percentualDto.PercentualSubstituicaoTributaria = substituicaoTributaria.PercentualSubstituicaoTributaria;
                percentualDto.PercentualBaseCalculoIcmsEfetivo = substituicaoTributaria.PercentualBaseCalculoIcmsEfetivo;
                percentualDto.ValorBaseCalculoIcmsEfetivo = substituicaoTributaria.BaseCalculoIcmsEfetivo;
                percentualDto.PercentualIcmsEfetivo = substituicaoTributaria.PercentualIcmsEfetivo;
                percentualDto.ValorIcmsEfetivo = substituicaoTributaria.ValorIcmsEfetivo;
                percentualDto.ValorIcmsSubstituto = substituicaoTributaria.ValorIcmsSubstituto;
            });
            // Each of these four single-field interfaces sets exactly one DTO field. Percentual
            // set here can be replaced by either desoneration block below.
            percentual.ToDo<IPercentualInterno>(x => percentualDto.PercentualInterno = x.PercentualInterno);
            percentual.ToDo<IPercentualIcms>(x => percentualDto.Percentual = x.PercentualIcms);
            percentual.ToDo<IPercentualReducaoBaseCalculo>(x => percentualDto.PercentualReducaoBaseCalculo = x.PercentualReducaoBaseCalculo);
            percentual.ToDo<IPercentualReducaoBaseCalculoSubstituicaoTributaria>(x => percentualDto.PercentualReducaoBaseCalculoSt = x.PercentualReducaoBaseCalculoSt);
            // Copies the deferral percentage, deferred value, operation value and benefit code,
            // with the code turned into an empty string when null. The deferred monophase block
            // further down writes PercentualDiferimento and ValorDiferido again.
            percentual.ToDo<IPercentualComDiferimento>(diferimento =>
            {
                percentualDto.PercentualDiferimento = diferimento.PercentualDiferimento;
                percentualDto.ValorDiferido = diferimento.ValorDiferido;
                percentualDto.ValorOperacao = diferimento.ValorOperacao;
                percentualDto.CodigoBeneficioFiscal = diferimento.CodigoBeneficioFiscal.ToStringEmptyWhenNull();
            });
            // Copies the Simples Nacional credit rate and the credit value.
            percentual.ToDo<IPercentualSimplesNacional>(simplesNacional =>
            {
                percentualDto.PercentualSimplesNacional = simplesNacional.PercentualSimplesNacional;
                percentualDto.ValorCreditoSimplesNacional = simplesNacional.ValorCreditoSimplesNacional;
            });
            // Copies only the FCP percentage, despite the lambda argument's name.
            percentual.ToDo<IPercentualFundoCombatePobreza>(percentualInterestadual => percentualDto.PercentualFundoCombatePobreza = percentualInterestadual.PercentualFundoCombatePobreza);
            // The Interestadual flag comes from the interface alone, with no property read. It is
            // only ever set to true here, so it stays at the DTO's default when the interface is
            // absent.
            percentual.ToDo<IPercentualInterestadual>(interestadual => percentualDto.Interestadual = true);
            percentual.ToDo<IPercentualDesonerado>(desonerado =>
            {
                // Copies the ICMS desoneration details. The motive is projected as a code and
                // description pair, and PercentualIcms replaces the Percentual set from
                // IPercentualIcms.
                percentualDto.MotivoDesoneracaoIcms = CodigoDescricaoProjection.ProjectedAsDto(desonerado.MotivoDesoneracaoIcms);
                percentualDto.ValorICMSDesonerado = desonerado.ValorICMSDesonerado;
                percentualDto.Percentual = desonerado.PercentualIcms;
                percentualDto.IndicadorDesoneracao = desonerado.IndicadorDesoneracao;
                percentualDto.TipoBaseCalculoDesonerado = desonerado.TipoBaseCalculoDesonerado;
            });
            percentual.ToDo<IPercentualDesoneradoSubstituicaoTributaria>(desonerado =>
            {
                // Copies the ST desoneration details. Percentual is written again from
                // PercentualIcms, so when both desoneration interfaces apply this block's value is
                // the one kept.
                percentualDto.MotivoDesoneracaoIcmsSt = CodigoDescricaoProjection.ProjectedAsDto(desonerado.MotivoDesoneracaoIcmsSt);
                percentualDto.ValorICMSStDesonerado = desonerado.ValorICMSDesoneradoSt;
                percentualDto.Percentual = desonerado.PercentualIcms;
            });
            // Copies the monophase ad rem rate and value, with the taxed quantity that is shared
            // with the deferred and retained variants below.
            percentual.ToDo<IPercentualMonofasico>(monofasico =>
            {
                percentualDto.PercentualAdRem = monofasico.PercentualAdRem;
                percentualDto.ValorAdRem = monofasico.ValorAdRem;
                percentualDto.QuantidadeTributada = monofasico.QuantidadeTributada;
            });
            percentual.ToDo<IPercentualMonofasicoDiferido>(monofasico =>
            {
                percentualDto.QuantidadeTributada = monofasico.QuantidadeTributada;
                percentualDto.PercentualAdRem = monofasico.PercentualAdRem;
                // In the deferred monophase variant, ValorIcmsMonoOp feeds ValorIcmsOperacao and
                // ValorIcmsMonoDif feeds ValorDiferido. These replace any deferral values set by
                // the IPercentualComDiferimento block.
                percentualDto.ValorIcmsOperacao = monofasico.ValorIcmsMonoOp;
                percentualDto.PercentualDiferimento = monofasico.PercentualDiferimento;
                percentualDto.ValorDiferido = monofasico.ValorIcmsMonoDif;
                percentualDto.ValorAdRem = monofasico.ValorAdRem;
            });
            // Copies the ad rem data for ICMS retained in this operation. QuantidadeTributada is
            // written again here.
            percentual.ToDo<IPercentualMonofasicoRetido>(monofasico =>
            {
                percentualDto.PercentualAdRemRetido = monofasico.PercentualAdRemRetido;
                percentualDto.ValorAdRemRetido = monofasico.ValorAdRemRetido;
                percentualDto.QuantidadeTributada = monofasico.QuantidadeTributada;
                percentualDto.QuantidadeTributadaRetida = monofasico.QuantidadeTributadaRetida;
            });
            // Copies the ad rem data for ICMS retained earlier, using fields that only this block
            // sets.
            percentual.ToDo<IPercentualMonofasicoRetidoAnteriormente>(monofasico =>
            {
                percentualDto.PercentualAdRemRetidoAnteriormente = monofasico.PercentualAdRemRetidoAnteriormente;
                percentualDto.ValorAdRemRetidoAnteriormente = monofasico.ValorAdRemRetidoAnteriormente;
                percentualDto.QuantidadeTributadaRetidaAnteriormente = monofasico.QuantidadeTributadaRetidaAnteriormente;
            });
            // Copies the FCP deferral percentage and value, plus the effective FCP value.
            percentual.ToDo<IPercentualFundoCombatePobrezaDiferimento>(fcpDiferimento =>
            {
                percentualDto.PercentualFundoCombatePobrezaDiferimento = fcpDiferimento.PercentualFundoCombatePobrezaDiferimento;
                percentualDto.ValorFundoCombatePobrezaDiferimento = fcpDiferimento.ValorFundoCombatePobrezaDiferimento;
                percentualDto.ValorFundoCombatePobrezaEfetivo = fcpDiferimento.ValorFundoCombatePobrezaEfetivo;
            });

            // The returned DTO is always a new instance; the source percentual is only read.
            return percentualDto;
        }

        /// <summary>
        /// Rebuilds a domain percentual whose amounts the system computes, so mostly percentages,
        /// codes and flags go to PercentualFactory, along with a few amounts such as the retained
        /// ST, desonerated and substitute ICMS values. The operation reference and interstate flag
        /// come from the arguments, not from the DTO's OperacaoFiscal or Interestadual. When
        /// desconsiderarFundoCombatePobrezaInterno is true, the internal FCP and FCP deferral
        /// percentages are sent as 0. For example, a DTO with an internal FCP rate of 2 is created
        /// with 0.
        /// </summary>
        public static IPercentual MorfarCalculadoSistema(this PercentualDto percentualDto, string operacaoFiscalReferencia, bool interestadual = false, bool desconsiderarFundoCombatePobrezaInterno = false)
        {
            // SituacaoTributaria, OrigemMercadoria, both modality DTOs and both desoneration
            // motive DTOs are dereferenced, so they must be non-null. The second argument tells
            // the factory whether the code is a CSOSN. Desoneration motives are rebuilt by looking
            // up their code in MotivosDesoneracaoICMS. After every setter runs, Criar produces the
            // object.
            if (!percentualDto.Is<PercentualDtoNull>())
                return FluentFactory<PercentualFactory>.Init()
                    .SetarCodigoSituacaoTributaria(percentualDto.SituacaoTributaria.Codigo, percentualDto.SituacaoTributaria.Is<CSOSNDto>())
                    .SetarOperacaoFiscalReferencia(operacaoFiscalReferencia)
                    .SetarCodigoOrigemMercadoria(percentualDto.OrigemMercadoria.Codigo)
                    .SetarObservacao(percentualDto.Observacao)
                    .SetarEnviarCodigoBeneficioFiscal(percentualDto.EnviarCodigoBeneficioFiscal)
                    .SetarPercentualIcms(percentualDto.Percentual)
                    .SetarPercentualBaseCalculo(percentualDto.PercentualBaseCalculo)
                    .SetarPercentualMva(percentualDto.PercentualMva)
                    .SetarPercentualInterno(percentualDto.PercentualInterno)
                    .SetarPercentualBaseCalculoSt(percentualDto.PercentualBaseCalculoSt)
                    .SetarPercentualDiferimento(percentualDto.PercentualDiferimento)
                    .SetarPercentualSimplesNacional(percentualDto.PercentualSimplesNacional)
                    .SetarModalidadeBaseCalculo(percentualDto.ModalidadeBaseCalculo.Codigo)
                    .SetarModalidadeBaseCalculoSt(percentualDto.ModalidadeBaseCalculoSt.Codigo)
                    .SetarPercentualFundoCombatePobreza(percentualDto.PercentualFundoCombatePobreza)
                    .SetarPercentualFundoCombatePobrezaInterno(desconsiderarFundoCombatePobrezaInterno ? 0 : percentualDto.PercentualFundoCombatePobrezaInterno)
                    .SetarPercentualFundoCombatePobrezaStInterno(percentualDto.PercentualFundoCombatePobrezaStInterno)
                    .SetarBaseCalculoStRetido(percentualDto.BaseCalculoStRetido)
                    .SetarValorIcmsStRetido(percentualDto.ValorIcmsStRetido)
                    .SetarPercentualSubstituicaoTributaria(percentualDto.PercentualSubstituicaoTributaria)
                    .SetarPercentualBaseCalculoIcmsEfetivo(percentualDto.PercentualBaseCalculoIcmsEfetivo)
                    .SetarPercentualIcmsEfetivo(percentualDto.PercentualIcmsEfetivo)
                    .SetarInterestadual(interestadual)
                    .SetarMotivoDesoneracaoIcms(MotivosDesoneracaoICMS.ObterPorCodigo(percentualDto.MotivoDesoneracaoIcms.Codigo))
                    .SetarMotivoDesoneracaoIcmsSt(MotivosDesoneracaoICMS.ObterPorCodigo(percentualDto.MotivoDesoneracaoIcmsSt.Codigo))
                    .SetarValorIcmsDesonerado(percentualDto.ValorICMSDesonerado)
                    .SetarIndicadorDesoneracao(percentualDto.IndicadorDesoneracao)
                    .SetarValorIcmsDesoneradoSubstituicaoTributaria(percentualDto.ValorICMSStDesonerado)
                    .SetarTipoBaseCalculoFcpSt(percentualDto.TipoBaseCalculoFcpSt)
                    .SetarTipoBaseCalculoDiferimento(percentualDto.TipoBaseCalculoDiferimento)
                    .SetarValorIcmsSubstituto(percentualDto.ValorIcmsSubstituto)
                    .SetarPercentualAdRem(percentualDto.PercentualAdRem)
                    .SetarPercentualAdRemDiferido(percentualDto.PercentualAdRemDiferido)
                    .SetarPercentualAdRemRetido(percentualDto.PercentualAdRemRetido)
                    .SetarPercentualAdRemRetidoAnteriormente(percentualDto.PercentualAdRemRetidoAnteriormente)
                    .SetarCodigoBeneficioFiscal(percentualDto.CodigoBeneficioFiscal)
                    .SetarTipoBaseCalculoDesoneracao(percentualDto.TipoBaseCalculoDesonerado)
                    .SetarPercentualFundoCombatePobrezaDiferimento(desconsiderarFundoCombatePobrezaInterno ? 0 : percentualDto.PercentualFundoCombatePobrezaDiferimento)
                    .SetarCodigoBeneficioFiscalUf(percentualDto.CodigoBeneficioFiscalUf)
                    .Criar();

            // A null-object DTO maps back to null, which mirrors how ProjectedAsDto handles a null
            // input.
            return null;
        }

        /// <summary>
        /// Rebuilds a percentual whose values were typed in, through PercentualDigitadoFactory.
        /// Besides the percentages, it passes the amounts as entered: ICMS, ST, base, deferred,
        /// Simples credit, FCP, ad rem values and quantities. It takes the same operation-reference
        /// and interstate arguments as MorfarCalculadoSistema. When
        /// desconsiderarFundoCombatePobrezaInterno is true, five FCP inputs are sent as 0: the
        /// internal FCP percentage and value, and the FCP deferral percentage, value and effective
        /// value.
        /// </summary>
        public static IPercentual MorfarDigitado(this PercentualDto percentualDto, string operacaoFiscalReferencia, bool interestadual = false, bool desconsiderarFundoCombatePobrezaInterno = false)
        {
            // The same non-null requirements on the nested DTOs apply here. Unlike the calculated
            // path, the situação tributária code is passed without a CSOSN flag. Of the base-type
            // enums, only TipoBaseCalculoDiferimento is passed.
            if (!percentualDto.Is<PercentualDtoNull>())
                return FluentFactory<PercentualDigitadoFactory>.Init()
                    .SetarCodigoSituacaoTributaria(percentualDto.SituacaoTributaria.Codigo)
                    .SetarOperacaoFiscalReferencia(operacaoFiscalReferencia)
                    .SetarCodigoOrigemMercadoria(percentualDto.OrigemMercadoria.Codigo)
                    .SetarObservacao(percentualDto.Observacao)
                    .SetarEnviarCodigoBeneficioFiscal(percentualDto.EnviarCodigoBeneficioFiscal)
                    .SetarPercentualIcms(percentualDto.Percentual)
                    .SetarPercentualBaseCalculo(percentualDto.PercentualBaseCalculo)
                    .SetarPercentualMva(percentualDto.PercentualMva)
                    .SetarPercentualInterno(percentualDto.PercentualInterno)
                    .SetarPercentualBaseCalculoSt(percentualDto.PercentualBaseCalculoSt)
                    .SetarPercentualDiferimento(percentualDto.PercentualDiferimento)
                    .SetarPercentualSimplesNacional(percentualDto.PercentualSimplesNacional)
                    .SetarModalidadeBaseCalculo(percentualDto.ModalidadeBaseCalculo.Codigo)
                    .SetarModalidadeBaseCalculoSt(percentualDto.ModalidadeBaseCalculoSt.Codigo)
                    .SetarValorIcms(percentualDto.Valor)
                    .SetarValorSubstituicaoTributaria(percentualDto.ValorSt)
                    .SetarValorBaseCalculoSt(percentualDto.ValorBaseCalculoSt)
                    .SetarValorDiferido(percentualDto.ValorDiferido)
                    .SetarValorCreditoSimplesNacional(percentualDto.ValorCreditoSimplesNacional)
                    .SetarPercentualReducaoBaseCalculoSt(percentualDto.PercentualReducaoBaseCalculoSt)
                    .SetarPercentualReducaoBaseCalculo(percentualDto.PercentualReducaoBaseCalculo)
                    .SetarValorBaseCalculo(percentualDto.ValorBaseCalculo)
                    .SetarPercentualFundoCombatePobrezaInterno(desconsiderarFundoCombatePobrezaInterno ? 0 : percentualDto.PercentualFundoCombatePobrezaInterno)
                    .SetarPercentualFundoCombatePobrezaStInterno(percentualDto.PercentualFundoCombatePobrezaStInterno)
                    .SetarBaseCalculoStRetido(percentualDto.BaseCalculoStRetido)
                    .SetarPercentualSubstituicaoTributaria(percentualDto.PercentualSubstituicaoTributaria)
                    .SetarValorIcmsStRetido(percentualDto.ValorIcmsStRetido)
                    .SetarValorFundoCombatePobrezaInterno(desconsiderarFundoCombatePobrezaInterno ? 0 : percentualDto.ValorFundoCombatePobrezaInterno)
                    .SetarValorFundoCombatePobrezaStInterno(percentualDto.ValorFundoCombatePobrezaStInterno)
                    .SetarPercentualBaseCalculoIcmsEfetivo(percentualDto.PercentualBaseCalculoIcmsEfetivo)
                    .SetarPercentualIcmsEfetivo(percentualDto.PercentualIcmsEfetivo)
                    .SetarValorIcmsDesonerado(percentualDto.ValorICMSDesonerado)
                    .SetarIndicadorDesoneracao(percentualDto.IndicadorDesoneracao)
                    .SetarValorIcmsDesoneradoSubstituicaoTributaria(percentualDto.ValorICMSStDesonerado)
                    .SetarMotivoDesoneracaoIcms(MotivosDesoneracaoICMS.ObterPorCodigo(percentualDto.MotivoDesoneracaoIcms.Codigo))
                    .SetarMotivoDesoneracaoIcmsSt(MotivosDesoneracaoICMS.ObterPorCodigo(percentualDto.MotivoDesoneracaoIcmsSt.Codigo))
                    .SetarValorBaseCalculoFundoCombatePobrezaStInterno(percentualDto.ValorBaseCalculoFundoCombatePobrezaStInterno)
                    .SetarInterestadual(interestadual)
                    .SetarPercentualFundoCombatePobreza(percentualDto.PercentualFundoCombatePobreza)
                    .SetarValorIcmsSubstituto(percentualDto.ValorIcmsSubstituto)
                    .SetarPercentualAdRem(percentualDto.PercentualAdRem)
                    .SetarPercentualAdRemDiferido(percentualDto.PercentualAdRemDiferido)
                    .SetarPercentualAdRemRetido(percentualDto.PercentualAdRemRetido)
                    .SetarPercentualAdRemRetidoAnteriormente(percentualDto.PercentualAdRemRetidoAnteriormente)
                    .SetarValorAdRem(percentualDto.ValorAdRem)
                    .SetarValorAdRemDiferido(percentualDto.ValorAdRemDiferido)
                    .SetarValorAdRemRetido(percentualDto.ValorAdRemRetido)
                    .SetarValorAdRemRetidoAnteriormente(percentualDto.ValorAdRemRetidoAnteriormente)
                    .SetarQuantidadeTributada(percentualDto.QuantidadeTributada)
                    .SetarQuantidadeTributadaRetidaAnteriormente(percentualDto.QuantidadeTributadaRetidaAnteriormente)
                    .SetarQuantidadeTributadaRetida(percentualDto.QuantidadeTributadaRetida)
                    .SetarValorIcmsOperacao(percentualDto.ValorIcmsOperacao)
                    .SetarCodigoBeneficioFiscal(percentualDto.CodigoBeneficioFiscal)
                    .SetarTipoBaseCalculoDiferimento(percentualDto.TipoBaseCalculoDiferimento)
                    .SetarPercentualFundoCombatePobrezaDiferimento(desconsiderarFundoCombatePobrezaInterno ? 0 : percentualDto.PercentualFundoCombatePobrezaDiferimento)
                    .SetarValorFundoCombatePobrezaDiferimento(desconsiderarFundoCombatePobrezaInterno ? 0 : percentualDto.ValorFundoCombatePobrezaDiferimento)
                    .SetarValorFundoCombatePobrezaEfetivo(desconsiderarFundoCombatePobrezaInterno ? 0 : percentualDto.ValorFundoCombatePobrezaEfetivo)
                    .SetarCodigoBeneficioFiscalUf(percentualDto.CodigoBeneficioFiscalUf)
                    .Criar();

            // A PercentualDtoNull input again produces null instead of a domain object.
            return null;
        }
    }
}
