/*
 * Records a queued action: a BackgroundWorkerArgument stamped with a new GUID text Id and the
 * local creation time, whose Id subclasses may replace.
 */
using System;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class Acao
    {
        public Acao(BackgroundWorkerArgument action)
        {
            Id = Guid.NewGuid().ToString();
            DataHora = DateTime.Now;
            Action = action;
        }

        public string Id { get; protected set; }
        public DateTime DataHora { get; }
        public BackgroundWorkerArgument Action { get; }
    }
}
