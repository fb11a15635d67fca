/*
 * Carries a cancellation-by-substitution request: a justification, the replacing access key and
 * the movement to cancel. Fields start as empty strings and a new MovimentacaoBaseDto, so reads
 * give non-null values until a setter assigns null.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class CancelamentoPorSubstituicaoDto
    {
        private string _justificativa = string.Empty;
        public string Justificativa
        {
            get => _justificativa;
            set => _justificativa = value;
        }

        private string _chaveAcessoSubstituta = string.Empty;
        public string ChaveAcessoSubstituta
        {
            get => _chaveAcessoSubstituta;
            set => _chaveAcessoSubstituta = value;
        }

        private MovimentacaoBaseDto _movimentacaoCancelar = new MovimentacaoBaseDto();
        public MovimentacaoBaseDto MovimentacaoCancelar
        {
            get => _movimentacaoCancelar;
            set => _movimentacaoCancelar = value;
        }
    }
}
