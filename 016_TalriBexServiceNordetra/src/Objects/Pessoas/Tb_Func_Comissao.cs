namespace TalriBex.ServiceNordetra.Objects.Pessoas
{
    /// <summary>
    /// Employee commission percentage.
    /// </summary>
    public class Tb_Func_Comissao
    {
        public int Id_Funcionario { get; set; }
        public double Por_Comissao { get; set; }
    }
}
