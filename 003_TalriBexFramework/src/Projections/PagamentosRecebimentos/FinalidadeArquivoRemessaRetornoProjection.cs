/*
 * Maps the remittance/return file purpose enum to the domain FinalidadeArquivoRemessaRetorno. It
 * does this by handing the enum's integer value to the fluent factory.
 */
using TalriBex.Framework.Models.Enums.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas.FinalidadesArquivo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadeArquivo;

namespace TalriBex.Framework.Projections.PagamentosRecebimentos
{
    public static class FinalidadeArquivoRemessaRetornoProjection
    {
        public static FinalidadeArquivoRemessaRetorno Morfar(this TipoFinalidadeArquivoRemesseRetorno finalidadeArquivoRemesseRetorno)
        { 
            // The factory receives the enum's underlying number, so renumbering enum members
            // changes which purpose is created.
            return FluentFactory<FinalidadeArquivoRemessaRetornoFactory>.Init().Criar((int)finalidadeArquivoRemesseRetorno);
        }
    }
}
