using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using IMendesRetorno = MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades;
using DomainRetorno = MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades;
namespace MelriRa.Application.Core.Projections.CadastrosProjection.IMendes.SaneamentoGrades
{
    /// <summary>
    /// <para>Nome: SaneamentoGradeCfopProjections</para>
    /// <para>Data da criação: 08/07/2020</para>
    /// <para>Descrição:
    /// A classe que contém as regras de projeções do dto SaneamentoGradeCfopDto para alguma entidade de domínio.
    /// Obs.: Os ProjectedAsCollection'Entidade'Dto que retornam uma coleção de Dto, eles já vem esvaziados quando o objeto à ser projetado venha nulo ao método LINQ.
    /// Isso significa que os Dtos irão ser retornados com seus valores padrões, garantindo assim que os Dtos não venham nulos.
    /// </para>
    /// </summary>
    public static class SaneamentoGradeCfopProjections
    {
        /// <summary>
        /// <para>Nome: ProjectedAsDto</para>
        /// <para>Data da criação: 08/07/2020</para>
        /// <para>Descrição:
        /// Método responsável pela projeção da SaneamentoGradeCfop em SaneamentoGradeCfopDto.
        /// </para>
        /// </summary>
        /// <param name="cfop"></param>
        /// <returns></returns>
        public static SaneamentoGradeCfopDto ProjectedAsDto(this IMendesRetorno.Cfop cfop)
        {
            // The Cfop text is never null, and the rule list is copied into a new List straight
            // away. Because of that copy, the deferred projection of the rules runs during this
            // call. A null CaracTrib gives an empty list rather than null.
            return new SaneamentoGradeCfopDto
            {
                Cfop = cfop.cFOP.ToStringEmptyWhenNull(),
                CaracteristicasTributarias =
                    new List<SaneamentoGradeCaracteristicaTributariaDto>(
                        SaneamentoGradeCaracteristicasTributariasProjections.ProjectedAsCollectionDto(cfop.CaracTrib))
            };
        }

        #region Sobrecargas
        /// <summary>
        /// <para>Nome: ProjectedAsDto</para>
        /// <para>Data da criação: 08/07/2020</para>
        /// <para>Descrição:
        /// Método responsável pela projeção da SaneamentoGradeCfop em SaneamentoGradeCfopDto.
        /// </para>
        /// </summary>
        /// <param name="cfop"></param>
        /// <returns></returns>
        public static SaneamentoGradeCfopDto ProjectedAsDto(this DomainRetorno.Cfop cfop)
        {
            // Stored-data counterpart of the service mapping above. It relies on the same
            // guarantees, so a Cfop with no rules still carries an empty, non-null list.
            return new SaneamentoGradeCfopDto
            {
                Cfop = cfop.cFOP.ToStringEmptyWhenNull(),
                CaracteristicasTributarias =
                    new List<SaneamentoGradeCaracteristicaTributariaDto>(
                        SaneamentoGradeCaracteristicasTributariasProjections.ProjectedAsCollectionDto(cfop.CaracTrib))
            };
        }
        #endregion
    }
}
