using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Infrastructure.Crosscutting.Enum.IMendes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;
using DomainRetorno = MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades;
using IMendesRetorno = MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades;
namespace MelriRa.Application.Core.Projections.CadastrosProjection.IMendes.SaneamentoGrades
{
    /// <summary>
    /// <para>Nome: SaneamentoGradeCaracteristicasTributariasProjections</para>
    /// <para>Data da criação: 08/07/2020</para>
    /// <para>Descrição:
    /// A classe que contém as regras de projeções do dto SaneamentoGradeCaracteristicasTributariasDto para alguma entidade de domínio.
    /// Obs.: Os ProjectedAsCollection'Entidade'Dto que retornam uma coleção de Dto, eles já vem esvaziados quando o objeto à ser projetado venha nulo ao método LINQ.
    /// Isso significa que os Dtos irão ser retornados com seus valores padrões, garantindo assim que os Dtos não venham nulos.
    /// </para>
    /// </summary>
    public static class SaneamentoGradeCaracteristicasTributariasProjections
    {
        /// <summary>
        /// <para>Nome: ProjectedAsDto</para>
        /// <para>Data da criação: 08/07/2020 </para>
        /// <para>Descrição:
        /// Método responsável pela projeção da SaneamentoGradeCaracteristicaTributaria em SaneamentoGradeCaracteristicasTributariasDto.
        /// </para>
        /// </summary>
        /// <param name="caracteristicaTributaria"></param>
        /// <returns></returns>
        public static SaneamentoGradeCaracteristicaTributariaDto ProjectedAsDto(this IMendesRetorno.CaracTrib caracteristicaTributaria)
        {
            // Maps one rule returned by the external tax classification service field by field,
            // with no null check on the rule itself, so a null element throws here. Text fields go
            // through ToStringEmptyWhenNull, which keeps them from being null for display, while
            // numeric and other fields are copied as they are. Unlike the stored-rule overload,
            // this one fills neither CodigoToText nor FinalidadeRegraIMendesToText, so those stay
            // at their defaults.
            return new SaneamentoGradeCaracteristicaTributariaDto {
                Codigo = caracteristicaTributaria.codigo,
                FinalidadeRegraIMendes = caracteristicaTributaria.finalidade.ToStringEmptyWhenNull(),
                CodigoRegra = caracteristicaTributaria.codRegra.ToStringEmptyWhenNull(),
                CodigoExcecao = caracteristicaTributaria.codExcecao,
                Cfop = caracteristicaTributaria.cFOP,
                Cst = caracteristicaTributaria.cST.ToStringEmptyWhenNull(),
                Csosn = caracteristicaTributaria.cSOSN.ToStringEmptyWhenNull(),
                PercentualIcms = caracteristicaTributaria.aliqIcmsInterna,
                PercentualIcmsInterestadual = caracteristicaTributaria.aliqIcmsInterestadual,
                ReducaoBaseCalculoIcms = caracteristicaTributaria.reducaoBcIcms,
                ReducaoBaseCalculoIcmsSt = caracteristicaTributaria.reducaoBcIcmsSt,
                PercentualIcmsSt = caracteristicaTributaria.aliqIcmsSt,
                Iva = caracteristicaTributaria.iVA,
                IvaAjustado = caracteristicaTributaria.iVAAjust,
                Fcp = caracteristicaTributaria.fCP,
                CodigoBeneficioFiscal = caracteristicaTributaria.codBenef.ToStringEmptyWhenNull(),
                PercentualDiferimento = caracteristicaTributaria.pDifer,
                PercentualIsencao = caracteristicaTributaria.pIsencao,
                Antecipado = caracteristicaTributaria.antecipado.ToStringEmptyWhenNull(),
                Desonerado = caracteristicaTributaria.desonerado.ToStringEmptyWhenNull(),
                IcmsDesonerado = caracteristicaTributaria.pICMSDeson,
                MotivoDesoneracaoIcms = caracteristicaTributaria.motDesICMS.ToStringEmptyWhenNull() ?? "9",
                Isento = caracteristicaTributaria.isento.ToStringEmptyWhenNull(),
                ReducaoBaseCalculoIcmsEfetivo = caracteristicaTributaria.pRedBCEfet,
                PercentualIcmsEfetivo = caracteristicaTributaria.pICMSEfet,
                IndicadorDeducaoDesoneramento = caracteristicaTributaria.indDeduzDeson.ToStringEmptyWhenNull(),
                TipoCalculoDifal = caracteristicaTributaria.tpCalcDifal,
                AmparoLegal = caracteristicaTributaria.ampLegal.ToStringEmptyWhenNull(),
                ReducaoBaseCalculoIcmsInterestadual = caracteristicaTributaria.redBcICMsInterestadual,
                RegimeEspecial = caracteristicaTributaria.regimeEspecial.ToStringEmptyWhenNull(),
                RegraGeral = caracteristicaTributaria.regraGeral,
                Protocolo = caracteristicaTributaria.Protocolo.ProjectedAsDto(),
                Convenio = caracteristicaTributaria.Convenio.ProjectedAsDto(),
                InformacaoPdv = caracteristicaTributaria.infPDV.ProjectedAsDto()
            };
        }

