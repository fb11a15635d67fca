/*
 * Read-only view exposing a network description and Taxa, ValorTaxa and Valor, the
 * EspeciePagamento, two ObjectId references with a document-holder name, and boolean card and
 * digital-wallet flags.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos
{
    using CadastrosAgg.Pessoas.Juridicas;
    using Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
    using MongoDB.Bson;

    public interface IParcelaRecebimentoTaxa
    {
        string DescricaoRede { get; }

        Taxa TaxaRede { get; }

        decimal ValorTaxa { get; }

        ObjectId PessoaDocumentoFiscalReferencia { get; }

        ObjectId PessoaReferencia { get; }

        string PessoaDocumentoFiscalNome { get; }

        decimal Valor { get; }

        EspeciePagamento EspeciePagamento { get; }

        /// <summary>
        /// Declared as a string property despite its verb-like name, so implementers supply it as a
        /// getter.
        /// </summary>
        string ObterEspecieTipoCartao { get; }

        bool IsCarteiraDigital { get; }

        bool IsCartao { get; }
    }
}
