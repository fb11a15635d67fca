namespace MelriRa.Infrastructure.Crosscutting.Model.TiposMedicamento
{
    /// <summary>
    /// Kind of a medicine (similar, generic, ethical or brand); each kind is a class of its own,
    /// told apart by its type and stored by its code.
    /// </summary>
    public abstract class TipoMedicamento
    {
        public abstract int Codigo { get; }
    }
}
