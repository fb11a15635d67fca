/*
 * H001 exposes a read-only movement flag and a settable list of H005 records, with a factory that
 * returns an H005 and a separate add method.
 */
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoH
{
    public interface IRegistroH001 : IRegistro
    {
        /// <summary>
        /// Indicador de movimento.
        /// </summary>
        IndicadorDeMovimento IND_MOV { get; }

        [Ordem(3)]
        System.Collections.Generic.List<IRegistroH005> RegistroH005 { get; set; }
        IRegistroH005 CriarRegistroH005();
        void AdicionarRegistroH005(IRegistroH005 registroH005);
    }
}
