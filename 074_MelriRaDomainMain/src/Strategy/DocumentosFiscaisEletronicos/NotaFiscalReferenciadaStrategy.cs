/*
 * Maps a referenced nota fiscal to a referenced-document item facade. Instanciar accepts only a
 * non-null object that passes the exact-type check for NotaFiscalReferenciada and hands everything
 * else to the base class. Obter copies CNPJ, number, series, model, UF IBGE code and year-month
 * into a new factory and marks the reference as the company's own movement.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class NotaFiscalReferenciadaStrategy : Strategy<NotaFiscalReferenciada, INFrefItemFacade>
    {
        public NotaFiscalReferenciadaStrategy(object @class) : base(@class)
        {
        }

        public NotaFiscalReferenciadaStrategy()
        {
        }

        public override IStrategy<INFrefItemFacade> Instanciar()
        {
            // Null, or an object that fails the exact-type check, gives null, so the caller gets
            // no strategy for that reference.
            if (HelperObject.IsNull(base.Class) || !HelperObject.IsExactlyObject<NotaFiscalReferenciada>(base.Class))
                return null;

            return base.Instanciar();
        }

        public override INFrefItemFacade Obter()
        {
            // A new factory is made on every call. Numero and AnoMes go through Convert.ToInt32,
            // which throws when a value can't be converted or is out of Int32 range. Modelo and Uf
            // are dereferenced to reach their inner values, and the document type is always
            // MovimentacaoPropria, whatever the source data.
            return FluentFactory<NFrefItemFacadeFactory>.Init().SetarCnpj(base.Class.Cnpj)
                                                .SetarNumero(Convert.ToInt32(base.Class.Numero))
                                                .SetarSerie(base.Class.Serie)
                                                .SetarModelo(base.Class.Modelo.Modelo)
                                                .SetarCodigoUf(base.Class.Uf.CodigoIbge)
                                                .SetarAnoMes(Convert.ToInt32(base.Class.AnoMes))
                                                .SetarTipoDocumentoReferenciado(TipoMovimentacaoReferenciada.MovimentacaoPropria)
                                                .Criar();
        }
    }
}
