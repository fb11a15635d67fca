/*
 * Converts tanks and their pumps into TanqueConversao objects. For each pump it passes the enum
 * name of the measurement type, the list of nozzle Ids and a list of seals built by ObterLacres.
 * The seals become ExpandoObject instances, so consumers see them only as object or dynamic.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Tanques;
using TalriBex.ServiceG5.Objects.TanquesBombas;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

namespace TalriBex.FrameworkG5.Projections.Tanques
{
    public static class TanqueProjection
    {
        public static IEnumerable<TanqueConversao> ProjectListModelAsConversao(this IEnumerable<Tanque> tanques)
        {
            // ToList pushes every tank through the conversion now, so errors surface at this call.
            return tanques.Select(ProjectModelAsConversao).ToList();
        }

        private static TanqueConversao ProjectModelAsConversao(Tanque tanque)
        {
            try
            {
                var tanqueConversao = new TanqueConversao();
                tanqueConversao.SetarTanque(tanque.Id, tanque.Numero, tanque.Descricao, tanque.CapacidadeNominal);

                foreach (var bomba in tanque.Bombas)
                {
                    // Bicos is copied into a list of BicoId values: nozzles with BicoId 3 and 7
                    // give [3, 7].
                    tanqueConversao.AdicionarBomba(bomba.Id, bomba.Ativo, bomba.Numero, bomba.NumeroSerie, bomba.Modelo,
                        bomba.TipoDeMedicaoCombustivel.GetNameEnum(), bomba.PessoaId,
                        bomba.Bicos.Select(b => b.BicoId).ToList(), ObterLacres(bomba.Lacres));
                }

                return tanqueConversao;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(tanque);
                throw new Exception($"{ex.Message} - Id Tanque - {tanque.Id}", ex.InnerException);
            }
        }

        private static IEnumerable<object> ObterLacres(IEnumerable<Lacre> lacres)
        {
            var listaDeLacres = new List<object>();

            foreach (var lacre in lacres)
            {
                // The dynamic object renames NumeroLacre and DataLacre to Numero and
                // DataAplicacao. The result has no static type.
                dynamic lacreAdicional = new ExpandoObject();

                lacreAdicional.Numero = lacre.NumeroLacre;
                lacreAdicional.DataAplicacao = lacre.DataLacre;

                listaDeLacres.Add(lacreAdicional);
            }

            return listaDeLacres;
        }
    }
}
