/*
 * Input for adding a transaction at a PDV: amount, payment type and self-service flag;
 * TipoPagamento starts as an empty string, not null.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class AdicionarTransacaoDto
    {
        private string _tipoPagamento = string.Empty;
        public virtual int NumeroPdv { get; set; }
        public virtual decimal Valor { get; set; }
        public virtual bool IsFromAutoatendimento { get; set; }

        public virtual string TipoPagamento
        {
            get => _tipoPagamento;
            set => _tipoPagamento = value;
        }
    }
}
