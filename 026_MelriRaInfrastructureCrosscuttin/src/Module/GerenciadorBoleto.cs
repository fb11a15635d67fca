/*
 * Defines the Gerenciador Boletos module under code 40. The interfaces it implements tag it for
 * the management, administrator and industry-administrator systems and for commerce, restaurant,
 * pharmacy and fuel-station activities.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;

namespace MelriRa.Infrastructure.Crosscutting.Module
{
    public class GerenciadorBoleto : Modulo,
                ISistemaGerencial,
                ISistemaAdministrador,
                ISistemaAdministradorIndustria,
                IRamoAtividadeComercio,
                IRamoAtividadeRestaurante,
                IRamoAtividadeFarmacia,
                IRamoAtividadePostoCombustivel
    {
        /// <summary>
        /// Passes the module code, its display name and the bVisualizar and bAtualizar rights from
        /// Direitos to the Modulo base constructor.
        /// </summary>
        public GerenciadorBoleto() : base(40, "Gerenciador Boletos", Direitos.bVisualizar, Direitos.bAtualizar) { }

    }
}
