/*
 * Prefixes the inherited formatted document with "CPF: " or "CNPJ: ", chosen by the inherited
 * IsCpf flag.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico
{
    public class ConsumidorHistorico : PessoaHistorico
    {
        public override String DocumentoFormatado => IsCpf ? "CPF: " + CpfCnpjFormatado : "CNPJ: " + CpfCnpjFormatado;

        public ConsumidorHistorico()
            : base()
        {
        }
    }
}
