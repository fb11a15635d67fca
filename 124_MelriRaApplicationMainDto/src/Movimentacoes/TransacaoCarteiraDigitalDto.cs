/*
 * Holds one transaction's type, a TaxaDto, network, authorization code, a PessoaDto and three
 * payment identifiers. Every string starts empty and each object reference starts as its Null
 * subclass, so a fresh instance yields no null on read. TransacaoCarteiraDigitalDtoNull overrides
 * every getter with constants, and its KnownType entry lets DataContractSerializer handle it where
 * the base type is declared.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(TransacaoCarteiraDigitalDtoNull))]
    public class TransacaoCarteiraDigitalDto 
    {
        private string _tipo = string.Empty;
        public virtual string Tipo { get => _tipo; set => _tipo = value; }
        /// <summary>
        /// Starts as a TaxaDtoNull so a read before any assignment returns a placeholder rather
        /// than null.
        /// </summary>
        private TaxaDto taxaDto = new TaxaDtoNull();
        public virtual TaxaDto TaxaDto { get => taxaDto; set => taxaDto = value; }
        private string _rede = string.Empty;
        public virtual string Rede { get => _rede; set => _rede = value; }
        private string _codigoAutorizacaoTransacao = string.Empty;
        public virtual string CodigoAutorizacaoTransacao { get => _codigoAutorizacaoTransacao; set => _codigoAutorizacaoTransacao = value; }
        private PessoaDto _pessoa = new PessoaDtoNull();
        public virtual PessoaDto Pessoa { get => _pessoa; set => _pessoa = value; }

        /// <summary>
        /// These three fields follow the same empty-string default as the ones above; their
        /// properties sit below.
        /// </summary>
        private String _endToEndId = string.Empty;
        private String _pspPagador = string.Empty;
        private string _idPagamentoShipay = string.Empty;


        public virtual string EndToEndId { get => _endToEndId; set => _endToEndId = value; }
        public virtual string PspPagador { get => _pspPagador; set => _pspPagador = value; }
        public virtual string IdPagamentoShipay { get => _idPagamentoShipay; set => _idPagamentoShipay = value; }

    }

    /// <summary>
    /// Setters are inherited from the base, so a value assigned here lands in the base field but
    /// every overridden getter ignores it.
    /// </summary>
    public class TransacaoCarteiraDigitalDtoNull : TransacaoCarteiraDigitalDto
    {
        public override string Rede
        {
            get
            {
                return string.Empty;
            }
        }

        public override string CodigoAutorizacaoTransacao
        {
            get
            {
                return string.Empty;
            }
        }

        public override PessoaDto Pessoa
        {
            get
            {
                // Builds a new PessoaDtoNull on each read, so two reads are different references
                // and a reference-equality check between them is false; TaxaDto below behaves the
                // same.
                return new PessoaDtoNull();
            }
        }

        public override string Tipo
        {
            get
            {
                return string.Empty;
            }
        }

        public override TaxaDto TaxaDto
        {
            get
            {
                return new TaxaDtoNull();
            }
        }

        public override string EndToEndId
        {
            get
            {
                return String.Empty;
            }
        }

        public override string PspPagador
        {
            get
            {
                return String.Empty;
            }
        }

        public override string IdPagamentoShipay
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
