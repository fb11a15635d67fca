/*
 * Boolean setting for showing the receipt signature and date on every printed page; the
 * parameterless constructor leaves it false, and Boleano holds the value and label.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ExibirAssinaturaDataRecebimentoTodasPaginas : Boleano
    {
        public ExibirAssinaturaDataRecebimentoTodasPaginas(bool valor)
            : base(valor, "Exibir a assinatura e a data de recebimento em todas as páginas")
        { }

        public ExibirAssinaturaDataRecebimentoTodasPaginas()
            : this(false)
        { }
    }
}
