/*
 * Contract for a 0200 item entry. COD_ITEM is the key used by ObterRegistro0200. Each item owns
 * five child lists, 0205, 0206, 0210, 0220 and 0221, each with a Criar method.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0
{
    public interface IRegistro0200 : IRegistro
    {
        string COD_ITEM { get; set; }

        string DESCR_ITEM { get; set; }

        string COD_BARRA { get; set; }

        string COD_ANT_ITEM { get; set; }

        string UNID_INV { get; set; }

        /// <summary>
        /// Non-nullable int, so it is 0 unless set. COD_GEN, by contrast, is nullable.
        /// </summary>
        int TIPO_ITEM { get; set; }

        string COD_NCM { get; set; }

        string EX_IPI { get; set; }

        int? COD_GEN { get; set; }

        string COD_LST { get; set; }

        decimal ALIQ_ICMS { get; set; }

        string CEST { get; set; }

        List<IRegistro0205> Registro0205 { get; set; }

        IRegistro0205 CriarRegistro0205();

        void AdicionarRegistro0205(IRegistro0205 registro0205);

        List<IRegistro0206> Registro0206 { get; set; }

        IRegistro0206 CriarRegistro0206();

        void AdicionarRegistro0206(IRegistro0206 registro0206);

        List<IRegistro0210> Registro0210 { get; set; }

        IRegistro0210 CriarRegistro0210();

        /// <summary>
        /// Takes a sequence of records, while every other Adicionar here takes a single one.
        /// </summary>
        void AdicionarRegistro0210(IEnumerable<IRegistro0210> registros0210);

        List<IRegistro0220> Registro0220 { get; set; }

        IRegistro0220 CriarRegistro0220();

        void AdicionarRegistro0220(IRegistro0220 registro0220);

        List<IRegistro0221> Registro0221 { get; set; }

        IRegistro0221 CriarRegistro0221();

        void AdicionarRegistro0221(IRegistro0221 registro0221);      
    }
}
