/*
 * Base for a parsed PBM reply: it stores the raw lines and the request that produced them, and
 * reads the status and message from the first line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms
{
    public abstract class RetornoArquivoPbm
    {
        public IArquivoPbm Arquivo { get; protected set; }

        public IEnumerable<string> Retorno { get; protected set; } = Enumerable.Empty<string>();

        public Status Status { get; protected set; }

        public string MensagemRetorno { get; protected set; } = string.Empty;

        public virtual void ComLinhas(IEnumerable<string> retorno)
        {
            Retorno = retorno;
            var linha0 = Retorno.First();
            // Status is Ok only when characters 6 and 7 are "OK". A first line shorter than 8
            // characters throws here, and an empty reply makes First throw.
            Status = linha0.Substring(6, 2) == "OK" ? Status.Ok : Status.Erro;

            // The message is the 40 characters starting at 8, trimmed by LimparEspacos. A line
            // shorter than 48 characters makes Substring throw, so the message is left empty.
            try { MensagemRetorno = linha0.Substring(8, 40).LimparEspacos(); }
            catch (Exception) { MensagemRetorno = string.Empty; }
        }

        public void ComArquivo(IArquivoPbm arquivo) { Arquivo = arquivo; }
    }
}
