/*
 * Builds the COFINS facade for items taxed at a rate. Instanciar accepts the wrapped object only
 * if it is a TPISCOFINS whose CST is the basic-rate or differentiated-rate taxable operation, and
 * returns null otherwise. For an accepted object it loads the CST code, calculation base,
 * percentage and value into the factory. Obter then creates the facade from those values, so
 * Instanciar must run first.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Cofins
{
    public class COFINSAliqStrategy<TPISCOFINS> : Strategy<TPISCOFINS, MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal.ICOFINSAliqFacade>
        where TPISCOFINS : IGrupoPisCofinsAliq
        
    {
        private readonly COFINSAliqFacadeFactory facadeFactory = FluentFactory<COFINSAliqFacadeFactory>.Init();

        public COFINSAliqStrategy(object @class) : base(@class)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IStrategy<Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal.ICOFINSAliqFacade> Instanciar()
        {
            // Either failed test rejects the object: it is the wrong type, or its CST is neither
            // of the two rate-based ones.
            if (!Infrastructure.Crosscutting.Helper.HelperObject.Is<TPISCOFINS>(Class) ||
               (!Infrastructure.Crosscutting.Helper.HelperObject.Is<Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas.OperacaoTributavelComAliquotaBasica>(Class.CstPISCOFINS) &&
               !Infrastructure.Crosscutting.Helper.HelperObject.Is<Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas.OperacaoTributavelComAliquotaDiferenciada>(Class.CstPISCOFINS))) return null;
            // The setters chain on the single factory this instance holds, so the values stay
            // there until Obter reads them.
            facadeFactory.SetarCodigoCST(Class.CstPISCOFINS.Codigo).SetarValorBaseCalculo(Class.ValorBaseCalculo).SetarPercentual(Class.Percentual).SetarValor(Class.Valor);
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal.ICOFINSAliqFacade Obter()
        {
            return facadeFactory.Criar();
        }
    }
}
