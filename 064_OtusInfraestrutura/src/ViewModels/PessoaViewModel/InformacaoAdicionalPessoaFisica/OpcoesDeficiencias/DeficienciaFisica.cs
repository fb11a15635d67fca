/*
 * Option with code 0, the first entry in the OpcoesDeficiencia list, chosen when Codigo is 0.
 */
namespace Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.OpcoesDeficiencias
{
    public class DeficienciaFisica: OpcoesDeficiencia
    {
        public override int Codigo { get { return 0; } }

        public override string Descricao { get { return "Deficiência Fisica"; } }

    }
}
