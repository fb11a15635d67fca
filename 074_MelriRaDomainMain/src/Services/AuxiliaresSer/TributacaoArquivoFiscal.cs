using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer
{
    public static class TributacaoArquivoFiscal
    {
        #region Metodos Publicos

        //Identifica o códico da situação tributária atual do percentual informado
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int CodigoCstIcms(this IPercentual percentual)
        {
            // A null setup yields 90 instead of throwing, so items without an ICMS percentage
            // still get a code. A non-null percentage must have SituacaoTributaria set.
            return percentual == null ? 90 : percentual.SituacaoTributaria.Codigo;
        }

        //Identifica o códico da origem atual do percentual informado
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int CodigoOrigem(this IPercentual percentual)
        {
            // A null setup yields origin 0, matching the fallback for the CST above.
            return percentual == null ? 0 : percentual.OrigemMercadoria.Codigo;
        }
        #endregion

        #region IPI
        //Codigo do CST de IPI ao qual o objeto pertence
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int CodigoCstIpi(this IIPI ipi, bool saida)
        {
            // With no IPI setup, the code comes from TributacaoOutras and depends on whether the
            // movement is an exit (saida).
            return ipi == null ? TributacaoOutras.CstIpi(saida) : ipi.CstIPI.Codigo;
        }

        #endregion

        #region PIS/COFINS
        //Codigo do CST de PIS/COFINS ao qual o objeto pertence
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int CodigoCstPisCofins(this IPISCOFINS pisCofins, bool saida)
        {
            // With no PIS/COFINS setup, the fallback also depends on the saida flag, like IPI.
            return pisCofins == null ? TributacaoOutras.CstPisCofins(saida) : pisCofins.CstPISCOFINS.Codigo;
        }
        #endregion

        }
    }
