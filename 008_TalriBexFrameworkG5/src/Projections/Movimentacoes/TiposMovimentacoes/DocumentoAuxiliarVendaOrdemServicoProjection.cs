/*
 * Builds a DocumentoAuxiliarVendaOrdemServicoConversao from a Movimentacao. It runs the same four
 * base projections as a plain DAV, then adds the service-order data: the received date and the
 * attendance type name. It also adds one entry per object and, when the fiscal document's person
 * history has one, the technician.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkG5.Projections.Movimentacoes.Base;
using TalriBex.FrameworkG5.Projections.Pessoas.Validations;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Types;
using System.Linq;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class DocumentoAuxiliarVendaOrdemServicoProjection
    {
        public static DocumentoAuxiliarVendaOrdemServicoConversao CriarDavOs(this Movimentacao movimentacao)
        {
            var movimentacaoDavOs = movimentacao.MovimentacaoDavOs;
            var documentoAuxiliarVendaOrdemServicoConversao = new DocumentoAuxiliarVendaOrdemServicoConversao();
            documentoAuxiliarVendaOrdemServicoConversao.ProjetarMovimentacao(movimentacao);
            documentoAuxiliarVendaOrdemServicoConversao.ProjetarDocumentoAuxiliar(movimentacao);
            documentoAuxiliarVendaOrdemServicoConversao.ProjetarDocumentoAuxiliarPrevisao(movimentacao);
            documentoAuxiliarVendaOrdemServicoConversao.ProjetarDocumentoAuxiliarVendaBase(movimentacao);

            // MovimentacaoDavOs must be set; TipoAtendimento is stored as its enum name through
            // GetNameEnum.
            documentoAuxiliarVendaOrdemServicoConversao.SetarDocumentoAuxiliarVendaOrdemServico(
                movimentacaoDavOs.DataHoraRecebimento,
                movimentacaoDavOs.TipoAtendimento.GetNameEnum());
            foreach (var objeto in movimentacao.MovimentacoesObjetos)
            {
                // A missing DataFinalGarantia falls back to the movement's emission date, so every
                // object gets a date; objects are added in enumeration order.
                documentoAuxiliarVendaOrdemServicoConversao.AdicionarObjeto(
                    objeto.DataFinalGarantia ?? movimentacao.DataHoraEmissao,
                    objeto.Defeito,
                    objeto.Diagnostico,
                    objeto.ObjetoId);
            }

            SetarDavOsTecnicoHistorico(documentoAuxiliarVendaOrdemServicoConversao, movimentacao.MovimentacaoDocumentoFiscal);

            return documentoAuxiliarVendaOrdemServicoConversao;
        }

        private static void SetarDavOsTecnicoHistorico(
            DocumentoAuxiliarVendaOrdemServicoConversao documentoAuxiliarVendaOrdemServicoConversao,
            MovimentacaoDocumentoFiscal documentoFiscal)
        {
            // Only the first history entry of type TipoMecanico is used. Any later ones are
            // ignored, and with none the technician stays unset.
            var pessoaTecnico = documentoFiscal.MovimentacoesPessoaHistorico.FirstOrDefault(p => p.Tipo == TipoCadastroDaPessoa.TipoMecanico);
            if (pessoaTecnico == null)
            {
                return;
            }
            // The classification comes from the person's TipoCalculo as mapped by
            // ValidarClassificacaoPessoa, and is passed on as an enum name.
            var classificacaoTecnico = ValidarClassificacaoPessoa.ValidaClassificacaoPessoa(pessoaTecnico.TipoCalculo).GetNameEnum();
            documentoAuxiliarVendaOrdemServicoConversao.SetarTecnico(pessoaTecnico.IdPessoa, pessoaTecnico.Nome, classificacaoTecnico);
        }
    }
}
