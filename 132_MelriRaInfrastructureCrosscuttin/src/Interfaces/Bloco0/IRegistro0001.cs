/*
 * The 0001 record acts as the container for the rest of block 0. Records that occur once (0002,
 * 0005, 0100) have a property plus a Criar method that returns the new instance. Repeating records
 * are held in lists and usually get Criar, to build one, and Adicionar, to append it. Some
 * repeating records also get lookups by code (Obter), removal (0150 and 0200) or a membership test
 * (0400). The lists for 0200, 0300, 0305, 0500 and 0600 have no setter, so callers change them
 * only through the add and remove methods or by editing the list instance.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0
{
    public interface IRegistro0001 : IRegistro
    {
        /// <summary>
        /// Read-only here, so implementations decide the movement indicator rather than callers
        /// setting it.
        /// </summary>
        IndicadorDeMovimento IND_MOV { get; }

        IRegistro0002 Registro0002 { get; set; }

        /// <summary>
        /// Returns the created record. Whether it is also assigned to Registro0002 depends on the
        /// implementation.
        /// </summary>
        IRegistro0002 CriarRegistro0002();

        IRegistro0005 Registro0005 { get; set; }

        IRegistro0005 CriarRegistro0005();

        List<IRegistro0015> Registro0015 { get; set; }

        IRegistro0015 CriarRegistro0015();

        void AdicionarRegistro0015(IRegistro0015 registro0015);

        IRegistro0100 Registro0100 { get; set; }

        IRegistro0100 CriarRegistro0100();

        List<IRegistro0150> Registro0150 { get; set; }

        IRegistro0150 CriarRegistro0150();

        void AdicionarRegistro0150(IRegistro0150 registro0150);

        void RemoverRegistro0150(IRegistro0150 registro0150);

        /// <summary>
        /// Looks up a participant by its COD_PART value, as declared on IRegistro0150.
        /// </summary>
        IRegistro0150 ObterRegistro0150(string cod_part);

        List<IRegistro0190> Registro0190 { get; set; }

        IRegistro0190 CriarRegistro0190();

        void AdicionarRegistro0190(IRegistro0190 registro0190);

        /// <summary>
        /// Get-only, so the list instance itself cannot be replaced through this interface.
        /// </summary>
        List<IRegistro0200> Registro0200 { get; }

        IRegistro0200 CriarRegistro0200();

        void RemoverRegistro0200(IRegistro0200 registro0200);

        void AdicionarRegistro0200(IRegistro0200 registro0200);

        /// <summary>
        /// Looks up an item by COD_ITEM, the key field of IRegistro0200.
        /// </summary>
        IRegistro0200 ObterRegistro0200(string cod_item);

        List<IRegistro0300> Registro0300 { get;  }

        IRegistro0300 CriarRegistro0300();

        void AdicionarRegistro0300(IRegistro0300 registro0300);

        /// <summary>
        /// Looks up by COD_IND_BEM, the field Registro0300Default reports to Erros when blank.
        /// </summary>
        IRegistro0300 ObterRegistro0300(string cod_ind_bem);

        List<IRegistro0305> Registro0305 { get; }

        IRegistro0305 CriarRegistro0305();

        void AdicionarRegistro0305(IRegistro0305 registro0305);

        List<IRegistro0400> Registro0400 { get; set; }

        IRegistro0400 CriarRegistro0400();

        void AdicionarRegistro0400(IRegistro0400 registro0400);

        /// <summary>
        /// Returns a yes or no answer for a COD_NAT value, rather than the record itself.
        /// </summary>
        bool ContemRegistro0400(string cod_nat);

        List<IRegistro0450> Registro0450 { get; set; }

        IRegistro0450 CriarRegistro0450();

        void AdicionarRegistro0450(IRegistro0450 registro0450);

        /// <summary>
        /// Searches 0450 records by their TXT content rather than by COD_INF. The same pattern is
        /// used for 0460.
        /// </summary>
        IRegistro0450 ObterRegistro0450PorTexto(string txt);

        List<IRegistro0460> Registro0460 { get; set; }

        IRegistro0460 CriarRegistro0460();

        void AdicionarRegistro0460(IRegistro0460 registro0460);

        IRegistro0460 ObterRegistro0460PorTexto(string txt);        

        List<IRegistro0500> Registro0500 { get; }

        IRegistro0500 CriarRegistro0500();

        void AdicionarRegistro0500(IRegistro0500 registro0500);

        /// <summary>
        /// Looks up a 0500 account by COD_CTA.
        /// </summary>
        IRegistro0500 ObterRegistro0500(string cod_cta);

        List<IRegistro0600> Registro0600 { get; }

        IRegistro0600 CriarRegistro0600();

        void AdicionarRegistro0600(IRegistro0600 registro0600);  

    }
}
