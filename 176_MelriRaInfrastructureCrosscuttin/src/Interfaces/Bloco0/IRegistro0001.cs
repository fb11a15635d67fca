/*
 * Contract for the 0001 record. IND_MOV is read-only, 0035 and 0110 are single children made by
 * void Criar methods, and 0100, 0140 and 0500 are lists appended through Adicionar.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0
{
    public interface IRegistro0001 : IRegistro
    {
        IndicadorDeMovimento IND_MOV { get; }

        IRegistro0035 Registro0035 { get; set; }
        void CriarRegistro0035();

        List<IRegistro0100> Registro0100 { get; set; }
        IRegistro0100 CriarRegistro0100();
        void AdicionarRegistro0100(IRegistro0100 registro0100);

        IRegistro0110 Registro0110 { get; set; }
        void CriarRegistro0110();

        List<IRegistro0140> Registro0140 { get; set; }
        IRegistro0140 CriarRegistro0140();
        void AdicionarRegistro0140(IRegistro0140 registro0140);

        /// <summary>
        /// There is no Criar here because Registro0500Default's properties are set only by its
        /// constructors, so callers build the record themselves.
        /// </summary>
        List<IRegistro0500> Registro0500 { get; set; }
        void AdicionarRegistro0500(IRegistro0500 registro0500);
    }
}
