/*
 * Builds Inventario objects for a company reference: GerarArquivoInventario returns one from the
 * parameters, while GerarArquivosInventario returns a list for a sequence of dates.
 */
using System;
using System.Collections.Generic;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario
{
    public interface IInventarioService
    {
        Inventario GerarArquivoInventario(ParametrosArquivoInventario parametros, ObjectId empresaReferencia);
        IList<Inventario> GerarArquivosInventario(ParametrosArquivoInventario parametros, ObjectId empresaReferencia, IEnumerable<DateTime> datas);
    }
}
