/*
 * Converts the remittance/return file layout enum into the domain LayoutArquivoRemessaRetorno. It
 * does this by giving the enum's integer value to the fluent LayoutArquivoRemessaRetornoFactory.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Model.LayoutsArquivo;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos.LayoutsArquivo;
using MelriRa.Infrastructure.Crosscutting.Model;
using TalriBex.Framework.Models.Enums.PagamentosRecebimentos;

namespace TalriBex.Framework.Projections.PagamentosRecebimentos
{
    public static class LayoutArquivoRemessaRetornoProjection
    {
        public static LayoutArquivoRemessaRetorno Morfar(this TipoLayoutArquivoRemessaRetorno layoutArquivoRemessaRetorno)
        { 
            // Only the enum's numeric value reaches the factory, so the enum numbering decides
            // which layout is created.
            return FluentFactory<LayoutArquivoRemessaRetornoFactory>.Init().Criar((int)layoutArquivoRemessaRetorno);
        }
    }
}
