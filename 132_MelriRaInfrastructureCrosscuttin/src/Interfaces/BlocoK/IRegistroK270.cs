/*
 * IRegistro record with a DateTime range, COD_OP_OS and item codes, the decimals QTD_COR_POS and
 * QTD_COR_NEG, an int ORIGEM and IRegistroK275 children.
 */
#region

using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.File;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK
{
    public interface IRegistroK270 : IRegistro
    {
        DateTime DT_INI_AP { get; set; }

        DateTime DT_FIN_AP { get; set; }

        string COD_OP_OS { get; set; }

        string COD_ITEM { get; set; }

        decimal QTD_COR_POS { get; set; }

        decimal QTD_COR_NEG { get; set; }

        /// <summary>
        /// Plain int, so this type does not limit which values may be stored.
        /// </summary>
        int ORIGEM { get; set; }

        List<IRegistroK275> RegistroK275 { get; set; }

        /// <summary>
        /// Returns an IRegistroK275 child; the Adicionar overloads take one child or an enumerable.
        /// </summary>
        IRegistroK275 CriarRegistroK275();

        void AdicionarRegistroK275(IRegistroK275 registroK275);

        void AdicionarRegistroK275(IEnumerable<IRegistroK275> registrosK275);
    }
}
