/*
 * Refuelling states with explicit values 0 to 11, where 5 has no member; the Descriptions hold
 * uppercase codes rather than labels.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum StatusDoAbastecimento
    {
        [Description("PENDENTE")]
        Pendente = 0,
        [Description("EMITIDOCFN")]
        EmitidoCupomFiscal = 1,
        [Description("EMITIDANF")]
        EmitidoNotaFiscal = 2,
        [Description("AFERIÇÃO")]
        Afericao = 3,
        /// <summary>
        /// ImportadoDocumentoFiscal, VendaEmProcesso and ImportadoDocumentoFiscalManualmente carry
        /// no Description, unlike their neighbours.
        /// </summary>
        ImportadoDocumentoFiscal = 4,
        [Description("BLOQUEADO")]
        Bloqueado = 6,
        VendaEmProcesso = 7,
        [Description("EMITIDOCFC")]
        EmitidoCupomFiscalCancelado = 8,
        [Description("EMITIDOCFM")]
        EmitidoCupomFiscalManualmente = 9,
        [Description("EMITIDOCFA")]
        EmitidoCupomFiscalAutomatico = 10,
        ImportadoDocumentoFiscalManualmente = 11
    }
}
