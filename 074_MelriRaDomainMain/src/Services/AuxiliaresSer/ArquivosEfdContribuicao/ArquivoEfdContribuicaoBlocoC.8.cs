/*
 * Builds one C170 item record for Bloco C of the EFD-Contribuições file from a fiscal document
 * item and the movement it belongs to. The factory creates the record from the item. The method
 * then fills the PIS fields and then the COFINS fields, in the same way for each tax. Last, it
 * takes the stock indicator and CFOP from the item's fiscal operation and the nature code from a
 * purchase note.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC.Totalizadores;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsFOP;
using MoreLinq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{
    public partial class ArquivoEfdContribuicaoBlocoC
    {
        public IRegistroC170 Get(IItemDocumentoFiscal item, Movimentacao notaFiscal, ref bool tributadoIpi)
        {
            var registroC170 = Factory.Contabilidade.EfdContribuicao.GetRegistroC170(item);

            // The CST code depends on whether the movement is an outgoing one
            // (IMovimentacaoSaida), so the same PIS setup can yield different codes for a sale and
            // a purchase.
            registroC170.CST_PIS = TributacaoArquivoFiscal.CodigoCstPisCofins(item.PIS, HelperObject.Is<IMovimentacaoSaida>(notaFiscal));
            // Only the taxed and substitution-with-revenue-nature kinds set rate, value and base;
            // any other PIS kind leaves those fields as the factory set them.
            if (item.PIS is IPISCOFINSTributado)
            {
                registroC170.ALIQ_PIS = ((IPISCOFINSTributado) item.PIS).Percentual;
                registroC170.VL_PIS = ((IPISCOFINSTributado) item.PIS).Valor;
                registroC170.VL_BC_PIS = ((IPISCOFINSTributado) item.PIS).ValorBaseCalculo;
                // The quantity-based rate is cleared because this kind carries a percentage rate.
                registroC170.ALIQ_PIS_QUANT = null;
            }

            // This check is separate from the one above, so an object implementing both interfaces
            // ends with this block's values.
            if (item.PIS is IPISCOFINSSubstituicaoTributariaNaturezaReceita)
            {
                registroC170.VL_BC_PIS = ((IPISCOFINSSubstituicaoTributariaNaturezaReceita) item.PIS).ValorBaseCalculo;
                registroC170.ALIQ_PIS_QUANT = null;
                registroC170.ALIQ_PIS = ((IPISCOFINSSubstituicaoTributariaNaturezaReceita) item.PIS).Percentual;
                registroC170.VL_PIS = ((IPISCOFINSSubstituicaoTributariaNaturezaReceita) item.PIS).Valor;
            }

            // COFINS follows exactly the same steps as PIS, using its own fields.
            registroC170.CST_COFINS = TributacaoArquivoFiscal.CodigoCstPisCofins(item.COFINS, HelperObject.Is<IMovimentacaoSaida>(notaFiscal));
            if (item.COFINS is IPISCOFINSTributado)
            {
                registroC170.ALIQ_COFINS = ((IPISCOFINSTributado) item.COFINS).Percentual;
                registroC170.VL_COFINS = ((IPISCOFINSTributado) item.COFINS).Valor;
                registroC170.VL_BC_COFINS = ((IPISCOFINSTributado) item.COFINS).ValorBaseCalculo;
                registroC170.ALIQ_COFINS_QUANT = null;
            }

            if (item.COFINS is IPISCOFINSSubstituicaoTributariaNaturezaReceita)
            {
                registroC170.VL_BC_COFINS = ((IPISCOFINSSubstituicaoTributariaNaturezaReceita) item.COFINS).ValorBaseCalculo;
                registroC170.ALIQ_COFINS_QUANT = null;
                registroC170.ALIQ_COFINS = ((IPISCOFINSSubstituicaoTributariaNaturezaReceita) item.COFINS).Percentual;
                registroC170.VL_COFINS = ((IPISCOFINSSubstituicaoTributariaNaturezaReceita) item.COFINS).Valor;
            }

            HelperObject.ToDo<IItemDocumentoAuxiliar>(item, x =>
            {
                // An operation that moves stock maps to SomenteFiscal; any other maps to
                // SomenteControle.
                registroC170.IND_MOV = x.OperacaoFiscal.MovimentaEstoque ? MovimentoEstoque.SomenteFiscal : MovimentoEstoque.SomenteControle;
                registroC170.CFOP = x.OperacaoFiscal.Cfop.Codigo;
            });

            HelperObject.ToDo<NotaFiscalCompra>(notaFiscal, x =>
            {
                // The nature code comes from the purchase note's operation nature, converted with
                // ToStringOrEmpty.
                registroC170.COD_NAT = HelperObject.ToStringOrEmpty(x.NaturezaOperacao.Codigo);
            });

            return registroC170;
        }
    }
}
