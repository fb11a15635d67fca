/*
 * Holds the party recorded on a fiscal document: id, cadastro type, Nome, TipoCalculo and
 * DiaAcerto, plus lists of documents, addresses, phones, emails and vehicles stored for that
 * document. Each list is null until assigned; phone and vehicle rows point back through
 * MovimentacaoPessoaHistoricoId.
 */
using System.Collections.Generic;
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoPessoaHistorico
    {
        public int Id { get; set; }
        public int IdPessoa { get; set; }
        public TipoCadastroDaPessoa Tipo { get; set; }
        public string Nome { get; set; }
        public TipoCalculo TipoCalculo { get; set; }
        public int DiaAcerto { get; set; }
        public IList<MovimentacaoDocumentoHistorico> MovimentacoesDocumentosHistorico { get; set; }
        public IList<MovimentacaoEnderecoHistorico> MovimentacoesEnderecosHistorico { get; set; }
        public IList<MovimentacaoTelefoneHistorico> MovimentacoesTelefonesHistorico { get; set; }
        public IList<MovimentacaoEmailHistorico> MovimentacoesEmailsHistorico { get; set; }
        public IList<MovimentacaoVeiculoHistorico> MovimentacoesVeiculosHistorico { get; set; }
        public int MovimentacaoDocumentoFiscalId { get; set; }
    }
}
