/*
 * Declares the D001 record: a movement indicator written as field 1 at position 2, and three child
 * lists D100, D500 and D700, each paired with a Criar method returning a child and an Adicionar
 * method taking one.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoD
{
    /// <summary>
    /// IND_MOV has no setter, so callers cannot assign it through this interface.
    /// </summary>
    public interface IRegistroD001 : IRegistro
    {
        /// <summary>
        /// Indicador de movimento
        /// </summary>
        [Field(1, 1, Position = 2)]
        IndicadorDeMovimento IND_MOV { get; }

        List<IRegistroD100> RegistroD100 { get; set; }
        IRegistroD100 CriarRegistroD100();
        void AdicionarRegistroD100(IRegistroD100 registroD100);
        List<IRegistroD500> RegistroD500 { get; set; }
        IRegistroD500 CriarRegistroD500();
        void AdicionarRegistroD500(IRegistroD500 registroD500);
        List<IRegistroD700> RegistroD700 { get; set; }
        IRegistroD700 CriarRegistroD700();
        void AdicionarRegistroD700(IRegistroD700 registroD700);
    }
}
