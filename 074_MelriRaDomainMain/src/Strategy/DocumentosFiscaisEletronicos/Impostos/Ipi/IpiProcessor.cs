/*
 * Builds the IPI facade of a fiscal document from an IIPI. AdicionarEstrategias offers the object
 * to each candidate strategy, and each one returns null unless its type check matches.
 * ObterResultado combines the enquadramento code with at most one taxed and one non-taxed
 * sub-facade.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Ipi
{
    public class IpiProcessor : Processor<IIPI, IIPIFacade, IDocumentoFiscalCoreFacade>
    {

        /// <summary>
        /// Kept because ObterResultado needs CodigoEnquadramentoIPI, which none of the strategies
        /// read.
        /// </summary>
        private readonly IIPI _ipi;

        public IpiProcessor(IIPI ipi) : base(ipi)
        {
            _ipi = ipi;
        }

        protected override void AdicionarEstrategias(IIPI pis)
        {
            Adicionar(new IPITRIBStrategy<IPITributado>(pis).Instanciar());
            Adicionar(new IPITRIBStrategy<IPITributadoDigitado>(pis).Instanciar());

            Adicionar(new IPITRIBUnidadeStrategy<IPITributadoPorUnidade>(pis).Instanciar());
            Adicionar(new IPITRIBUnidadeStrategy<IPITributadoPorUnidadeDigitado>(pis).Instanciar());

            Adicionar(new IPINTStrategy<IPINaoTributado>(pis).Instanciar());
        }


        protected override IIPIFacade ObterResultado()
        {
            // OfType drops null entries, so FirstOrDefault gives the first matching strategy or
            // null. When no group of that kind matched, ?. passes null to SetarIpiTrib or
            // SetarIpiNt.
            return FluentFactory<IPIFacadeFactory>.Init().SetarCodigoEnquadramentoIpi(_ipi.CodigoEnquadramentoIPI.Codigo)
                .SetarIpiTrib((Lista.OfType<IStrategy<IIPITribFacade>>().FirstOrDefault())?.Obter())
                .SetarIpiNt((Lista.OfType<IStrategy<IIPINTFacade>>().FirstOrDefault())?.Obter()).Criar();
        }

    }
}
