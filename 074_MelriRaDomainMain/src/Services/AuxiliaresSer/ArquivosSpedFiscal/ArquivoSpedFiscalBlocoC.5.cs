/*
 * Decides whether a C100 document record is emitted under the configured C100/C170 mode, and fills
 * child records of a C170 item: one C171 per fuel tank of an incoming fuel item, and C175 entries
 * built from a service item's description. The helpers add to the collections of the C170 passed
 * in. That C170 must already carry its Guid, GuidNota and CstPis before C175 entries are built,
 * because they are copied from it. All members are static and share no state.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces.IBaseCrossCutting;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Caching;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Exceptions;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Helpers;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Utils;
using MelriRa.Infrastructure.Crosscutting.Services;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.ItensSpedFiscal.BlocoC;
using MoreLinq;
using System;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBlocoC
    {
        private static bool GerarRegistroC100(IRegistroC100 registroC100, IRegistroC170 registroC170, ConfiguraArquivosSped configuraArquivosSped)
        {
            // The mode alone decides the result. Any mode not listed below yields false, so no
            // C100 is produced.
            switch (configuraArquivosSped.RegistroC100eC170)
            {
                case RegistroC100eC170.Todos:
                case RegistroC100eC170.TodosSemItens:
                    return true;
                // Worked case: an own-issued output document of model "01" with zero ICMS on the
                // item fails the first two tests and passes the third. It then returns true
                // because the model is neither 55 nor 65. The same document with model "55"
                // returns false.
                case RegistroC100eC170.ApenasComImpostos:
                    if (registroC100.IndicadorEmitente == EmitenteDoDocumentoFiscal.EmissaoPropria &&
                        registroC170.ValorIcms > 0)
                    {
                        return true;
                    }
                    // Third-party documents are kept regardless of ICMS unless they are
                    // complementary documents.
                    if (registroC100.IndicadorEmitente == EmitenteDoDocumentoFiscal.Terceiros &&
                        registroC100.CodigoSituacao != SituacaoDoDocumentoFiscal.DocumentoFiscalComplementar)
                    {
                        return true;
                    }
                    if (registroC100.IndicadorEmitente != EmitenteDoDocumentoFiscal.EmissaoPropria ||
                        registroC100.IndicadorOperacao != TipoDeOperacao.Saida)
                    {
                        return false;
                    }
                    return !HelperBool.In(registroC100.CodigoModelo, new[] { "55", "65" });
                default:
                    return false;
            }
        }

        private static void GetItensRegistroC171(IItemDocumentoFiscalEntradaCombustivel itemDocumentoFiscalEntradaCombustivel, IRegistroC170 registroC170)
        {
            foreach (var tanqueCombustivel in itemDocumentoFiscalEntradaCombustivel.TanquesCombustivel)
            {
                // Each C171 is created from its parent C170 and appended to that parent's list, so
                // running this twice for the same item duplicates the tank entries.
                IRegistroC171 registroC171 = new RegistroC171(registroC170);
                registroC171.NumeroTanque = tanqueCombustivel.Numero.ToString();
                registroC171.Quantidade = tanqueCombustivel.Quantidade;
                registroC170.RegistroC171.Add(registroC171);
            }
        }

        private static void GetItensRegistroC175(IItemDocumentoFiscalServico itemDocumentoFiscalServico, IRegistroC170 registroC170)
        {
            itemDocumentoFiscalServico.ToDo<IItemDocumentoFiscalServico>(discriminacaoServico =>
            {
	            // The credit analysis code is left null and the differential base and item values
	            // are zero. The PIS situation and note link are copied from the parent C170.
	            registroC170.RegistroC175.Add(new RegistroC175
	            {
		            GuidRegistroC170 = registroC170.Guid,
		            CodAnaliseCredito = null,
		            CstPis = registroC170.CstPis,
		            ValorBasePisDif = 0,
		            ValorItemDif = 0,
		            DescrCompl = discriminacaoServico.Discriminacao,
		            GuidNota = registroC170.GuidNota
	            });
            });
        }
    }
}
