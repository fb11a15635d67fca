/*
 * Holds a payment's identifiers, card data, amount, instalment count, a PessoaDto and a TaxaDto.
 * From IsCarteiraDigital, Debito and Rede it derives a numeric CodigoSat and a DescricaoDanfe
 * text. Pessoa and Taxa start as null-object instances, so chained reads on a fresh instance do
 * not hit null. PagamentoTransacaoDtoNull overrides the virtual members with fixed defaults.
 */
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(PagamentoTransacaoDtoNull))]
    public class PagamentoTransacaoDto
    {
        private string nsu = string.Empty;

        public virtual string Nsu
        {
            get { return this.nsu; }
            set { this.nsu = value; }
        }

        private string codigoAutorizacaoTransacao = string.Empty;

        public virtual string CodigoAutorizacaoTransacao
        {
            get { return this.codigoAutorizacaoTransacao; }
            set { this.codigoAutorizacaoTransacao = value; }
        }

        private string endToEndId = string.Empty;

        public virtual string EndToEndId
        {
            get { return this.endToEndId; }
            set { this.endToEndId = value; }
        }

        private string numeroCartao = string.Empty;

        public virtual string NumeroCartao
        {
            get { return this.numeroCartao; }
            set { this.numeroCartao = value; }
        }

        private string rede = string.Empty;

        public virtual string Rede
        {
            get { return this.rede; }
            set { this.rede = value; }
        }

        public virtual bool Debito { get; set; }

        public virtual decimal Valor { get; set; }

        public virtual int NumeroParcelas { get; set; }

        private PessoaDto pessoa = new PessoaDtoNull();

        public virtual PessoaDto Pessoa
        {
            get { return this.pessoa; }
            set { this.pessoa = value; }
        }

        private TaxaDto taxa = new TaxaDtoNull();

        public virtual TaxaDto Taxa
        {
            get { return this.taxa; }
            set { this.taxa = value; }
        }

        public virtual bool IsCarteiraDigital { get; set; }

        /// <summary>
        /// The digital wallet check comes first: IsCarteiraDigital true gives 99 whatever Debito
        /// is. Otherwise Debito true gives 4 and false gives 3.
        /// </summary>
        public virtual int CodigoSat
        {
            get
            {
                if (this.IsCarteiraDigital)
                    return 99;

                return this.Debito ? 4 : 3;
            }
        }

        /// <summary>
        /// Not virtual, so it is computed from whatever the overridden getters return. On a
        /// PagamentoTransacaoDtoNull it therefore yields "Cartao de credito".
        /// </summary>
        public string DescricaoDanfe
        {
            get
            {
                if (this.IsCarteiraDigital)
                {
                    // Case-insensitive substring match on Rede: "Rede Pix" lowercases to "rede
                    // pix" and matches. A null Rede makes the ?. chain null, and ?? turns that
                    // into false, giving "Carteira digital".
                    if (this.Rede?.ToLower().Contains("pix") ?? false)
                        return "PagInst(PIX)Dinâmico";
                    else
                        return "Carteira digital";
                }
                else
                    return this.Debito ? "Cartao de debito" : "Cartao de credito";
            }
        }
    }
}
