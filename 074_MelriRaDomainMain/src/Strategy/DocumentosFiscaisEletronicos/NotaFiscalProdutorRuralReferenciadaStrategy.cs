/*
 * Builds the reference item for a referenced rural producer note. `Instanciar` returns null unless
 * the object is exactly `NotaFiscalProdutorRuralReferenciada`. `Obter` copies the note's
 * identifying fields into `NFrefItemFacadeFactory`, tagged with
 * `TipoMovimentacaoReferenciada.NotaFiscalProdutorRural`.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using System;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class NotaFiscalProdutorRuralReferenciadaStrategy :
        Strategy<NotaFiscalProdutorRuralReferenciada, INFrefItemFacade>
    {
        public NotaFiscalProdutorRuralReferenciadaStrategy(
            Object @class)
            : base(@class)
        {
        }

        public override IStrategy<INFrefItemFacade> Instanciar()
        {
            // Exact type matching means a subclass instance is also rejected, leaving it to no
            // other branch here.
            if (Class.IsNull() || !Class.IsExactlyObject<NotaFiscalProdutorRuralReferenciada>())
                return null;

            return base.Instanciar();
        }

        public override INFrefItemFacade Obter()
        {
            // Both CNPJ and CPF are passed as they stand; either may be empty depending on the
            // producer.
            return FluentFactory<NFrefItemFacadeFactory>.Init()
                .SetarCnpj(Class.Cnpj)
                .SetarCpf(Class.Cpf)
                .SetarIe(Class.Ie)
                .SetarNumero(Convert.ToInt32(Class.Numero))
                .SetarSerie(Class.Serie)
                .SetarModelo(Class.Modelo.Modelo)
                .SetarCodigoUf(Class.Uf.CodigoIbge)
                .SetarAnoMes(Convert.ToInt32(Class.AnoMes))
                .SetarTipoDocumentoReferenciado(TipoMovimentacaoReferenciada.NotaFiscalProdutorRural)
                .Criar();
        }
    }
}
