/*
 * Wraps a person record as waiter data for the restaurant panels. It keeps the id as a string, the
 * name, and the seller's commission and PIN when the person is a natural person with a seller
 * record. GarcomNenhum is the "none" entry.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Restaurantes.ViewModels.Paineis
{
    public class Garcom : BindableBase
    {
        public Garcom(MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa pessoa)
        {
            // When the person is missing, every property keeps its default: null strings and 0.
            if (pessoa.IsNull()) return;

            var id = pessoa.Id;
            PessoaReferencia = id.ToString();
            // If the conversion to Fisica or its Vendedor gives null, the commission falls back to
            // 0, but Pin on the later line stays null.
            PercentualComissao = pessoa.To<Fisica>()?.Vendedor?.PercentualComissao ?? 0;
            Nome = pessoa.Nome;
            Pin = pessoa.To<Fisica>()?.Vendedor?.Pin;
        }

        public string PessoaReferencia { get; protected set; }
        public decimal PercentualComissao { get; protected set; }
        public string Nome { get; protected set; }
        public string Pin { get; protected set; }
    }

    /// <summary>
    /// Passes null so the base constructor returns at once, then fills empty strings and the name
    /// "Nenhum" in place of nulls.
    /// </summary>
    public class GarcomNenhum : Garcom
    {
        public GarcomNenhum() : base(null)
        {
            PessoaReferencia = string.Empty;
            PercentualComissao = 0;
            Nome = "Nenhum";
            Pin = string.Empty;
        }
    }
}
