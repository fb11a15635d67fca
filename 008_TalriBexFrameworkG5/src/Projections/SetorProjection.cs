/*
 * Converts Setor models to SetorConversao objects with Id, active flag and description. An empty
 * input gives an empty list.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.Setores;
using TalriBex.ServiceG5.Objects.Setores;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkG5.Projections
{
    public static class SetorProjection
    {
        public static IEnumerable<SetorConversao> ProjectListModelAsConversao(this IEnumerable<Setor> setores)
        {
            return setores.Select(setor => { return ProjectModelAsConversao(setor); }).ToList();
        }

        private static SetorConversao ProjectModelAsConversao(Setor setor)
        {
            try
            {
                var setorConversao = new SetorConversao();

                setorConversao.SetarSetor(setor.Id, setor.Ativo, setor.Descricao);

                return setorConversao;
            }
            catch (Exception ex)
            {
                // Logging happens before the rethrow, so the failing model is recorded even though
                // the new exception carries only its Id and the original message.
                ErrorInfo.GerarLog(setor);
                throw new Exception(string.Format("{0} - Id Setor - {1}", ex.Message, setor.Id), ex.InnerException);
            }
        }
    }
}
