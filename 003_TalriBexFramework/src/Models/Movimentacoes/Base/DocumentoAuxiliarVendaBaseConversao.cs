/*
 * Adds sales fields to the forecast conversion: priority, price table, carrier and salesperson.
 * TabelaPreco, Transportadora and Vendedor start as null objects (TabelaPrecoNull,
 * PessoaHistoricoNull) rather than null. A zero price table id leaves its default in place. A
 * carrier or salesperson id of zero or less does the same for that person. Each setter is
 * independent, so they can be called in any order, and a later valid call replaces the earlier
 * value.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.Framework.Models.Movimentacoes.Objects.Pessoas;
using TalriBex.Framework.Models.Movimentacoes.Objects.TabelasPrecos;
using TalriBex.Framework.Services.Dados;
using System.Linq;

namespace TalriBex.Framework.Models.Movimentacoes.Base
{
    public abstract class DocumentoAuxiliarVendaBaseConversao : DocumentoAuxiliarPrevisaoConversao
    {
        public void SetarDocumentoAuxiliarVendaBase(string prioridade, int idTabelaPreco)
        {
            Prioridade = prioridade.StringToEnum<TipoPrioridade>();
            SetarTabelaPreco(idTabelaPreco);
        }

        private void SetarTabelaPreco(int idTabelaPreco)
        {
            if (idTabelaPreco == 0) { return; }

            // Wraps the single price table found under this id in
            // InformacaoPropriedade.TabelasPrecos. SingleOrDefault throws if more than one entry
            // matches.
            TabelaPreco = new TabelaPreco(InformacaoPropriedade.TabelasPrecos[idTabelaPreco].SingleOrDefault());
        }

        public void SetarTransportadora(int idTransportadora, string nome, string classificacao)
        {
            if (idTransportadora > 0)
            {
                // The classification string is converted to TipoClassificacao before the history
                // record is built.
                Transportadora = new PessoaHistorico(idTransportadora, nome, classificacao.StringToEnum<TipoClassificacao>());
            }
        }

        public void SetarVendedor(int idVendedor, string nome, string classificacao)
        {
            if (idVendedor > 0)
            {
                Vendedor = new PessoaHistorico(idVendedor, nome, classificacao.StringToEnum<TipoClassificacao>());
            }
        }

        public TipoPrioridade Prioridade { get; private set; }
        public TabelaPreco TabelaPreco { get; private set; } = new TabelaPrecoNull();
        public PessoaHistorico Transportadora { get; private set; } = new PessoaHistoricoNull();
        public PessoaHistorico Vendedor { get; private set; } = new PessoaHistoricoNull();
    }
}
