/*
 * Converts a mixed sequence of R records into conversion objects, handling only the R02 and R03
 * subtypes and ignoring any other. Each subtype is filtered and mapped in its own pass, and the
 * two lists are joined with the R02 entries first. A mapping failure logs the record involved and
 * rethrows with its Id appended to the message.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.RegistrosRz;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkG5.Projections.RegistrosRz
{
    public static class RegistroRzProjection
    {
        /// <summary>
        /// The input is enumerated twice, once per subtype, so a lazily produced sequence runs its
        /// source twice. Output order follows subtype rather than input order: for the input R03,
        /// R02, R03 the result is R02, R03, R03.
        /// </summary>
        public static IEnumerable<RegistroRzConversao> ProjectModelAsConversao(this IEnumerable<ServiceG5.Objects.RegistrosRz.RegistroR> registrosRz)
        {
            List<RegistroRzConversao> registroRzConversao = new List<RegistroRzConversao>();

            // ToList forces every mapping to run here, so a conversion error surfaces from this
            // method rather than later, when the result is enumerated.
            var registrosR02 = registrosRz.OfType<ServiceG5.Objects.RegistrosRz.RegistroR02>().Select(registroRz => ProjectR02ModelAsConversao(registroRz)).ToList();
            var registrosR03 = registrosRz.OfType<ServiceG5.Objects.RegistrosRz.RegistroR03>().Select(registroRz => ProjectR03ModelAsConversao(registroRz)).ToList();

            registroRzConversao.AddRange(registrosR02);
            registroRzConversao.AddRange(registrosR03);

            return registroRzConversao;
        }

        private static RegistroR02Conversao ProjectR02ModelAsConversao(ServiceG5.Objects.RegistrosRz.RegistroR02 registroRz)
        {
            try
            {
                RegistroR02Conversao registroRzConversao = new RegistroR02Conversao();

                // Most arguments copy the source record field by field, and the user number is
                // passed as text. The emission date is read from the newly built conversion
                // object, not from the source. solicitarIssqn is true only when the ISSQN discount
                // parameter equals ParaCupom.
                registroRzConversao.SetarRegistroR02(
                                         id: registroRz.Id,
                                         numeroFabricacao: registroRz.NumeroFabricacao,
                                         mfAdicional: registroRz.MfAdicional,
                                         modeloEcf: registroRz.ModeloEcf,
                                         crz: registroRz.Crz,
                                         coo: registroRz.Coo,
                                         cro: registroRz.Cro,
                                         dataMovimento: registroRz.DataMovimento,
                                         dataEmissao: registroRzConversao.DataEmissao,
                                         vendaBruta: registroRz.VendaBruta,
                                         gtFinal: registroRz.GtFinal,
                                         numeroCooInicial: registroRz.NumeroCooInicial,
                                         numeroCooFinal: registroRz.NumeroCooFinal,
                                         numeroUsuario: registroRz.NumeroUsuario.ToString(),
                                         numeroSequencial: registroRz.NumeroSequencial,
                                         solicitarIssqn: registroRz.ParametroIssqn == ServiceG5.Types.ParametroDoEcfParaIncidenciaDeDescontoDoISSQN.ParaCupom
                                         );
                return registroRzConversao;
            }
            catch (Exception ex)
            {
                // The whole record is logged before rethrowing, so its content is available
                // alongside the Id-tagged message.
                ErrorInfo.GerarLog(registroRz);
                throw new Exception($"{ex.Message} - Id Registro R02 - {registroRz.Id}", ex.InnerException);
            }
        }

        private static RegistroR03Conversao ProjectR03ModelAsConversao(ServiceG5.Objects.RegistrosRz.RegistroR03 registroRz)
        {
            try
            {
                RegistroR03Conversao registroRzConversao = new RegistroR03Conversao();
                // Each R03 conversion takes a single partial totalizer with its accumulated value
                // and date, and the user number is again passed as text.
                registroRzConversao.SetarRegistroR03(
                                                    id: registroRz.Id,
                                                    numeroFabricacao: registroRz.NumeroFabricacao,
                                                    mfAdicional: registroRz.MfAdicional,
                                                    modeloEcf: registroRz.ModeloEcf,
                                                    numeroUsuario: registroRz.NumeroUsuario.ToString(),
                                                    crz: registroRz.Crz,
                                                    totalizadorParcial: registroRz.TotalizadorParcial,
                                                    valorAcumulado: registroRz.ValorAcumulado,
                                                    data: registroRz.Data
                                                    );
                return registroRzConversao;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(registroRz);
                throw new Exception($"{ex.Message} - Id Registro R03 - {registroRz.Id}", ex.InnerException);
            }
        }
    }

}
