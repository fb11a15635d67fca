/*
 * Builds a concrete MovimentacaoReferenciada from values supplied one at a time. Each Setar method
 * stores one value in a private field and returns the same factory, so calls can be chained in any
 * order. Criar must come last; it reads the fields as they are at that moment and picks the
 * subclass by _tipo. Fields never set keep their C# defaults. The fields also stay set after
 * Criar, so a reused factory carries earlier values into the next object.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas
{
    public class MovimentacaoReferenciadaFactory
    {
        /// <summary>
        /// Chooses the subclass in Criar; if SetarTipo is never called this holds the enum's
        /// default value.
        /// </summary>
        private TipoMovimentacao _tipo;
        private long _numero;
        private DateTime _dataHoraEmissao;
        private string _nomePessoa;
        private ObjectId _movimentacaoReferencia;
        /// <summary>
        /// Read only in the CupomFiscal case of Criar; every other type ignores it.
        /// </summary>
        private int _numeroEcf;
        private decimal _total;
        private string _municipioPessoa;
        private string _bairroPessoa;
 
        public virtual MovimentacaoReferenciadaFactory SetarTipo(TipoMovimentacao tipo)
        {
            _tipo = tipo;
            return this;
        }

        public virtual MovimentacaoReferenciadaFactory SetarNumero(long numero)
        {
            _numero = numero;
            return this;
        }

        public virtual MovimentacaoReferenciadaFactory SetarDataHoraEmissao(DateTime dataHoraEmissao)
        {
            _dataHoraEmissao = dataHoraEmissao;
            return this;
        }

        public virtual MovimentacaoReferenciadaFactory SetarNomePessoa(string nomePessoa)
        {
            _nomePessoa = nomePessoa;
            return this;
        }

        public virtual MovimentacaoReferenciadaFactory SetarMunicipioPessoa(string municipioPessoa)
        {
            _municipioPessoa = municipioPessoa;
            return this;
        }

        public virtual MovimentacaoReferenciadaFactory SetarBairroPessoa(string bairroPessoa)
        {
            _bairroPessoa = bairroPessoa;
            return this;
        }

        /// <summary>
        /// Takes the reference as text and converts it with ObjectId.TryParse. The returned bool is
        /// not checked, so a null or unparsable string raises no error here and the field keeps
        /// whatever TryParse writes out.
        /// </summary>
        public virtual MovimentacaoReferenciadaFactory SetarMovimentacaoReferencia(string movimentacaoReferencia)
        {
            ObjectId.TryParse(movimentacaoReferencia, out _movimentacaoReferencia);
            return this;
        }

        public virtual MovimentacaoReferenciadaFactory SetarNumeroEcf(int numeroEcf)
        {
            _numeroEcf = numeroEcf;
            return this;
        }

        public virtual MovimentacaoReferenciadaFactory SetarTotal(decimal total)
        {
            _total = total;
            return this;
        }

        /// <summary>
        /// Every case passes the same stored values in the same order. The last argument is the
        /// text HelperEnum.RetornarDescricaoCurta returns for _tipo, which the base class keeps as
        /// TipoMovimentacao, so the enum value itself is not stored on the object.
        /// </summary>
        public virtual MovimentacaoReferenciada Criar()
        {
            switch (_tipo)
            {
                case TipoMovimentacao.RegistroVenda:
                    // Example: after SetarTipo(RegistroVenda).SetarNumero(15).SetarTotal(30m),
                    // Criar returns a RegistroVendaReferenciado with Numero 15, Total 30,
                    // DataHoraEmissao DateTime.MinValue and null person strings.
                    return new RegistroVendaReferenciado(_numero, _dataHoraEmissao, _nomePessoa, _municipioPessoa, _bairroPessoa, _movimentacaoReferencia, _total, HelperEnum.RetornarDescricaoCurta(_tipo));

                case TipoMovimentacao.PreVenda:
                    return new PreVendaReferenciada(_numero, _dataHoraEmissao, _nomePessoa, _municipioPessoa, _bairroPessoa, _movimentacaoReferencia, _total, HelperEnum.RetornarDescricaoCurta(_tipo));

                case TipoMovimentacao.DocumentoAuxiliarVenda:
                    return new DocumentoAuxiliarVendaReferenciado(_numero, _dataHoraEmissao, _nomePessoa, _municipioPessoa, _bairroPessoa, _movimentacaoReferencia, _total, HelperEnum.RetornarDescricaoCurta(_tipo));
      
                case TipoMovimentacao.DocumentoAuxiliarVendaOrdemServico:
                    return new DocumentoAuxiliarVendaOrdemServicoReferenciado(_numero, _dataHoraEmissao, _nomePessoa, _municipioPessoa, _bairroPessoa, _movimentacaoReferencia, _total, HelperEnum.RetornarDescricaoCurta(_tipo));

                case TipoMovimentacao.DocumentoAuxiliarVendaDelivery:
                    return new DocumentoAuxiliarVendaDeliveryReferenciado(_numero, _dataHoraEmissao, _nomePessoa, _municipioPessoa, _bairroPessoa, _movimentacaoReferencia, _total, HelperEnum.RetornarDescricaoCurta(_tipo));

                case TipoMovimentacao.Orcamento:
                    return new OrcamentoReferenciado(_numero, _dataHoraEmissao, _nomePessoa, _municipioPessoa, _bairroPessoa, _movimentacaoReferencia, _total, HelperEnum.RetornarDescricaoCurta(_tipo));

                case TipoMovimentacao.NotaFiscalManual:
                    return new NotaFiscalManualReferenciado(_numero, _dataHoraEmissao, _nomePessoa, _municipioPessoa, _bairroPessoa, _movimentacaoReferencia, _total, HelperEnum.RetornarDescricaoCurta(_tipo));

                // The only case with an extra argument: _numeroEcf goes between the reference and
                // the total.
                case TipoMovimentacao.CupomFiscal:
                    return new CupomFiscalReferenciado(_numero, _dataHoraEmissao, _nomePessoa, _municipioPessoa, _bairroPessoa, _movimentacaoReferencia, _numeroEcf, _total, HelperEnum.RetornarDescricaoCurta(_tipo));
                
                case TipoMovimentacao.CupomFiscalEletronico:
                    return new CupomFiscalEletronicoReferenciado(_numero, _dataHoraEmissao, _nomePessoa, _municipioPessoa, _bairroPessoa, _movimentacaoReferencia, _total, HelperEnum.RetornarDescricaoCurta(_tipo));

                case TipoMovimentacao.NotaFiscalConsumidorEletronica:
                    return new NotaFiscalConsumidorEletronica(_numero, _dataHoraEmissao, _nomePessoa, _municipioPessoa, _bairroPessoa, _movimentacaoReferencia, _total, HelperEnum.RetornarDescricaoCurta(_tipo));

                case TipoMovimentacao.NotaFiscalEletronicaEntrada:
                    return new NotaFiscalEletronicaEntradaReferenciada(_numero, _dataHoraEmissao, _nomePessoa, _municipioPessoa, _bairroPessoa, _movimentacaoReferencia, _total, HelperEnum.RetornarDescricaoCurta(_tipo));

                case TipoMovimentacao.NotaFiscalEletronicaSaida:
                    return new NotaFiscalEletronicaSaidaReferenciada(_numero, _dataHoraEmissao, _nomePessoa, _municipioPessoa, _bairroPessoa, _movimentacaoReferencia, _total, HelperEnum.RetornarDescricaoCurta(_tipo));

                case TipoMovimentacao.NotaFiscalCompraEletronica:
                    return new NotaFiscalCompraReferenciada(_numero, _dataHoraEmissao, _nomePessoa, _municipioPessoa, _bairroPessoa, _movimentacaoReferencia, _total, HelperEnum.RetornarDescricaoCurta(_tipo));

                case TipoMovimentacao.PedidoCompra:
                    return new PedidoCompraReferenciado(_numero, _dataHoraEmissao, _nomePessoa, _municipioPessoa, _bairroPessoa, _movimentacaoReferencia, _total, HelperEnum.RetornarDescricaoCurta(_tipo));

                // A type with no case, including an unset default value that has none, throws a
                // plain Exception instead of returning null, so callers never get a partly built
                // object.
                default:
                    throw new Exception("Movimentação referenciada não definida");
            }
        }
    }
}
