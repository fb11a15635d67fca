/*
 * Synchronously supplies a sequence of RelatorioCatalogoItem entries for a report catalogue.
 */
using System.Collections.Generic;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IRelatorioCatalogoService
    {
        IEnumerable<RelatorioCatalogoItem> ObterRelatorios();
    }
}
