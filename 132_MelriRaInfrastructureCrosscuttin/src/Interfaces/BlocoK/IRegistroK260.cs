/*
 * IRegistro record with COD_OP_OS and COD_ITEM codes, two DateTime and decimal pairs (DT_SAIDA
 * with QTD_SAIDA, DT_RET with QTD_RET) and a list of IRegistroK265 children.
 */
#region

using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.File;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK
{
    public interface IRegistroK260 : IRegistro
    {
        string COD_OP_OS { get; set; }

        string COD_ITEM { get; set; }

        DateTime DT_SAIDA { get; set; }

        decimal QTD_SAIDA { get; set; }

        /// <summary>
        /// Not nullable, so an unset value reads as default(DateTime), not null.
        /// </summary>
        DateTime DT_RET { get; set; }

        decimal QTD_RET { get; set; }

        List<IRegistroK265> RegistroK265 { get; set; }

        IRegistroK265 CriarRegistroK265();

        void AdicionarRegistroK265(IRegistroK265 registroK265);

        void AdicionarRegistroK265(IEnumerable<IRegistroK265> registrosK265);
    }
}
