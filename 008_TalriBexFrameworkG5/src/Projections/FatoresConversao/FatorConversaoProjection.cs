/*
 * Projects service-layer conversion factors into FatorConversao models, copying Id, Ativo,
 * Descricao and Fator. The operator is stored as its ToString text. A failure logs the source and
 * is rethrown with the factor Id in the message.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.FatoresConversao;
using System;
using System.Collections.Generic;
using System.Linq;
using FatorConversaoG5 = TalriBex.ServiceG5.Objects.FatoresConversao.FatorConversao;

namespace TalriBex.FrameworkG5.Projections.FatoresConversao
{
    public static class FatorConversaoProjection
    {
        /// <summary>
        /// Select is lazy, with no ToList. The projection, and any exception from it, runs only
        /// when the caller enumerates, and it runs again on each enumeration.
        /// </summary>
        public static IEnumerable<FatorConversao> ProjectListModelAsConversao(this IEnumerable<FatorConversaoG5> fatoresConversao)
            => fatoresConversao.Select(ProjectModelAsConversao);

        /// <summary>
        /// Operador.ToString() yields the enum member name, or the number if the value has no name.
        /// </summary>
        static FatorConversao ProjectModelAsConversao(FatorConversaoG5 fatorConversaoG5)
        {
            try
            {
                var fatorConversao = new FatorConversao();
                fatorConversao.SetarFatorConversao(fatorConversaoG5.Id, fatorConversaoG5.Ativo, fatorConversaoG5.Descricao, fatorConversaoG5.Fator, fatorConversaoG5.Operador.ToString());
                return fatorConversao;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(fatorConversaoG5);
                throw new Exception($"{ex.Message} - Id Fator de Conversão - {fatorConversaoG5.Id}", ex.InnerException);
            }
        }
    }
}
