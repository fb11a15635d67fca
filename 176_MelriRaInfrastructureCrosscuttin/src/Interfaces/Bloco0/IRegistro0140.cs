/*
 * Contract for the 0140 record: eight settable fields, with COD_MUN a non-nullable int, plus five
 * child lists for 0150, 0190, 0200, 0400 and 0450. Each list pairs a Criar method that returns one
 * item with an Adicionar method that appends it. In Registro0200Default's matching pair, the Criar
 * call alone does not attach the item.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0
{
    public interface IRegistro0140 : IRegistro
    {
        string COD_EST { get; set; }
        string NOME { get; set; }
        string CNPJ { get; set; }
        string UF { get; set; }
        string IE { get; set; }
        int COD_MUN { get; set; }
        string IM { get; set; }
        string SUFRAMA { get; set; }

        List<IRegistro0150> Registro0150 { get; set; }
        IRegistro0150 CriarRegistro0150();
        void AdicionarRegistro0150(IRegistro0150 registro0150);

        List<IRegistro0190> Registro0190 { get; set; }
        IRegistro0190 CriarRegistro0190();
        void AdicionarRegistro0190(IRegistro0190 registro0190);

        /// <summary>
        /// Each 0200 item carries its own 0205 list and an optional 0206 child, and both are
        /// included in its Contador.
        /// </summary>
        List<IRegistro0200> Registro0200 { get; set; }
        IRegistro0200 CriarRegistro0200();
        void AdicionarRegistro0200(IRegistro0200 registro0200);

        List<IRegistro0400> Registro0400 { get; set; }
        IRegistro0400 CriarRegistro0400();
        void AdicionarRegistro0400(IRegistro0400 registro0400);

        List<IRegistro0450> Registro0450 { get; set; }
        IRegistro0450 CriarRegistro0450();
        void AdicionarRegistro0450(IRegistro0450 registro0450);
    }
}
