/*
 * Converts turnstile (Catraca) server settings to and from CatracaDto. The reverse direction goes
 * through the generic server configuration group factory.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class CatracaProjection
    {
        public static CatracaDto ProjectedAsDto(this Catraca catraca)
        {
            // A null Diretorio becomes an empty string. StatusComanda is projected through its own
            // ProjectedAsDto.
            return new CatracaDto
            {
                Diretorio = catraca.Diretorio.ToStringEmptyWhenNull(),
                StatusComandaAposRecolhimento = catraca.StatusComanda.ProjectedAsDto(),
                GerarArquivosPreVenda = catraca.GerarArquivosPreVenda,
                GerarArquivosMesaContaCliente = catraca.GerarArquivosMesaContaCliente,
            };
        }

        public static Catraca Morfar(this CatracaDto catracaDto)
        {
            // The morphed status must be a Tipo or the cast throws. The "as Catraca" cast yields
            // null if the factory builds some other type.
            return (GrupoConfiguracaoServidorFactory.Init()
                    .SetarDiretorio(catracaDto.Diretorio)
                    .SetarStatusComandaAposRecolhimento((Tipo)catracaDto.StatusComandaAposRecolhimento.Morfar())
                    .SetarGerarArquivosPreVenda(catracaDto.GerarArquivosPreVenda)
                    .SetarGerarArquivosMesaContaCliente(catracaDto.GerarArquivosMesaContaCliente)
                    .Criar<Catraca>() as Catraca);
        }
    }
}