        /// <summary>
        /// <para>Nome: ProjectedAsCollectionDto</para>
        /// <para>Data da criação: 08/07/2020 </para>
        /// <para>Descrição:
        /// Método responsável pela projeção da coleção de SaneamentoGradeSaneamentoGradeCaracteristicaTributaria para SaneamentoGradeCaracteristicasTributariasDto.
        /// Obs.: Ele retorna uma coleção vazia caso o objeto à ser projetado venha nulo ao método LINQ e também caso a lista esteja vazia. 
        /// </para>
        /// </summary>
        /// <param name="caracteristicasTributaria"></param>
        /// <returns></returns>
        public static IEnumerable<SaneamentoGradeCaracteristicaTributariaDto> ProjectedAsCollectionDto(this IEnumerable<DomainRetorno.CaracTrib> caracteristicasTributaria)
        {
            // A null source becomes an empty list here, so the check below covers both null and
            // empty input and the caller never gets null back.
            List<DomainRetorno.CaracTrib> caracteristicasTributariasQueryable = caracteristicasTributaria.ToListEmptyWhenNull();

            if (!caracteristicasTributariasQueryable.Any())
            {
                return Enumerable.Empty<SaneamentoGradeCaracteristicaTributariaDto>();
            }

            // Select is lazy and the list is captured, so rules are only projected when the result
            // is enumerated. Any element that is null fails at that point, not here.
            return caracteristicasTributariasQueryable.Select(ProjectedAsDto);
        }

        #region Sobrecargas
        /// <summary>
        /// <para>Nome: ProjectedAsDto</para>
        /// <para>Data da criação: 08/07/2020 </para>
        /// <para>Descrição:
        /// Método responsável pela projeção da SaneamentoGradeCaracteristicaTributaria em SaneamentoGradeCaracteristicasTributariasDto.
        /// </para>
        /// </summary>
        /// <param name="caracteristicaTributaria"></param>
        /// <returns></returns>
        public static SaneamentoGradeCaracteristicaTributariaDto ProjectedAsDto(this DomainRetorno.CaracTrib caracteristicaTributaria)
        {
            // Stored-rule overload with the same field mapping as the service-rule one, plus the
            // two readable descriptions for code and purpose. Keep the two overloads in step when
            // a field is added or renamed, since nothing shared enforces it. A null rule throws,
            // because members are read directly.
            return new SaneamentoGradeCaracteristicaTributariaDto
            {
                Codigo = caracteristicaTributaria.codigo,
                CodigoToText = RetornarCodigoDescricao(caracteristicaTributaria.codigo),
                FinalidadeRegraIMendes = caracteristicaTributaria.finalidade.ToStringEmptyWhenNull(),
                FinalidadeRegraIMendesToText = RetornarFinalidadeRegra(caracteristicaTributaria.finalidade.ToStringEmptyWhenNull()),
                CodigoRegra = caracteristicaTributaria.codRegra.ToStringEmptyWhenNull(),
                CodigoExcecao = caracteristicaTributaria.codExcecao,
                Cfop = caracteristicaTributaria.cFOP,
                Cst = caracteristicaTributaria.cST.ToStringEmptyWhenNull(),
                Csosn = caracteristicaTributaria.cSOSN.ToStringEmptyWhenNull(),
                PercentualIcms = caracteristicaTributaria.aliqIcmsInterna,
                PercentualIcmsInterestadual = caracteristicaTributaria.aliqIcmsInterestadual,
                ReducaoBaseCalculoIcms = caracteristicaTributaria.reducaoBcIcms,
                ReducaoBaseCalculoIcmsSt = caracteristicaTributaria.reducaoBcIcmsSt,
                PercentualIcmsSt = caracteristicaTributaria.aliqIcmsSt,
                Iva = caracteristicaTributaria.iVA,
                IvaAjustado = caracteristicaTributaria.iVAAjust,
                Fcp = caracteristicaTributaria.fCP,
                CodigoBeneficioFiscal = caracteristicaTributaria.codBenef.ToStringEmptyWhenNull(),
                PercentualDiferimento = caracteristicaTributaria.pDifer,
                PercentualIsencao = caracteristicaTributaria.pIsencao,
                Antecipado = caracteristicaTributaria.antecipado.ToStringEmptyWhenNull(),
                Desonerado = caracteristicaTributaria.desonerado.ToStringEmptyWhenNull(),
                IcmsDesonerado = caracteristicaTributaria.pICMSDeson,
                MotivoDesoneracaoIcms = caracteristicaTributaria.motDesICMS.ToStringEmptyWhenNull() ?? "9",
                Isento = caracteristicaTributaria.isento.ToStringEmptyWhenNull(),
                ReducaoBaseCalculoIcmsEfetivo = caracteristicaTributaria.pRedBCEfet,
                PercentualIcmsEfetivo = caracteristicaTributaria.pICMSEfet,
                IndicadorDeducaoDesoneramento = caracteristicaTributaria.indDeduzDeson.ToStringEmptyWhenNull(),
                TipoCalculoDifal = caracteristicaTributaria.tpCalcDifal,
                AmparoLegal = caracteristicaTributaria.ampLegal.ToStringEmptyWhenNull(),
                ReducaoBaseCalculoIcmsInterestadual = caracteristicaTributaria.redBcICMsInterestadual,
                RegimeEspecial = caracteristicaTributaria.regimeEspecial.ToStringEmptyWhenNull(),
                RegraGeral = caracteristicaTributaria.regraGeral,
                Protocolo = caracteristicaTributaria.Protocolo.ProjectedAsDto(),
                Convenio = caracteristicaTributaria.Convenio.ProjectedAsDto(),
                InformacaoPdv = caracteristicaTributaria.infPDV.ProjectedAsDto()
            };
        }

