using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.Setores;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;

namespace TalriBex.FrameworkAdmG4.Projections
{
    /// <summary>
    /// Define os métodos de extensão para projetar o Setor do AdmG4 para o Setor do Conversor.
    /// </summary>
    public static class SetorProjection
    {
        /// <summary>
        /// Projeta a coleção de Setor da AdmG4 para a coleção de setor do Conversor.
        /// </summary>
        public static IEnumerable<SetorConversao> ProjectListModelAsConversao(this IEnumerable<Setores> setores)
        {
            // Eager ToList, so errors surface here for the first failing sector.
            return setores.Select(ProjectModelAsConversao).ToList();
        }

        #region Métodos Privados

        /// <summary>
        /// Projeta o Setor da AdmG4 para a Setor do Conversor. 
        /// </summary>
        private static SetorConversao ProjectModelAsConversao(Setores setor)
        {
            try
            {
                var setorConversao = new SetorConversao();

                // The source holds no status for sectors, so every sector is converted as active.
                setorConversao.SetarSetor(codigo: setor.Codigo, statusCadastro: true, descricao: setor.Setor);
                return setorConversao;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(setor);
                throw new Exception($"{ex.Message} - Código Setor - {setor.Codigo}", ex.InnerException);
            }
        }

        #endregion
    }
}
