/*
 * Maps protocol records from the Retorno service type or the Dominio aggregate type to
 * SaneamentoGradeProtocoloDto. Both overloads return an empty DTO when the input is missing.
 * Otherwise they copy protID and the numeric ICMS, IVA and reduction values unchanged, while text
 * fields go through ToStringEmptyWhenNull. The two mappings are identical, so edits must be
 * applied to both.
 */
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Dominio = MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades;
using Retorno = MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.IMendes.SaneamentoGrades
{
    public static class SaneamentoGradeProtocoloProjections
    {
        public static SaneamentoGradeProtocoloDto ProjectedAsDto(this Retorno.Protocolo protocolo)
        {
            // Returning a new DTO rather than null means every caller receives an instance, even
            // for a protocol that IsNull reports as absent.
            if (protocolo.IsNull()) return new SaneamentoGradeProtocoloDto();

            return new SaneamentoGradeProtocoloDto
            {
                CodigoInterno = protocolo.protID,
                DescricaoSimplificada = protocolo.protNome.ToStringEmptyWhenNull(),
                DescricaoCompleta = protocolo.descricao.ToStringEmptyWhenNull(),
                ResponsavelTributacao = protocolo.respTrib.ToStringEmptyWhenNull(),
                PercentualIcmsEfetivo = protocolo.AliqEfetiva,
                PercentualIcmsInterestadual = protocolo.aliqIcmsInterestadual,
                Isento = protocolo.isento.ToStringEmptyWhenNull(),
                Iva = protocolo.iva,
                PercentualReducaoBaseCalculoInterestadual = protocolo.redBcInterestadual,
                SubstituicaoTributaria = protocolo.subsTrib.ToStringEmptyWhenNull()
            };
        }

        public static SaneamentoGradeProtocoloDto ProjectedAsDto(this Dominio.Protocolo protocolo)
        {
            // Uses the same empty-DTO fallback as the Retorno overload.
            if (protocolo.IsNull()) return new SaneamentoGradeProtocoloDto();

            return new SaneamentoGradeProtocoloDto
            {
                CodigoInterno = protocolo.protID,
                DescricaoSimplificada = protocolo.protNome.ToStringEmptyWhenNull(),
                DescricaoCompleta = protocolo.descricao.ToStringEmptyWhenNull(),
                ResponsavelTributacao = protocolo.respTrib.ToStringEmptyWhenNull(),
                PercentualIcmsEfetivo = protocolo.AliqEfetiva,
                PercentualIcmsInterestadual = protocolo.aliqIcmsInterestadual,
                Isento = protocolo.isento.ToStringEmptyWhenNull(),
                Iva = protocolo.iva,
                PercentualReducaoBaseCalculoInterestadual = protocolo.redBcInterestadual,
                SubstituicaoTributaria = protocolo.subsTrib.ToStringEmptyWhenNull()
            };
        }
    }
}
