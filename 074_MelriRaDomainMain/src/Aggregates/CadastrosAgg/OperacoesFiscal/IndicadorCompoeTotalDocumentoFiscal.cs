/*
 * Each subclass of the abstract indicator fixes one integer Codigo, 1 for composing the fiscal
 * document total and 0 for not, so callers read the code through the base type.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal
{
    public class CompoeTotalDocumentoFiscal : IndicadorCompoeTotalDocumentoFiscal
    {
        public override int Codigo
        {
            get { return 1; }
        }
    }

    public class NaoCompoeTotalDocumentoFiscal : IndicadorCompoeTotalDocumentoFiscal
    {
        public override int Codigo
        {
            get { return 0; }
        }
    }

    public abstract class IndicadorCompoeTotalDocumentoFiscal
    {
        public abstract int Codigo { get; }
    }
}
