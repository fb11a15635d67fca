/*
 * Exception whose Message adds two line breaks and a blocking warning after its stored text; T
 * must be a self-typed EnvioFisco subclass.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf
{
    public class ExceptionVinteArquivos<T> : Exception
        where T : EnvioFisco<T>, new()
    {
        private readonly string _Message;
        public override string Message
        {
            get
            {
                return this._Message + Environment.NewLine + Environment.NewLine + "O PAF-ECF será bloqueado!";
            }
        }
    }
}
