/*
 * Supplies the catalog of ArquivoFiscalCatalogoItem entries through one query method.
 */
using System.Collections.Generic;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IArquivoFiscalCatalogoService
    {
        IEnumerable<ArquivoFiscalCatalogoItem> ObterItens();
    }
}
