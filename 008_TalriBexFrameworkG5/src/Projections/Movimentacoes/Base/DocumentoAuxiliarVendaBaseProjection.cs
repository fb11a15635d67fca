/*
 * Fills a DocumentoAuxiliarVendaBaseConversao from a Movimentacao. It sets the priority and the
 * price table first, then the carrier and the salesperson from the fiscal document's person
 * history. Each helper takes the first history entry of its registration type. When no entry of
 * that type exists, the helper leaves the conversion unchanged. The calculation class is passed as
 * the enum name that ValidarClassificacaoPessoa.ValidaClassificacaoPessoa returns for the entry's
 * TipoCalculo.
 */
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.FrameworkG5.Projections.Pessoas.Validations;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Types;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.Base
{
    public static class DocumentoAuxiliarVendaBaseProjection
    {
        public static void ProjetarDocumentoAuxiliarVendaBase(this DocumentoAuxiliarVendaBaseConversao documentoAuxiliarVendaBaseConversao, Movimentacao movimentacao)
        {
            var movimentacaoDavOs = movimentacao.MovimentacaoDavOs;

            // Without a MovimentacaoDavOs the priority is the name of Prioridade.Media. Without a
            // MovimentacaoTabelaPreco the price table id is 0.
            documentoAuxiliarVendaBaseConversao.SetarDocumentoAuxiliarVendaBase(movimentacaoDavOs?.TipoPrioridade.GetNameEnum() ?? Prioridade.Media.GetNameEnum(), movimentacao.MovimentacaoTabelaPreco?.TabelaPrecoId ?? 0);
            SetarDocumentoAuxiliarVendaBaseTransportadoraHistorico(documentoAuxiliarVendaBaseConversao, movimentacao.MovimentacaoDocumentoFiscal);
            SetarDocumentoAuxiliarVendaBaseVendedorHistorico(documentoAuxiliarVendaBaseConversao, movimentacao.MovimentacaoDocumentoFiscal);
        }

        private static void SetarDocumentoAuxiliarVendaBaseTransportadoraHistorico(DocumentoAuxiliarVendaBaseConversao documentoAuxiliarVendaBaseConversao, MovimentacaoDocumentoFiscal documentoFiscal)
        {
            // Only the first Transportadora entry is used, and any later ones are ignored.
            var transportadora = documentoFiscal.MovimentacoesPessoaHistorico.FirstOrDefault(p => p.Tipo is TipoCadastroDaPessoa.Transportadora);

            if(transportadora is null)
            {
                return;
            }

            var classeCalculo = ValidarClassificacaoPessoa.ValidaClassificacaoPessoa(transportadora.TipoCalculo).GetNameEnum();

            documentoAuxiliarVendaBaseConversao.SetarTransportadora(transportadora.IdPessoa, transportadora.Nome, classeCalculo);
        }

        private static void SetarDocumentoAuxiliarVendaBaseVendedorHistorico(DocumentoAuxiliarVendaBaseConversao documentoAuxiliarVendaBaseConversao, MovimentacaoDocumentoFiscal documentoFiscal)
        {
            // Funcionario entries are taken as the salesperson. As with the carrier, only the
            // first one counts.
            var vendedor = documentoFiscal.MovimentacoesPessoaHistorico.FirstOrDefault(p => p.Tipo is TipoCadastroDaPessoa.Funcionario);

            if (vendedor is null)
            {
                return;
            }

            var classeCalculo = ValidarClassificacaoPessoa.ValidaClassificacaoPessoa(vendedor.TipoCalculo).GetNameEnum();

            documentoAuxiliarVendaBaseConversao.SetarVendedor(vendedor.IdPessoa, vendedor.Nome, classeCalculo);
        }
    }
}
