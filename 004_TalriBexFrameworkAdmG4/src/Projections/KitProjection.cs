using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Kits;
using TalriBex.ServiceAdmG4.Objects.Kit;

namespace TalriBex.FrameworkAdmG4.Projections
{
    /// <summary>
    /// Define os métodos de extensão para projetar o Kit do AdmG4 para o Kit do Conversor.
    /// </summary>
    public static class KitProjection
    {
        /// <summary>
        /// Projeta a coleção de Kits da AdmG4 para a coleção de Kits do Conversor.
        /// </summary>
        public static IEnumerable<KitConversao> ProjectListModelAsConversao(this IEnumerable<Kits> kits)
        {
            // The list is built eagerly, so a failing kit stops the whole conversion.
            return kits.Select(ProjectModelAsConversao).ToList();
        }

        #region Métodos Privados

        /// <summary>
        /// Projeta a Kit da AdmG4 para a Kit do Conversor. 
        /// </summary>
        private static KitConversao ProjectModelAsConversao(Kits kit)
        {
            try
            {
                var kitConversao = new KitConversao();

                kitConversao.SetarKit(codigo: kit.Codigo.ToInt(),
                                      statusCadastro: kit.Ativo,
                                      descricao: kit.Nome);

                foreach (IteKits iteKits in kit.Itens)
                {
                    // Each item is added by product code and decimal quantity; repeated items are
                    // passed on as they come.
                    kitConversao.AdicionarItemKit(codigoProduto: iteKits.Codigo.ToInt(),
                                                  quantidade: iteKits.Quantidade.ToDecimal());
                }

                return kitConversao;
            }
            catch (Exception ex)
            {
                // The kit is logged, then rethrown with its code in the message; only the inner
                // exception is carried over.
                ErrorInfo.GerarLog(kit);
                throw new Exception($"{ex.Message} - Código Kit - {kit.Codigo}", ex.InnerException);
            }
        }
        #endregion
    }
}
