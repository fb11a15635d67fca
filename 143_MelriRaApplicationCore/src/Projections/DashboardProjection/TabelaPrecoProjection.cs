/*
 * Builds the DigiWeb payload for a TabelaPreco from its description, whether its Operacao is a
 * Desconto, its percentage, its id, its active flag and the Matriz's DigiWeb code.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb.Classes;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.DashboardProjection
{
    public static class TabelaPrecoProjection
    {
        public static TabelaPrecoDigiWeb Morfar(this TabelaPreco tabelaPreco, IEnumerable<Pessoa> empresas)
        {
            // Unlike the other projections, this list holds Pessoa rather than Emitente, so any
            // Pessoa that is a Matriz qualifies; the first one found supplies EmpresaId.
            Pessoa matriz = empresas.FirstOrDefault(empresa => empresa is Matriz);

            return TabelaPrecoDigiWeb.Criar()
                    .Comdescricao(tabelaPreco.Descricao)
                    .Comis_desconto(tabelaPreco.Operacao.Is<Desconto>())
                    .Compercentual(tabelaPreco.Operacao.Percentual)
                    .ComExternalCode(tabelaPreco.Id.ToStringEmptyWhenDefault())
                    .ComAtivo(tabelaPreco.Ativo)
                    .ComEmpresaId(matriz.DigiWebExternalCode);
        }
    }
}
