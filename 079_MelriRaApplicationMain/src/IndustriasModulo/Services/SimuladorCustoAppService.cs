/*
 * Gathers the inputs a production-cost simulation needs for the user's company. These inputs are
 * the social charges, labour settings, the most recent active indirect cost and the active
 * industrial collaborators. Each lookup that finds nothing appends a label to one message. With
 * validar set, any missing piece raises an exception. Otherwise the DTO is still built and
 * Inconsistencia marks the gap. Collaborators are split into administrative and production groups,
 * with counts and salaries summed as of today.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.IndustriasModulo;
using MelriRa.Application.Core.Projections.IndustriasProjection.CustosIndiretos;
using MelriRa.Application.Core.Projections.IndustriasProjection.EncargosSocial;
using MelriRa.Application.Core.Projections.IndustriasProjection.MaosObra;
using MelriRa.Application.Main.Dto.Industrias.SimuladoresCusto;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.CustosIndiretos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.EncargosSocial;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.MaosObra;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.IndustriasModulo.Services
{
    public class SimuladorCustoAppService : ISimuladorCustoAppService
    {

        private readonly IRepositoryRead<MaoObra> _maoObraRepositoryRead;
        private readonly IRepositoryRead<CustoIndireto> _custoIndiretoRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IRepositoryRead<EncargoSocial> _encargoSocialRepositoryRead;


        public SimuladorCustoAppService(
            IRepositoryRead<MaoObra> maoObraRepositoryRead,
            IRepositoryRead<CustoIndireto> custoIndiretoRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead,
            IRepositoryRead<EncargoSocial> encargoSocialRepositoryRead)
        {
            _maoObraRepositoryRead = maoObraRepositoryRead;
            _custoIndiretoRepositoryRead = custoIndiretoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _encargoSocialRepositoryRead = encargoSocialRepositoryRead;
        }


        public async Task<SimuladorCustoDto> Obter(bool validar,IUsuarioIdentity usuarioIdentity)
        {

            // Collects one line per missing input, so a single error can name every gap at once.
            string mensagem = string.Empty;

            var encargoSocial=_encargoSocialRepositoryRead.FindOne(EntityBaseEmpresaSpecification<EncargoSocial>.PorEmpresa(usuarioIdentity.IdEmpresa));
            if (encargoSocial.IsNull())
            {
                mensagem += "\n'Encargos sociais'";
            }

            var maoObra=_maoObraRepositoryRead.FindOne(EntityBaseEmpresaSpecification<MaoObra>.PorEmpresa(usuarioIdentity.IdEmpresa));
            if (maoObra.IsNull())
            {
                 mensagem += "\n'Mão de obra'";
            }

            // Narrows persons to industrial collaborators, then to active ones, then to the user's
            // company, awaited before the split below.
            var colaboradores = await _pessoaRepositoryRead.FindAsync(PessoaSpecifications.PorEmpresaReferencia(PessoaSpecifications
                .PorAtivo(PessoaSpecifications.PorColaboradorIndustria()), usuarioIdentity.IdEmpresa));
            if (!colaboradores.Any())
            {
                mensagem += "\n'Colaboradores'";
            }

            // Ordered descending by DataReferencia, so the returned active record is the latest
            // one for the company.
            var custoIndireto=   _custoIndiretoRepositoryRead.FindOne(EntityEmpresaSpecification<CustoIndireto>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa),string.Empty,SortType.Descending,x=>x.DataReferencia);
            if (custoIndireto.IsNull())
            {
                mensagem += "\n'Custos indiretos'";
            }


            // The exception is thrown only when validar is true. For example, if the charges and
            // collaborators are missing, the message ends with "\n'Encargos
            // sociais'\n'Colaboradores'". When validar is false, execution continues and only
            // Inconsistencia reports the gap.
            if (!string.IsNullOrWhiteSpace(mensagem)&&validar)
            {
                throw new Exception("Não foi possível obter os registros:"+mensagem);
            }

            // OfType<Fisica> drops persons that are not natural persons. Producao false marks
            // administrative staff and true marks production staff, so each Fisica falls into
            // exactly one list.
            var colaboradoresAdm = colaboradores.OfType<Fisica>().Where(x => x.ColaboradorIndustria.Producao==false).ToListEmptyWhenNull();
            var colaboradoresProducao = colaboradores.OfType<Fisica>().Where(x => x.ColaboradorIndustria.Producao).ToListEmptyWhenNull();

            return new SimuladorCustoDto
            {
                CustoIndireto = custoIndireto.ProjectedAsDto(),
                EncargoSocial = encargoSocial.ProjectedAsDto(),
                MaoObra = maoObra.ProjectedAsDto(),
                NumeroColaboradoresAdministrativo = colaboradoresAdm.Count,
                SalarioAdministrativo =colaboradoresAdm.Sum(x=>x.ColaboradorIndustria.ObterSalario(DateTime.Today)),
                NumeroColaboradoresProducao=colaboradoresProducao.Count,
                SalarioProducao=colaboradoresProducao.Sum(x => x.ColaboradorIndustria.ObterSalario(DateTime.Today)),
                Inconsistencia = !string.IsNullOrWhiteSpace(mensagem)
            };
        }
    }
}
