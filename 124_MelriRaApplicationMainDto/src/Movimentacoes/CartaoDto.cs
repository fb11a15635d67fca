/*
 * Describes a card payment: fee, network, authorization code, cardholder and card type, plus a
 * null-object subclass that returns fixed defaults. The object fields start as TaxaDtoNull and
 * PessoaDtoNull and TipoCartao starts as Credito, so an unset card reads like the null card.
 * KnownType lets a DataContractSerializer accept CartaoDtoNull where CartaoDto is declared.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(CartaoDtoNull))]
    public class CartaoDto
    {
        private TaxaDto _taxaDto = new TaxaDtoNull();
        public virtual TaxaDto TaxaDto
        {
            get => _taxaDto;
            set => _taxaDto = value;
        }

        private string _rede = string.Empty;
        public virtual string Rede
        {
            get => _rede;
            set => _rede = value;
        }

        private string _codigoAutorizacaoTransacao = string.Empty;
        public virtual string CodigoAutorizacaoTransacao
        {
            get => _codigoAutorizacaoTransacao;
            set => _codigoAutorizacaoTransacao = value;
        }

        private PessoaDto _pessoa = new PessoaDtoNull();
        public virtual PessoaDto Pessoa
        {
            get => _pessoa;
            set => _pessoa = value;
        }

        public virtual TipoCartao TipoCartao { get; set; } = TipoCartao.Credito;
    }

    public class CartaoDtoNull: CartaoDto
    {
        public override TipoCartao TipoCartao => TipoCartao.Credito;

        public override string Rede => string.Empty;

        public override string CodigoAutorizacaoTransacao => string.Empty;

        /// <summary>
        /// Each read builds a new PessoaDtoNull, and TaxaDto below does the same, so changes made
        /// to a returned object are lost on the next read.
        /// </summary>
        public override PessoaDto Pessoa => new PessoaDtoNull();

        public override TaxaDto TaxaDto => new TaxaDtoNull();
    }
}
