/*
 * Maps stock kit records to kit conversion models, one per kit, adding each kit item's stock id
 * and decimal quantity; a failure while mapping a kit logs that kit and rethrows with its id in
 * the message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Kits;
using TalriBex.ServiceNordetra.Objects.Estoques;

namespace TalriBex.FrameworkNordetra.Projections
{
    public static class KitProjection
    {
        public static IEnumerable<KitConversao> ProjectListModelAsConversao(this IEnumerable<Tb_Est_Kit> kits)
        {
            return kits.Select(ProjectModelAsConversao).ToList();
        }

        private static KitConversao ProjectModelAsConversao(Tb_Est_Kit kit)
        {
            try
            {
                var kitConversao = new KitConversao();

                // Status counts as active only when it equals "A" ignoring case, so "a" is active
                // and any other value is inactive.
                kitConversao.SetarKit(kit.Id_Kit, kit.Status.ToUpper()=="A", kit.Descricao);

                foreach (var item in kit.Itens)
                {
                    kitConversao.AdicionarItemKit(item.Identificador.Id_Estoque, item.Qtd_Item.ToDecimal());
                }

                return kitConversao;
            }
            catch (Exception e)
            {
                ErrorInfo.GerarLog(kit);
                // The message ends with "- Id Kit - " plus the kit id, and the inner exception
                // passed on is the caught exception's own inner one.
                throw new Exception($"{e.Message} - Id Kit - {kit.Id_Kit}", e.InnerException);
            }
        }
    }
}