        /// <summary>
        /// <para>Nome: RetornarFinalidadeRegra</para>
        /// <para>Data da criação: 09/07/2020</para>
        /// <para>Descrição:
        /// Método responsável pela conversão do char de finalidade da regra IMendes para String.
        /// </para>
        /// </summary>
        /// <param name="finalidadeRegraIMendes"></param>
        /// <returns></returns>
        private static string RetornarFinalidadeRegra(string finalidadeRegraIMendes)
        {
            // Only "0", "1" and "2" have their own text. Every other value, including the empty
            // string produced from a null purpose, falls through to the last label, so an unknown
            // or missing purpose shows up as that label.
            switch (finalidadeRegraIMendes)
            {
                case "0": return "Revenda";
                case "1": return "Insumo";
                case "2": return "Uso e consumo ou ativo imobilizado";
                default: return "Bonificação";
            }
        }

        /// <summary>
        /// <para>Nome: RetornarCodigoDescricao</para>
        /// <para>Data da criação: 14/07/2020</para>
        /// <para>Descrição:
        /// Método responsável pela descrição do código da regra tributária.
        /// </para>
        /// </summary>
        /// <param name="codigo"></param>
        /// <returns></returns>
        private static string RetornarCodigoDescricao(int codigo)
        {
            // Looks the code up among the pairs of the CnaeCaracTrib enum, comparing against its
            // integer value. When no entry matches, FirstOrDefault returns a default pair and the
            // description comes out null.
            return HelperEnum.ObterParDeValores<CnaeCaracTrib>().FirstOrDefault(x => (int)x.Value == codigo).Key;
        }

        /// <summary>
        /// <para>Nome: ProjectedAsCollectionDto</para>
        /// <para>Data da criação: 08/07/2020 </para>
        /// <para>Descrição:
        /// Método responsável pela projeção da coleção de SaneamentoGradeCaracteristicaTributaria para 
        /// SaneamentoGradeCaracteristicasTributariasDto.
        /// Obs.: Ele retorna uma coleção vazia caso o objeto à ser projetado venha nulo ao método LINQ e também caso a lista esteja vazia. 
        /// </para>
        /// </summary>
        /// <param name="caracteristicasTributaria"></param>
        /// <returns></returns>
        public static IEnumerable<SaneamentoGradeCaracteristicaTributariaDto> ProjectedAsCollectionDto(this IEnumerable<IMendesRetorno.CaracTrib> caracteristicasTributaria)
        {
            // Same guard as the stored-rule collection: null input yields an empty sequence, and
            // the projection stays deferred until it is enumerated.
            List<IMendesRetorno.CaracTrib> caracteristicasTributariasQueryable = caracteristicasTributaria.ToListEmptyWhenNull();

            if (!caracteristicasTributariasQueryable.Any())
            {
                return Enumerable.Empty<SaneamentoGradeCaracteristicaTributariaDto>();
            }

            return caracteristicasTributariasQueryable.Select(ProjectedAsDto);
        }
        #endregion
    }
}
