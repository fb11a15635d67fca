/*
 * K010 carries the layout indicator and a list of further K010 records, so the type nests within
 * itself.
 */
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK
{
    public interface IRegistroK010 : IRegistro
    {
        /// <summary>
        /// (campo 13 do registro 0000):
        /// </summary>
        [Ordem(2)]
        IndicadorTipoLayoutAdotadoBlocoK IND_TP_LEIAUTE { get; set; }

        /// <summary>
        /// Because the children are the same type, code that walks this tree has to recurse through
        /// each level's RegistroK010.
        /// </summary>
        [Ordem(3)]
        List<IRegistroK010> RegistroK010 { get; set; }
        IRegistroK010 CriarRegistroK010();
        void AdicionarRegistroK010(IRegistroK010 registroK010);
        void AdicionarRegistroK010(IEnumerable<IRegistroK010> registrosK010);
    }
}
