using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.Framework.Models.Movimentacoes.Objects.Pessoas;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.Framework.Models.Movimentacoes.Base
{
    /// <summary>
    /// A source movement as the converter reads it: header, items, totals, party and the converted
    /// installments it refers to. Every kind of document derives from it.
    /// </summary>
    public abstract class MovimentacaoConversao
    {
        /// <summary>
        /// The movement's type is its TipoMovimentacao number, its direction and situation come by
        /// name. The installments are the source's installment ids; without them the installments
        /// converted under the movement's own id are taken.
        /// </summary>
        public void SetarMovimentacao(int id, int numero, int tipoMovimentacao, string origemMovimento, DateTime dataHoraEmissao,
            int idUsuario, bool calculadoPeloSistema, string situacaoMovimentacao, IEnumerable<int> parcelas)
        {
            Id = id;
            Numero = numero;
            TipoMovimentacao = (TipoMovimentacao) tipoMovimentacao;
            OrigemMovimento = origemMovimento.StringToEnum<TipoOrigemMovimento>();
            DataHoraEmissao = dataHoraEmissao;
            NomeUsuario = InformacaoPropriedade.Usuarios[idUsuario].FirstOrDefault()?.NomeUsuario ?? InformacaoPadrao.UsuarioPadrao;
            CalculadoPeloSistema = calculadoPeloSistema;
            SituacaoMovimentacao = situacaoMovimentacao.StringToEnum<TipoSituacaoMovimentacao>();
            ParcelasReferencia = (parcelas ?? new[] { id })
                .SelectMany(parcela => InformacaoPropriedade.PagamentosRecebimentos[parcela])
                .Select(parcela => parcela.ObjectId)
                .Distinct()
                .ToList();
        }

        public void SetarItens(IEnumerable<Item> itens)
        {
            Itens = itens.ToList();
        }

        /// <summary>
        /// The document's total, with the discounts and expenses spread over its items.
        /// </summary>
        public void SetarTotais(decimal total)
        {
            Total = Math.Round(total, 2);
            TotalDescontoAplicado = Itens.Sum(i => i.DescontoProporcional);
            TotalOutrasDespesas = Itens.Sum(i => i.OutrasDespesasProporcional);
        }

        public void SetarPessoaSemHistorico(int idPessoa)
        {
            Pessoa = new PessoaHistorico(idPessoa);
        }

        /// <summary>
        /// The party as it stood at the movement; its classification and indicators come by name.
        /// </summary>
        public void SetarPessoaHistorico(int idPessoa, string nome, string documento, string rg, string ie, string suframa,
            string classificacao, string indicadorOperacaoConsumidorFinal, string indicadorIeDestinatario, string telefonePrincipal,
            string emailPrincipal, string numero, string logradouro, string bairro, string cep, string complemento,
            string codigoPostal, int codigoIbgeMunicipio, int codigoBacenPais, bool emitente)
        {
            Pessoa = new PessoaHistorico(idPessoa, nome, documento, rg, ie, suframa, classificacao.StringToEnum<TipoClassificacao>(),
                indicadorOperacaoConsumidorFinal.StringToEnum<TipoIndicadorOperacaoConsumidorFinal>(),
                indicadorIeDestinatario.StringToEnum<TipoIndicadorIeDestinatario>(), telefonePrincipal, emailPrincipal, emitente);
            Pessoa.SetarEnderecoHistorico(numero, logradouro, bairro, cep, complemento, codigoPostal, codigoIbgeMunicipio, codigoBacenPais);
        }

        public int Id { get; private set; }
        public int Numero { get; private set; }
        public TipoMovimentacao TipoMovimentacao { get; private set; }
        public TipoOrigemMovimento OrigemMovimento { get; private set; }
        public DateTime DataHoraEmissao { get; private set; }
        public string NomeUsuario { get; private set; }
        public bool CalculadoPeloSistema { get; private set; }
        public TipoSituacaoMovimentacao SituacaoMovimentacao { get; private set; }
        public IList<string> ParcelasReferencia { get; private set; } = new List<string>();
        public IList<Item> Itens { get; private set; } = new List<Item>();
        public decimal Total { get; private set; }
        public decimal TotalDescontoAplicado { get; private set; }
        public decimal TotalOutrasDespesas { get; private set; }
        public PessoaHistorico Pessoa { get; private set; } = new PessoaHistoricoNull();
    }
}
