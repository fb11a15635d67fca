/*
 * Contract implemented by Registro0200Default: item fields, a 0205 list and a single 0206 child.
 * There, CriarRegistro0205 only returns a new record, AdicionarRegistro0205 attaches it, and
 * CriarRegistro0206 sets the property directly.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0
{
    public interface IRegistro0200 : IRegistro
    {
        string COD_ITEM { get; set; }
        string DESCR_ITEM { get; set; }
        string COD_BARRA { get; set; }
        string COD_ANT_ITEM { get; set; }
        string UNID_INV { get; set; }
        int? TIPO_ITEM { get; set; }
        string COD_NCM { get; set; }
        string EX_IPI { get; set; }
        /// <summary>
        /// Nullable; Registro0200Default writes a one-character empty field when it is null.
        /// </summary>
        int? COD_GEN { get; set; }
        int? COD_LST { get; set; }
        decimal ALIQ_ICMS { get; set; }

        List<IRegistro0205> Registro0205 { get; set; }
        IRegistro0205 CriarRegistro0205();
        void AdicionarRegistro0205(IRegistro0205 registro0205);

        IRegistro0206 Registro0206 { get; set; }
        void CriarRegistro0206();
    }
}
