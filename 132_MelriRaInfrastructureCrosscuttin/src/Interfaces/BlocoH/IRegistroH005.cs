/*
 * H005 carries an inventory date, a total value and a reason, along with a list of H010 item
 * records.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoH
{
    public interface IRegistroH005 : IRegistro
    {
        /// <summary>
        /// Data do inventário.
        /// </summary>
        [Ordem(2)]
        DateTime DT_INV { get; set; }

        /// <summary>
        /// Valor total do estoque
        /// </summary>
        [Ordem(3)]
        decimal VL_INV { get; set; }

        /// <summary>
        /// Motivo do inventário
        /// </summary>
        [Ordem(4)]
        MotivoInventarioSpedFiscal MOT_INV { get; set; }

        /// <summary>
        /// The list has no setter, so callers cannot swap it out; items go in through
        /// AdicionarRegistroH010 or the list's own Add.
        /// </summary>
        [Ordem(5)]
        List<IRegistroH010> RegistroH010 { get; }
        /// <summary>
        /// Returns an H010, which is added by a separate call.
        /// </summary>
        IRegistroH010 CriarRegistroH010();
        void AdicionarRegistroH010(IRegistroH010 registroH010);
    }
}
