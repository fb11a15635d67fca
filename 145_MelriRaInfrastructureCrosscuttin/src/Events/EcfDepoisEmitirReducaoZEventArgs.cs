/*
 * Passes a Z reduction's outcome to event handlers: its data, whether one is pending, a file name
 * and a first-of-month flag, each set only by a constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    public class EcfDepoisEmitirReducaoZEventArgs : EventArgs
    {

        public IEcfDadosReducaoZ DadosReducaoZ { get; private set; }

        public bool ReducaoZPendente { get; private set; }

        public string NomeArquivo { get; private set; }

        public bool PrimeiraReducaoMes { get; private set; }

        public EcfDepoisEmitirReducaoZEventArgs()
        {
        }

        /// <summary>
        /// Omitted optional arguments give an empty file name and false, whereas the parameterless
        /// constructor leaves the name null.
        /// </summary>
        public EcfDepoisEmitirReducaoZEventArgs(IEcfDadosReducaoZ dadosReducaoZ, bool reducaoZPendente, string nomeArquivo = "", bool primeiraReducaoMes = false)
        {
            DadosReducaoZ = dadosReducaoZ;
            ReducaoZPendente = reducaoZPendente;
            NomeArquivo = nomeArquivo;
            PrimeiraReducaoMes = primeiraReducaoMes;
        }
    }
}
