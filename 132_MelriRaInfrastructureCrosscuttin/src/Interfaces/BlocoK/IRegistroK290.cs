/*
 * IRegistro record with a DateTime range and COD_DOC_OP that owns two separate child lists,
 * RegistroK291 and RegistroK292, each with its own factory and add overloads.
 */
#region

using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.File;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK
{
    public interface IRegistroK290 : IRegistro
    {
        DateTime DT_INI_OP { get; set; }

        DateTime DT_FIN_OP { get; set; }

        string COD_DOC_OP { get; set; }

        List<IRegistroK291> RegistroK291 { get; set; }

        IRegistroK291 CriarRegistroK291();

        void AdicionarRegistroK291(IRegistroK291 registroK291);

        void AdicionarRegistroK291(IEnumerable<IRegistroK291> registrosK291);

        /// <summary>
        /// Kept apart from RegistroK291 even though both child types declare the same COD_ITEM and
        /// QTD members.
        /// </summary>
        List<IRegistroK292> RegistroK292 { get; set; }

        IRegistroK292 CriarRegistroK292();

        void AdicionarRegistroK292(IRegistroK292 registroK292);

        void AdicionarRegistroK292(IEnumerable<IRegistroK292> registrosK292);
    }
}
