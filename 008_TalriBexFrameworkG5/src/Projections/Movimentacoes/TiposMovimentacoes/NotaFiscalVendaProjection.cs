/*
 * Builds a NotaFiscalEletronicaSaidaConversao for a sale. Whether the fiscal document carries
 * export data decides which constructor is used. Five shared projections then fill the same object
 * in a fixed order, ending with the electronic document step.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using System.Linq;
using TalriBex.FrameworkG5.Projections.Movimentacoes.Base;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class NotaFiscalVendaProjection
    {
        public static NotaFiscalEletronicaSaidaConversao CriarNotaFiscalVenda(this Movimentacao movimentacao)
        {
            // MovimentacaoDocumentoFiscal must be non-null here. Only the export record beneath it
            // may be absent.
            var movimentacaoExportacao = movimentacao.MovimentacaoDocumentoFiscal.MovimentacaoExportacao;
            NotaFiscalEletronicaSaidaConversao notaFiscalEletronicaSaidaConversao;

            // With no export record, the parameterless constructor is used and no exit state or
            // export and dispatch places are set.
            if (movimentacaoExportacao.IsNull())
            {
                notaFiscalEletronicaSaidaConversao = new NotaFiscalEletronicaSaidaConversao();
            }
            else
            {
                // UfSaidaPais is the key into InformacaoPadrao.Ufs, and the Key of the first entry
                // found for it becomes the code handed to the constructor with the export and
                // dispatch descriptions.
                var codigoUfSaidaPais = InformacaoPadrao.Ufs[movimentacaoExportacao.UfSaidaPais].FirstOrDefault().Key;
                notaFiscalEletronicaSaidaConversao = new NotaFiscalEletronicaSaidaConversao(codigoUfSaidaPais, movimentacaoExportacao.DescricaoLocalExportacao, movimentacaoExportacao.DescricaoLocalDespacho);
            }

            MovimentacaoBaseProjection.ProjetarMovimentacao(notaFiscalEletronicaSaidaConversao, movimentacao);
            NotaFiscalProjection.ProjetarNotaFiscal(notaFiscalEletronicaSaidaConversao, movimentacao);
            DocumentoAuxiliarProjection.ProjetarDocumentoAuxiliar(notaFiscalEletronicaSaidaConversao, movimentacao);
            DocumentoFiscalProjection.ProjetarDocumentoFiscal(notaFiscalEletronicaSaidaConversao, movimentacao);
            DocumentoFiscalEletronicoProjection.ProjetarDocumentoFiscalEletronico(notaFiscalEletronicaSaidaConversao, movimentacao);

            return notaFiscalEletronicaSaidaConversao;
        }
    }
}
