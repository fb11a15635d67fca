using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.Framework.Services.Dados;
using TalriBex.FrameworkAdmG4.Projections.Movimentacoes.Base;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class NotaFiscalVendaProjection
    {
        public static NotaFiscalEletronicaSaidaConversao CriarNotaFiscalVenda(this Movimentacao movimentacao)
        {
            NotaFiscalEletronicaSaidaConversao notaFiscalEletronicaSaidaConversao;
            // Without InformacaoExportacao the parameterless constructor is used, and no export
            // data reaches the object.
            if (movimentacao.InformacaoExportacao.IsNull())
            {
                notaFiscalEletronicaSaidaConversao = new NotaFiscalEletronicaSaidaConversao();
            }
            else
            {
                // The first argument is the Key of the first entry that InformacaoPadrao.Ufs holds
                // for the export's UfPais, so UfPais must be a value that Ufs can be indexed with.
                // The boarding and dispatch locations follow unchanged.
                notaFiscalEletronicaSaidaConversao = new NotaFiscalEletronicaSaidaConversao(
                    InformacaoPadrao.Ufs[movimentacao.InformacaoExportacao.UfPais].FirstOrDefault().Key,
                    movimentacao.InformacaoExportacao.LocalEmbarque,
                    movimentacao.InformacaoExportacao.LocalDespacho);
            }
            notaFiscalEletronicaSaidaConversao.ProjetarMovimentacao(movimentacao);
            notaFiscalEletronicaSaidaConversao.ProjetarNotaFiscal(movimentacao);
            notaFiscalEletronicaSaidaConversao.ProjetarDocumentoAuxiliar(movimentacao);
            notaFiscalEletronicaSaidaConversao.ProjetarDocumentoFiscal(movimentacao);
            notaFiscalEletronicaSaidaConversao.ProjetarDocumentoFiscalEletronico(movimentacao);
            return notaFiscalEletronicaSaidaConversao;
        }
    }
}
