using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesReformaTributaria
{
    /// <summary>
    /// Holds stateless extension methods only, so each call works solely on its arguments and
    /// nothing is shared between calls.
    /// </summary>
    public static class PercentualReformaTributariaProjection
    {
        /// <summary>
        /// Never returns null. When percentual.IsNull() reports true, it returns a
        /// PercentualReformaTributariaDtoNull instance, which the Morfar methods below recognise
        /// and turn back into null.
        /// </summary>
        public static PercentualReformaTributariaDto ProjectedAsDto(this IPercentualReformaTributaria percentual)
        {
            if (percentual.IsNull())
                return new PercentualReformaTributariaDtoNull();

            // Fields that every percentual carries are set in the initializer; capability-specific
            // fields are filled afterwards and keep their default values when the object lacks
            // that capability.
            PercentualReformaTributariaDto percentualDto = new PercentualReformaTributariaDto
            {
                OperacaoFiscal = percentual.To<PercentualReformaTributaria>()?.OperacaoFiscal.IsNull() == false ? OperacaoFiscalProjection.ProjectedAsDto(percentual.To<PercentualReformaTributaria>().OperacaoFiscal) : new Application.Main.Dto.Cadastros.TributacoesEstadual.OperacaoFiscalDto { Id = percentual.OperacaoFiscalReferencia.ToString() },
                Observacao = percentual.Observacao.ToStringEmptyWhenNull(),
                Gravou = percentual.Gravou,
                ClassificacaoTributariaIbsCbs = ClassificacaoTributariaProjection.ProjectedAsDto(percentual.ClassificacaoTributariaIbsCbs),
                IndicadorDeDoacao = percentual.IndicadorDeDoacao,
                GerarGrupoOperacoesAreasIncentivadas = percentual.GerarGrupoOperacoesAreasIncentivadas,
                GrupoOperacoesAreasIncentivadas = GrupoOperacoesAreasIncentivadasProjection.ProjectedAsDto(percentual.GrupoOperacoesAreasIncentivadas),
            };

            // The lambda ignores its csosn argument and converts SituacaoTributaria again with
            // ToCSTIBSCBS. The explicit cast throws InvalidCastException if CSTIBSCBSProjection
            // returns a DTO of another type.
            percentual.SituacaoTributaria.ToDo((CSTIBSCBS csosn) => percentualDto.SituacaoTributaria = (Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria.SituacaoTributariaReformaTributariaDto)CSTIBSCBSProjection.ProjectedAsDto(percentual.SituacaoTributaria.ToCSTIBSCBS()));

            percentual.ToDo((IValorBaseCalculo tributado) =>
            {
                percentualDto.ValorBaseCalculo = tributado.ValorBaseCalculo;
            });

            // PercentualRegular stays unset on the DTO unless this block runs, and both Morfar
            // methods call Morfar() on it.
            percentual.ToDo((IPercentualRegular regular) =>
            {
                percentualDto.PercentualRegular = PercentualRegularProjection.ProjectedAsDto(regular.PercentualRegular);
            });

            // The municipal rate and value are kept apart from the state-level IBS fields, which
            // are filled from IPercentualTributado further down.
            percentual.ToDo((IPercentualIbsMunicipio aliquota) =>
            {
                percentualDto.AliquotaIbsMunicipio = aliquota.AliquotaIbsMunicipio;
                percentualDto.ValorIbsMunicipio = aliquota.ValorIbsMunicipio;
            });

            percentual.ToDo((IPercentualCreditoPresumido presumido) =>
            {
                // An absent code becomes CodigoCreditoPresumidoIbsCbsDtoNull rather than null, so
                // the DTO always holds an object here once this block runs.
                percentualDto.CodigoCreditoPresumidoIbsCbs = presumido.CodigoCreditoPresumidoIbsCbs.IsNull() ? new Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria.CodigoCreditoPresumidoIbsCbsDtoNull() : presumido.CodigoCreditoPresumidoIbsCbs?.ProjectedAsDto();
                percentualDto.PercentualCreditoPresumidoIbs = presumido.PercentualCreditoPresumidoIbs;
                percentualDto.PercentualCreditoPresumidoCbs = presumido.PercentualCreditoPresumidoCbs;
                percentualDto.ValorCreditoPresumidoIbs = presumido.ValorCreditoPresumidoIbs;
                percentualDto.ValorCreditoPresumidoCbs = presumido.ValorCreditoPresumidoCbs;
            });

            // The estorno amounts are sent back by both Morfar methods, so they survive a round
            // trip on either path.
            percentual.ToDo((IPercentualEstornoCredito estorno) =>
            {
                percentualDto.ValorIbsASerEstornado = estorno.ValorIbsASerEstornado;
                percentualDto.ValorCbsASerEstornado = estorno.ValorCbsASerEstornado;
            });

            // The transfer block reuses the parameter name estorno, but it reads only the
            // IPercentualTransferenciaCredito transfer amounts.
            percentual.ToDo((IPercentualTransferenciaCredito estorno) =>
            {
                percentualDto.ValorIbsASerTransferido = estorno.ValorIbsASerTransferido;
                percentualDto.ValorCbsASerTransferido = estorno.ValorCbsASerTransferido;
            });

            // The interface's ValorIbs and AliquotaIbs land in the Uf-suffixed DTO fields. The
            // Morfar methods read them back from AliquotaIbsUf and ValorIbsUf into
            // SetarAliquotaIbs and SetarValorIbs.
            percentual.ToDo((IPercentualTributado tributado) =>
            {
                percentualDto.ValorIbsUf = tributado.ValorIbs;
                percentualDto.ValorCbsUf = tributado.ValorCbs;
                percentualDto.PercentualBaseCalculo = tributado.PercentualBaseCalculo;
                percentualDto.AliquotaIbsUf = tributado.AliquotaIbs;
                percentualDto.AliquotaCbs = tributado.AliquotaCbs;
            });

            // The ICMS progressive percentage goes into the DTO's generic Percentual field, which
            // both Morfar methods pass to SetarPercentualIcmsProgressivo.
            percentual.ToDo((IPercentualIcmsProgressivo x) =>
            {
                percentualDto.Percentual = x.PercentualIcmsProgressivo;
            });

            // The municipal reduction percentage is set here, and both reverse paths send it back
            // to their factories.
            percentual.ToDo((IPercentualReducaoAliquota aliquotaReduzida) =>
            {
                percentualDto.PercentualReducaoAliquotaIbs = aliquotaReduzida.PercentualReducaoAliquotaIbs;
                percentualDto.PercentualReducaoAliquotaCbs = aliquotaReduzida.PercentualReducaoAliquotaCbs;
                percentualDto.PercentualReducaoAliquotaIbsMunicipio = aliquotaReduzida.PercentualReducaoAliquotaIbsMunicipio;
            });

            // These base-reduction percentages are passed back only by MorfarCalculadoSistema;
            // MorfarDigitado does not send them to its factory.
            percentual.ToDo((IPercentualReducaoBaseCalculo reducao) =>
            {
                percentualDto.PercentualReducaoBaseCalculoIbs = reducao.PercentualReducaoBaseCalculoIbs;
                percentualDto.PercentualReducaoBaseCalculoCbs = reducao.PercentualReducaoBaseCalculoCbs;
            });

            // Deferral percentages return on both reverse paths, but the deferral values only
            // return through MorfarDigitado.
            percentual.ToDo((IPercentualComDiferimento diferimento) =>
            {
                percentualDto.PercentualDiferimentoIbs = diferimento.PercentualDiferimentoIbs;
                percentualDto.PercentualDiferimentoCbs = diferimento.PercentualDiferimentoCbs;
                percentualDto.PercentualDiferimentoIbsMunicipio = diferimento.PercentualDiferimentoIbsMunicipio;
                percentualDto.ValorDiferimentoIbs = diferimento.ValorDiferimentoIbs;
                percentualDto.ValorDiferimentoIbsMunicipio = diferimento.ValorDiferimentoIbsMunicipio;
                percentualDto.ValorDiferimentoCbs = diferimento.ValorDiferimentoCbs;
            });

            // This block writes AliquotaAdRemIbs and AliquotaAdRemCbs, and the IPercentualAdRem
            // block further down writes them too. When an object implements both interfaces, the
            // later block's values are the ones left in the DTO, so moving these blocks changes
            // the result.
            percentual.ToDo((IPercentualMonofasico monofasico) =>
            {
                percentualDto.AliquotaAdRemIbs = monofasico.AliquotaAdRemIbs;
                percentualDto.AliquotaAdRemCbs = monofasico.AliquotaAdRemCbs;
                percentualDto.AliquotaAdRemIbsSujeitoRetencao = monofasico.AliquotaAdRemIbsSujeitoRetencao;
                percentualDto.AliquotaAdRemCbsSujeitoRetencao = monofasico.AliquotaAdRemCbsSujeitoRetencao;
                percentualDto.AliquotaAdRemIbsRetidoAnteriormente = monofasico.AliquotaAdRemIbsRetidoAnteriormente;
                percentualDto.AliquotaAdRemCbsRetidoAnteriormente = monofasico.AliquotaAdRemCbsRetidoAnteriormente;
                percentualDto.PercentualDiferimentoImpostoMonofasicoIbs = monofasico.PercentualDiferimentoImpostoMonofasicoIbs;
                percentualDto.PercentualDiferimentoImpostoMonofasicoCbs = monofasico.PercentualDiferimentoImpostoMonofasicoCbs;
            });

            percentual.ToDo((IAjusteDeCompetencia ajuste) =>
            {
                // An unset competence (DateTime.MinValue) is replaced with DateTime.Now. For
                // example, a MinValue competence projected and then passed through either Morfar
                // method reaches SetarAnoMesCompetencia as the moment of projection, not MinValue.
                percentualDto.AnoMesCompetencia = ajuste.AnoMesCompetencia.Equals(DateTime.MinValue) ? DateTime.Now : ajuste.AnoMesCompetencia;
                percentualDto.ValorIbsCompetencia = ajuste.ValorIbsCompetencia;
                percentualDto.ValorCbsCompetencia = ajuste.ValorCbsCompetencia;
            });

            // This runs after the monofasico block, so for objects implementing both interfaces
            // these two rates overwrite the ones copied there.
            percentual.ToDo((IPercentualAdRem x) =>
            {
                percentualDto.AliquotaAdRemIbs = x.AliquotaAdRemIbs;
                percentualDto.AliquotaAdRemCbs = x.AliquotaAdRemCbs;
            });

            percentual.ToDo((IApropriacaoCreditoPresumidoZfm grupoIbsCbs810) =>
            {
                // AnoMesApuracao gets the same MinValue-to-DateTime.Now substitution as the
                // competence date, with the same round-trip effect.
                percentualDto.AnoMesApuracao = grupoIbsCbs810.AnoMesApuracao.Equals(DateTime.MinValue) ? DateTime.Now : grupoIbsCbs810.AnoMesApuracao;
                percentualDto.TipoClassificacaoCalculoCreditoPresumido = grupoIbsCbs810.TipoClassificacaoCalculoCreditoPresumido;
                percentualDto.ValorCreditoPresumidoCalculadoSobreSaldoDevedorApurado = grupoIbsCbs810.ValorCreditoPresumidoCalculadoSobreSaldoDevedorApurado;
            });

            return percentualDto;
        }

        /// <summary>
        /// Builds a domain percentual from rates, percentages, flags and the estorno, transfer and
        /// competence amounts. The computed monetary values (ValorBaseCalculo, ValorIbsUf,
        /// ValorCbsUf, ValorIbsMunicipio, deferral and presumed-credit values) are not passed to
        /// this factory. The operation reference comes from the operacaoFiscalReferencia argument,
        /// not from the DTO's OperacaoFiscal. SituacaoTributaria must be non-null, because its
        /// Codigo is read by plain member access.
        /// </summary>
        public static IPercentualReformaTributaria MorfarCalculadoSistema(this PercentualReformaTributariaDto percentualDto, string operacaoFiscalReferencia)
        {
            // The null-object check is by type, so a DTO from ProjectedAsDto's null branch leads
            // to the null return below. A plain null DTO reaches the builder instead.
            if (!percentualDto.Is<PercentualReformaTributariaDtoNull>())
            {
                // Each Setar call copies one DTO field into the factory, and Criar at the end
                // produces the instance. Any DTO field without a Setar call here is not carried
                // into the result.
                return FluentFactory<PercentualReformaTributariaFactory>
                    .Init().SetarCodigoSituacaoTributaria(percentualDto.SituacaoTributaria.Codigo)
                .SetarOperacaoFiscalReferencia(operacaoFiscalReferencia)
                .SetarClassificaoTributaria(ClassificacaoTributariaProjection.Morfar(percentualDto.ClassificacaoTributariaIbsCbs))
                .SetarIndicadorDeDoacao(percentualDto.IndicadorDeDoacao)
                .SetarObservacao(percentualDto.Observacao)
                .SetarAliquotaIbs(percentualDto.AliquotaIbsUf)
                .SetarAliquotaCbs(percentualDto.AliquotaCbs)
                .SetarPercentualIcmsProgressivo(percentualDto.Percentual)
                .SetarPercentualReducaoAliquotaIbs(percentualDto.PercentualReducaoAliquotaIbs)
                .SetarPercentualReducaoAliquotaCbs(percentualDto.PercentualReducaoAliquotaCbs)
                .SetarPercentualDiferimentoIbs(percentualDto.PercentualDiferimentoIbs)
                .SetarPercentualDiferimentoCbs(percentualDto.PercentualDiferimentoCbs)
                .SetarAliquotaAdRemIbs(percentualDto.AliquotaAdRemIbs)
                .SetarAliquotaAdRemCbs(percentualDto.AliquotaAdRemCbs)
                .SetarAliquotaAdRemSujeitoRetencaoIbs(percentualDto.AliquotaAdRemIbsSujeitoRetencao)
                .SetarAliquotaAdRemSujeitoRetencaoCbs(percentualDto.AliquotaAdRemCbsSujeitoRetencao)
                .SetarAliquotaAdRemIbsRetidoAnteriormente(percentualDto.AliquotaAdRemIbsRetidoAnteriormente)
                .SetarAliquotaAdRemCbsRetidoAnteriormente(percentualDto.AliquotaAdRemCbsRetidoAnteriormente)
                .SetarPercentualDiferimentoImpostoMonofasicoIbs(percentualDto.PercentualDiferimentoImpostoMonofasicoIbs)
                .SetarPercentualDiferimentoImpostoMonofasicoCbs(percentualDto.PercentualDiferimentoImpostoMonofasicoCbs)
                .SetarPercentualReducaoBaseCalculoIbs(percentualDto.PercentualReducaoBaseCalculoIbs)
                .SetarPercentualReducaoBaseCalculoCbs(percentualDto.PercentualReducaoBaseCalculoCbs)
                .SetarCodigoCreditoPresumido(percentualDto.CodigoCreditoPresumidoIbsCbs?.Morfar())
                .SetarPercentualCreditoPresumidoCbs(percentualDto.PercentualCreditoPresumidoCbs)
                .SetarPercentualCreditoPresumidoIbs(percentualDto.PercentualCreditoPresumidoIbs)
                .SetarPercentualRegular(percentualDto.PercentualRegular.Morfar())
                .SetarAliquotaIbsMunicipio(percentualDto.AliquotaIbsMunicipio)
                .SetarPercentualDiferimentoIbsMunicipio(percentualDto.PercentualDiferimentoIbsMunicipio)
                .SetarPercentualReducaoAliquotaIbsMunicipio(percentualDto.PercentualReducaoAliquotaIbsMunicipio)
                .SetarValorIbsASerEstornado(percentualDto.ValorIbsASerEstornado)
                .SetarValorCbsASerEstornado(percentualDto.ValorCbsASerEstornado)
                .SetarValorIbsASerTransferido(percentualDto.ValorIbsASerTransferido)
                .SetarValorCbsASerTransferido(percentualDto.ValorCbsASerTransferido)
                .SetarAnoMesCompetencia(percentualDto.AnoMesCompetencia)
                .SetarValorIbsCompetencia(percentualDto.ValorIbsCompetencia)
                .SetarValorCbsCompetencia(percentualDto.ValorCbsCompetencia)
                .SetarAnoMesApuracao(percentualDto.AnoMesApuracao)
                .SetarTipoClassificacaoCalculoCreditoPresumido(percentualDto.TipoClassificacaoCalculoCreditoPresumido)
                .SetarValorCreditoPresumidoCalculadoSobreSaldoDevedorApurado(percentualDto.ValorCreditoPresumidoCalculadoSobreSaldoDevedorApurado)
                .SetarGerarGrupoOperacoesAreasIncentivadas(percentualDto.GerarGrupoOperacoesAreasIncentivadas)
                .SetarGrupoOperacoesAreasIncentivadas(percentualDto.GrupoOperacoesAreasIncentivadas.Morfar())
                .Criar();
            }
            // Unlike ProjectedAsDto, which returns a null-object, the reverse direction returns a
            // real null, so callers have to check for it.
            return null;
        }

        /// <summary>
        /// Builds the typed-in variant from the same DTO. Beyond what MorfarCalculadoSistema sends,
        /// it also sends ValorBaseCalculo, the state and municipal IBS values, the CBS value, the
        /// deferral values and the presumed-credit values. It omits the base-reduction percentages,
        /// and the same null-object check and SituacaoTributaria precondition apply.
        /// </summary>
        public static IPercentualReformaTributariaDigitado MorfarDigitado(this PercentualReformaTributariaDto percentualDto, string operacaoFiscalReferencia)
        {
            if (!percentualDto.Is<PercentualReformaTributariaDtoNull>())
            {
                return FluentFactory<PercentualReformaTributariaDigitadoFactory>
                    .Init().SetarCodigoSituacaoTributaria(percentualDto.SituacaoTributaria.Codigo)
                .SetarOperacaoFiscalReferencia(operacaoFiscalReferencia)
                .SetarClassificaoTributaria(ClassificacaoTributariaProjection.Morfar(percentualDto.ClassificacaoTributariaIbsCbs))
                .SetarIndicadorDeDoacao(percentualDto.IndicadorDeDoacao)
                .SetarObservacao(percentualDto.Observacao)
                .SetarAliquotaIbs(percentualDto.AliquotaIbsUf)
                .SetarAliquotaCbs(percentualDto.AliquotaCbs)
                .SetarPercentualIcmsProgressivo(percentualDto.Percentual)
                .SetarPercentualReducaoAliquotaIbs(percentualDto.PercentualReducaoAliquotaIbs)
                .SetarPercentualReducaoAliquotaCbs(percentualDto.PercentualReducaoAliquotaCbs)
                .SetarPercentualReducaoAliquotaIbsMunicipio(percentualDto.PercentualReducaoAliquotaIbsMunicipio)
                .SetarPercentualDiferimentoIbs(percentualDto.PercentualDiferimentoIbs)
                .SetarPercentualDiferimentoCbs(percentualDto.PercentualDiferimentoCbs)
                .SetarAliquotaAdRemIbs(percentualDto.AliquotaAdRemIbs)
                .SetarAliquotaAdRemCbs(percentualDto.AliquotaAdRemCbs)
                .SetarAliquotaAdRemSujeitoRetencaoIbs(percentualDto.AliquotaAdRemIbsSujeitoRetencao)
                .SetarAliquotaAdRemSujeitoRetencaoCbs(percentualDto.AliquotaAdRemCbsSujeitoRetencao)
                .SetarAliquotaAdRemIbsRetidoAnteriormente(percentualDto.AliquotaAdRemIbsRetidoAnteriormente)
                .SetarAliquotaAdRemCbsRetidoAnteriormente(percentualDto.AliquotaAdRemCbsRetidoAnteriormente)
                .SetarPercentualDiferimentoImpostoMonofasicoIbs(percentualDto.PercentualDiferimentoImpostoMonofasicoIbs)
                .SetarPercentualDiferimentoImpostoMonofasicoCbs(percentualDto.PercentualDiferimentoImpostoMonofasicoCbs)
                .SetarCodigoCreditoPresumido(percentualDto.CodigoCreditoPresumidoIbsCbs?.Morfar())
                .SetarPercentualCreditoPresumidoCbs(percentualDto.PercentualCreditoPresumidoCbs)
                .SetarPercentualCreditoPresumidoIbs(percentualDto.PercentualCreditoPresumidoIbs)
                .SetarPercentualRegular(percentualDto.PercentualRegular.Morfar())
                .SetarAliquotaIbsMunicipio(percentualDto.AliquotaIbsMunicipio)
                .SetarPercentualDiferimentoIbsMunicipio(percentualDto.PercentualDiferimentoIbsMunicipio)
                .SetarValorBaseCalculo(percentualDto.ValorBaseCalculo)
                .SetarValorIbs(percentualDto.ValorIbsUf)
                .SetarValorIbsMunicipio(percentualDto.ValorIbsMunicipio)
                .SetarValorCbs(percentualDto.ValorCbsUf)
                .SetarValorDiferimentoIbs(percentualDto.ValorDiferimentoIbs)
                .SetarValorDiferimentoIbsMunicipio(percentualDto.ValorDiferimentoIbsMunicipio)
                .SetarValorDiferimentoCbs(percentualDto.ValorDiferimentoCbs)
                .SetarValorCreditoPresumidoIbs(percentualDto.ValorCreditoPresumidoIbs)
                .SetarValorCreditoPresumidoCbs(percentualDto.ValorCreditoPresumidoCbs)
                .SetarValorIbsASerEstornado(percentualDto.ValorIbsASerEstornado)
                .SetarValorCbsASerEstornado(percentualDto.ValorCbsASerEstornado)
                .SetarValorIbsASerTransferido(percentualDto.ValorIbsASerTransferido)
                .SetarValorCbsASerTransferido(percentualDto.ValorCbsASerTransferido)
                .SetarAnoMesCompetencia(percentualDto.AnoMesCompetencia)
                .SetarValorIbsCompetencia(percentualDto.ValorIbsCompetencia)
                .SetarValorCbsCompetencia(percentualDto.ValorCbsCompetencia)
                .SetarAnoMesApuracao(percentualDto.AnoMesApuracao)
                .SetarTipoClassificacaoCalculoCreditoPresumido(percentualDto.TipoClassificacaoCalculoCreditoPresumido)
                .SetarValorCreditoPresumidoCalculadoSobreSaldoDevedorApurado(percentualDto.ValorCreditoPresumidoCalculadoSobreSaldoDevedorApurado)
                .SetarGerarGrupoOperacoesAreasIncentivadas(percentualDto.GerarGrupoOperacoesAreasIncentivadas)
                .SetarGrupoOperacoesAreasIncentivadas(percentualDto.GrupoOperacoesAreasIncentivadas.Morfar())
                .Criar();
            }
            // Returns null for a PercentualReformaTributariaDtoNull input, mirroring
            // MorfarCalculadoSistema.
            return null;
        }
    }
}
