/*
 * Carries the exception for a failed step as event data; the exception defaults to null.
 */
using System;

namespace LordeTia.Infraestrutura.Models.GeradorDeInstalacao
{
    public class ErroEtapaEventArgs : EventArgs
    {
        public Exception Erro { get; set; }

        public ErroEtapaEventArgs(Exception erro = null)
        {
            Erro = erro;
        }
    }
}
