/*
 * K001 holds two child lists, K010 at Ordem 2 and K100 at Ordem 3, along with a get-only movement
 * flag that has no Ordem number.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK
{
    public interface IRegistroK001 : IRegistro
    {
        [Ordem(2)]
        List<IRegistroK010> RegistroK010 { get; set; }
        IRegistroK010 CriarRegistroK010();
        void AdicionarRegistroK010(IRegistroK010 registroK010);
        /// <summary>
        /// This overload takes a sequence so many K010 records can be added in one call; K100 has
        /// the same pair of overloads.
        /// </summary>
        void AdicionarRegistroK010(IEnumerable<IRegistroK010> registrosK010);

        /// <summary>
        /// Indicador de movimento.
        /// </summary>
        IndicadorDeMovimento IND_MOV { get; }

        [Ordem(3)]
        List<IRegistroK100> RegistroK100 { get; set; }
        IRegistroK100 CriarRegistroK100();
        void AdicionarRegistroK100(IRegistroK100 registroK100);
        void AdicionarRegistroK100(IEnumerable<IRegistroK100> registrosK100);
    }
}
