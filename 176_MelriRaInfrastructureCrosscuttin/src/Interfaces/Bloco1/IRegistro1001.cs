/*
 * Contract for the 1001 record: a read-only IND_MOV and a list of 1900 records, each created by
 * CriarRegistro1900 and appended through AdicionarRegistro1900.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco1
{
    public interface IRegistro1001 : IRegistro
    {
        IndicadorDeMovimento IND_MOV { get; }

        List<IRegistro1900> Registro1900 { get; set; }
        IRegistro1900 CriarRegistro1900();
        void AdicionarRegistro1900(IRegistro1900 registro1900);
    }
}
