/*
 * Supplies Prt records for an electronic fiscal coupon through a shared instance created on first
 * use. Build takes no input and always returns an empty sequence, so callers never get any Prt
 * records from it.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscaisEletronicos;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.CuponsFiscaisEletronicos
{
    public class ProcessorReferenciadoCupomFiscalEletronicoBuilder
    {
        private static ProcessorReferenciadoCupomFiscalEletronicoBuilder _instance;

        public static ProcessorReferenciadoCupomFiscalEletronicoBuilder GetInstance() => _instance ?? (_instance = new ProcessorReferenciadoCupomFiscalEletronicoBuilder());

        public virtual IEnumerable<Prt> Build()
        {
            return Enumerable.Empty<Prt>();
        }
    }
}
