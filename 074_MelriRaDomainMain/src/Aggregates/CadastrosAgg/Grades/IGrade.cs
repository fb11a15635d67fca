namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades
{
    /// <summary>
    /// Marks what is kept per cell of a size/colour grade, such as a grade stock item.
    /// </summary>
    public interface IGrade
    {
    }
}
