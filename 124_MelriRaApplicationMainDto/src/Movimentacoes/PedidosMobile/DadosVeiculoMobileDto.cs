namespace MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile
{
    /// <summary>
    /// The vehicle or machine a mobile sale is for: its plate, readings and owner.
    /// </summary>
    public class DadosVeiculoMobileDto
    {
        public virtual string Placa { get; set; } = string.Empty;
        public virtual double Quilometragem { get; set; }
        public virtual double Horimetro { get; set; }
        public virtual string Cnpj { get; set; } = string.Empty;
        public virtual string Cpf { get; set; } = string.Empty;
        public virtual string RazaoSocial { get; set; } = string.Empty;
        public virtual string InscricaoEstadual { get; set; } = string.Empty;
        public virtual string UnidadeConsumidora { get; set; } = string.Empty;
        public virtual string Observacao { get; set; } = string.Empty;
    }
}
