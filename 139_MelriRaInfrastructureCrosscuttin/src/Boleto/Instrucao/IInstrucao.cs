/*
 * Describes one boleto instruction tied to an IBanco, with a numeric code, a text, a day count, a
 * read-only protest flag and a validation hook.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    public interface IInstrucao
    {
        void Valida();

        IBanco Banco { get; set; }

        int Codigo { get; set; }

        string Descricao { get; set; }

        int QuantidadeDias { get; set; }

        bool IsInstrucaoProtesto { get; }
    }
}
