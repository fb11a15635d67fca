namespace MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo
{
    /// <summary>
    /// Pauta (valor) (code 1).
    /// </summary>
    public class Pauta : ModalidadeBaseCalculo
    {
        public Pauta() : base(1, "Pauta (valor)")
        {
        }
    }
}
