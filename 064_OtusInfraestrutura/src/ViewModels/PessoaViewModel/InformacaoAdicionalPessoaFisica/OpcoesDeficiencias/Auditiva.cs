/*
 * Option with code 1, added second to the OpcoesDeficiencia list, right after DeficienciaFisica.
 */
namespace Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.OpcoesDeficiencias
{
    public class Auditiva : OpcoesDeficiencia
    {
        public override int Codigo { get { return 1; } }

        public override string Descricao { get { return "Deficiência Auditiva/Surdez"; } }
    }
}
