/*
 * Projects a Conta into a ContaDigiWeb carrying its description, its Id as external code, its
 * active flag and the DigiWeb code of the Matriz company.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb.Classes;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.DashboardProjection
{
    public static class ContaProjection
    {
        public static ContaDigiWeb Morfar(this Conta conta, IEnumerable<Emitente> empresas)
        {
            // The first Emitente of type Matriz supplies EmpresaId whatever the Conta, the same
            // rule the cost-centre projection uses.
            var empresa = empresas.FirstOrDefault(empresa => empresa is Matriz);

            return ContaDigiWeb.Criar()
                .ComDescricao(conta.Descricao.CopiarTexto(100))
                .ComExternalCode(conta.Id.ToStringEmptyWhenDefault())
                .ComAtivo(conta.Ativo)
                .ComEmpresaId(empresa.DigiWebExternalCode);
        }
    }
}
