namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesEntrega
{
    /// <summary>
    /// The situation of a delivery (waiting, out for delivery, delivered, ...), by its code and
    /// text.
    /// </summary>
    public class SituacaoEntregaDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
