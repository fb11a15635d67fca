/*
 * Converts every row into a SaidaMedicamentoConsumidor and attaches its patient, client and
 * prescriber parts, each converted from that same row. Rows keep their input order, and no
 * grouping is done.
 */
using System.Collections.Generic;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.GenerosItem;
using TalriBex.ServiceG5.Objects.Sngpc;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionReceita : MapperProjection<SaidaMedicamentoConsumidor>
    {
        public override IEnumerable<SaidaMedicamentoConsumidor> Map(IEnumerable<object[]> allObjs)
        {
            var saidasMedicamentoConsumidor = new List<SaidaMedicamentoConsumidor>();

            foreach (var objs in allObjs)
            {
                var saidaMedicamentoConsumidor = objs.To<SaidaMedicamentoConsumidor>();

                saidaMedicamentoConsumidor.SaidaMedicamentoConsumidorPaciente = objs.To<SaidaMedConsumidorPaciente>();

                saidaMedicamentoConsumidor.SaidaMedicamentoConsumidorCliente = objs.To<SaidaMedConsumidorCliente>();

                saidaMedicamentoConsumidor.SaidaMedicamentoConsumidorPrescritor = objs.To<SaidaMedConsumidorPrescritor>();

                // Entries whose client has PessoaId equal to 1 are left out; every other row
                // yields exactly one entry, so duplicate rows give duplicate entries.
                if (saidaMedicamentoConsumidor.SaidaMedicamentoConsumidorCliente.PessoaId != 1)
                {
                    saidasMedicamentoConsumidor.Add(saidaMedicamentoConsumidor);
                }
            }

            return saidasMedicamentoConsumidor;
        }
    }
}
