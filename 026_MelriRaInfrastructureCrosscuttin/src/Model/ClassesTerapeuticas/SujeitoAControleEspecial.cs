namespace MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas
{
    /// <summary>
    /// Sujeito a controle especial (code 2).
    /// </summary>
    public class SujeitoAControleEspecial : ClasseTerapeutica
    {
        public SujeitoAControleEspecial() : base(2, "Sujeito a controle especial")
        {
        }
    }
}
