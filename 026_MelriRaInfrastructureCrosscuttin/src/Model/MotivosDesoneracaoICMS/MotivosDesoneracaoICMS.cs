using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS
{
    /// <summary>
    /// The ICMS relief reasons by code, and those each CST accepts.
    /// </summary>
    public static class MotivosDesoneracaoICMS
    {
        public static IEnumerable<MotivoDesoneracaoICMS> Dados => new MotivoDesoneracaoICMS[]
        {
            new SemDesoneracao(), new Taxi(), new DeficienteFisico(), new ProdutorAgropecuario(),
            new FrotistaLocadora(), new DiplomaticoConsular(),
            new AmazoniaOcidentalAreasLivreComercio(), new Suframa(), new VendaOrgaoPublico(),
            new Outros(), new DeficienteCondutor(), new DeficienteNaoCondutor(),
            new OrgaoFomentoDesenvolvimentoAgropecuario(), new OlimpiadasRio2016(),
            new SolicitadoPeloFisco()
        };

        /// <summary>
        /// A new instance of the reason with the code; null when no reason has it.
        /// </summary>
        public static MotivoDesoneracaoICMS ObterPorCodigo(int codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);

        /// <summary>
        /// The reasons the NF-e accepts with the CST of ICMS (00 ... 90), "none" first: 20, 70 and 90
        /// take 3, 9 and 12; 30 takes 6, 7 and 9; 40, 41 and 50 take the exemption reasons; any other
        /// CST takes none.
        /// </summary>
        public static IEnumerable<MotivoDesoneracaoICMS> ObterDadosPorCst(int codigoCst)
        {
            int[] codigos;
            switch (codigoCst)
            {
                case 20:
                case 70:
                case 90:
                    codigos = new[] { 3, 9, 12 };
                    break;
                case 30:
                    codigos = new[] { 6, 7, 9 };
                    break;
                case 40:
                case 41:
                case 50:
                    codigos = new[] { 1, 3, 4, 5, 6, 7, 8, 9, 10, 11, 16, 90 };
                    break;
                default:
                    codigos = new int[0];
                    break;
            }
            return Dados.Where(x => x.Codigo == 0 || codigos.Contains(x.Codigo)).ToList();
        }
    }
}
