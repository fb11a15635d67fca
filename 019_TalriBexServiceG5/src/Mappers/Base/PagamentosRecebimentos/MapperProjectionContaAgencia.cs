/*
 * Gathers distinct ContaAgencia objects by Id from query rows. It then attaches to each one its
 * two instructions, bank, portfolio and other lookup objects, taken from the object array it is
 * mapped with.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Bancos;
using TalriBex.ServiceG5.Objects.Contas;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.PagamentosRecebimentos
{
    public class MapperProjectionContaAgencia : MapperBaseProjection<ContaAgencia>
    {
        public override IEnumerable<ContaAgencia> Get(IEnumerable<object[]> allObjs)
        {
            // Uses the same first-per-Id deduplication as the other projections. The query runs
            // only when enumerated.
            return allObjs.SelectMany(x => x).OfType<ContaAgencia>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }

        /// <summary>
        /// Mutates and returns the passed instance. Each navigation property is overwritten with
        /// whatever To yields for its type.
        /// </summary>
        public override ContaAgencia Map(ContaAgencia contaAgencia, params object[] objects)
        {
            // Both instruction properties draw from the same Instrucao type, so each needs its own
            // Id predicate to pick the right one.
            contaAgencia.PrimeiraInstrucao = objects.To<Instrucao>(i => i.Id == contaAgencia.PrimeiraInstrucaoId);
            contaAgencia.SegundaInstrucao = objects.To<Instrucao>(i => i.Id == contaAgencia.SegundaInstrucaoId);
            // These lookups pass no predicate, so each is chosen by type alone and not matched
            // against any Id on the account.
            contaAgencia.Banco = objects.To<Banco>();
            contaAgencia.Carteira = objects.To<Carteira>();
            contaAgencia.TipoCobranca = objects.To<TipoCobranca>();
            contaAgencia.FormaCadastramento = objects.To<FormaCadastramento>();
            contaAgencia.TipoEmissao = objects.To<TipoEmissao>();
            contaAgencia.EspecieTitulo = objects.To<EspecieTitulo>();
            contaAgencia.TipoDistribuicao = objects.To<TipoDistribuicao>();
            return contaAgencia;
        }
    }
}
