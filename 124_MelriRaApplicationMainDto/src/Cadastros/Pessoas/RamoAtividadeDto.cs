/*
 * Pairs a business-activity enum with a table or account mode enum. RamoAtividadeDtoNull fixes
 * both to Nenhum, and its inherited setters store values that its getters ignore.
 */
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    [KnownType(typeof (RamoAtividadeDtoNull))]
    public class RamoAtividadeDto
    {
        public virtual RamoDeAtividade RamoDeAtividade { get; set; }
        public virtual TipoMesaContaCliente TipoMesaContaCliente { get; set; }
    }

    public class RamoAtividadeDtoNull : RamoAtividadeDto
    {
        public override RamoDeAtividade RamoDeAtividade
        {
            get { return RamoDeAtividade.Nenhum; }
        }

        public override TipoMesaContaCliente TipoMesaContaCliente
        {
            get { return TipoMesaContaCliente.Nenhum; }
        }
    }
}
