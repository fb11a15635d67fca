/*
 * Converts Profissao models to ProfissaoConversao objects with Id, active flag and description.
 * The extension processes the whole sequence eagerly, and a null sequence fails in Select before
 * any conversion.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.ServiceG5.Objects.Profissoes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkG5.Projections
{
    public static class ProfissaoProjection
    {
        public static IEnumerable<ProfissaoConversao> ProjectListModelAsConversao(this IEnumerable<Profissao> profissoes)
        {
            return profissoes.Select(profissao => { return ProjectModelAsConversao(profissao); }).ToList();
        }

        private static ProfissaoConversao ProjectModelAsConversao(Profissao profissao)
        {
            try
            {
                var profissaoConversao = new ProfissaoConversao();

                profissaoConversao.SetarProfissao(profissao.Id, profissao.Ativo, profissao.Descricao);

                return profissaoConversao;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(profissao);
                // For message "X" and Id 3 the thrown message is "X - Id Profissão - 3", after the
                // model has been logged.
                throw new Exception(string.Format("{0} - Id Profissão - {1}", ex.Message, profissao.Id), ex.InnerException);
            }
        }
    }
}
