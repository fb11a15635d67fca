/*
 * Mailing kinds, each pairing a fixed numeric code with a Portuguese description:
 * PorAnimaisAniversariantes uses 3 and PorSegmentacaoPessoa uses 4.
 */
namespace Otus.Modulo.RelacionamentoClientes.ViewModels.MalaDireta
{
    public class PorAnimaisAniversariantes : Tipo
    {
        public override int Codigo => 3;
        public override string Descricao => "Animais Aniversariantes";
    }

    public class PorSegmentacaoPessoa : Tipo
    {
        public override int Codigo => 4;
        public override string Descricao => "Segmentação de pessoas";
    }
}
