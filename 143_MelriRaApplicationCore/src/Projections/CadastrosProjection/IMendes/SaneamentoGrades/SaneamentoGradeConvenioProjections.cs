using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Infrastructure.Crosscutting.Helper;
using DomainRetorno = MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades;
using IMendesRetorno = MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades;
namespace MelriRa.Application.Core.Projections.CadastrosProjection.IMendes.SaneamentoGrades
{
    /// <summary>
    /// <para>Nome: SaneamentoGradeConvenioProjections</para>
    /// <para>Data da criação: 09/07/2020</para>
    /// <para>Descrição:
    /// A classe que contém as regras de projeções do dto SaneamentoGradeConvenioDto para alguma entidade de domínio.
    /// </para>
    /// </summary>
    public static class SaneamentoGradeConvenioProjections
    {
        /// <summary>
        /// <para>Nome: ProjectedAsDto</para>
        /// <para>Data da criação: 08/07/2020</para>
        /// <para>Descrição:
        /// Método responsável pela projeção da SaneamentoGradeConvenio em SaneamentoGradeConvenioDto.
        /// </para>
        /// </summary>
        /// <param name="convenio"></param>
        /// <returns></returns>
        public static SaneamentoGradeConvenioDto ProjectedAsDto(this IMendesRetorno.Convenio convenio)
        {
            // A missing agreement becomes an empty DTO with default values and not null, so the
            // rule projection can assign Convenio without checking it first.
            if (convenio.IsNull()) return new SaneamentoGradeConvenioDto();

            // Text fields are never null in the result, while rates, reduction and IVA are copied
            // unchanged. Note that the effective rate comes from AliqEfetiva, whose capitalisation
            // differs from the other members.
            return new SaneamentoGradeConvenioDto
            {
                CodigoInterno = convenio.convId,
                DescricaoSimplificada = convenio.convNome.ToStringEmptyWhenNull(),
                DescricaoCompleta = convenio.descricao.ToStringEmptyWhenNull(),
                ResponsavelTributacao = convenio.respTrib.ToStringEmptyWhenNull(),
                PercentualIcmsEfetivo = convenio.AliqEfetiva,
                PercentualIcmsInterestadual = convenio.aliqIcmsInterestadual,
                Isento = convenio.isento.ToStringEmptyWhenNull(),
                Iva = convenio.iva,
                PercentualReducaoBaseCalculoInterestadual = convenio.redBcInterestadual,
                SubstituicaoTributaria = convenio.subsTrib.ToStringEmptyWhenNull()
            };
        }

        #region Sobrecargas
        /// <summary>
        /// <para>Nome: ProjectedAsDto</para>
        /// <para>Data da criação: 08/07/2020</para>
        /// <para>Descrição:
        /// Método responsável pela projeção da SaneamentoGradeConvenio em SaneamentoGradeConvenioDto.
        /// </para>
        /// </summary>
        /// <param name="convenio"></param>
        /// <returns></returns>
        public static SaneamentoGradeConvenioDto ProjectedAsDto(this DomainRetorno.Convenio convenio)
        {
            // Same null handling as the service overload: a missing stored agreement yields an
            // empty DTO, so Convenio on a projected rule is never null.
            if (convenio.IsNull()) return new SaneamentoGradeConvenioDto();

            return new SaneamentoGradeConvenioDto
            {
                CodigoInterno = convenio.convId,
                DescricaoSimplificada = convenio.convNome.ToStringEmptyWhenNull(),
                DescricaoCompleta = convenio.descricao.ToStringEmptyWhenNull(),
                ResponsavelTributacao = convenio.respTrib.ToStringEmptyWhenNull(),
                PercentualIcmsEfetivo = convenio.AliqEfetiva,
                PercentualIcmsInterestadual = convenio.aliqIcmsInterestadual,
                Isento = convenio.isento.ToStringEmptyWhenNull(),
                Iva = convenio.iva,
                PercentualReducaoBaseCalculoInterestadual = convenio.redBcInterestadual,
                SubstituicaoTributaria = convenio.subsTrib.ToStringEmptyWhenNull()
            };
        }
        #endregion
    }
}
