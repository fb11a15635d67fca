/*
 * Turns SaidaMedicamentoConsumidor records into ReceitaConversao objects, one per record. The
 * public method materialises the results with ToList, so every record is converted, and any
 * failure surfaces, at the call itself. The private method reads the patient, client and
 * prescriber sub-records. It passes their person Ids, the patient's Cid and the enum names of the
 * prescription and use types to SetarReceita.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Snpgcs;
using TalriBex.FrameworkG5.Projections.Pessoas;
using TalriBex.ServiceG5.Objects.Sngpc;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkG5.Projections.Sngpcs
{
    public static class ReceitaProjection
    {
        public static IEnumerable<ReceitaConversao> ProjectModelAsConversao(this IEnumerable<SaidaMedicamentoConsumidor> receitas)
        {
            // Both methods share a name, and the lambda's single-record argument selects the
            // private overload.
            return receitas.Select(receita => ProjectModelAsConversao(receita)).ToList();
        }

        private static ReceitaConversao ProjectModelAsConversao(SaidaMedicamentoConsumidor receita)
        {
            try
            {
                var saidaMedicamentoDeConsumidorPaciente = receita.SaidaMedicamentoConsumidorPaciente;
                var saidaMedicamentoDeConsumidorCliente = receita.SaidaMedicamentoConsumidorCliente;
                var saidaMedicamentoDeConsumidorPrescritor = receita.SaidaMedicamentoConsumidorPrescritor;

                var receitaConversao = new ReceitaConversao();
                // The second argument is true for every converted record. The patient, client and
                // prescriber sub-records must be non-null, or the property access throws into the
                // catch below.
                receitaConversao.SetarReceita(receita.Id, true, receita.Notificacao, receita.Prescricao,
                    saidaMedicamentoDeConsumidorPaciente.Cid, receita.TipoReceituarioMedicamento.GetNameEnum(), receita.TipoUso.GetNameEnum(),
                    receita.MovimentacaoId, saidaMedicamentoDeConsumidorCliente.PessoaId, saidaMedicamentoDeConsumidorPaciente.PessoaId, saidaMedicamentoDeConsumidorPrescritor.PessoaId);

                return receitaConversao;
            }
            catch (Exception ex)
            {
                // Logs the offending record before rethrowing with its Id in the message.
                ErrorInfo.GerarLog(receita);
                throw new Exception($"{ex.Message} - Id Receita - {receita.Id}", ex.InnerException);
            }
        }
    }
}
