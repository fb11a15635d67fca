/*
 * Builds the list of companies with SAT configured from the injected habilitacao data and sends it
 * to the sender in one response. The head office (Matriz) comes first, but only if it is
 * configured. The configured branches (Filiais) follow in the order they are listed. Each company
 * is reduced to its CNPJ, its commercial-application signature and the state abbreviation found
 * from its municipality's IBGE code.
 */
using System.Linq;
using Akka.Actor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Habilitacao;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;

namespace MelriRa.Distributed.Akka.Main.Actors
{
    public class HabilitacaoServerActor : ReceiveActor
    {
        public HabilitacaoServerActor(Habilitacao habilitacao)
        {
            Receive<HabilitacaoSatRequest>(request =>
            {
                var habilitacaoSatResponse = new HabilitacaoSatResponse();

                if (habilitacao.DadosArquivoHabilitacao.Matriz.SatConfigurado)
                {
                    habilitacaoSatResponse.DadosEmpresas.Add(RetornarDadosEmpresaHabilitacaoSat(habilitacao.DadosArquivoHabilitacao.Matriz));
                }

                habilitacaoSatResponse.DadosEmpresas.AddRange(habilitacao.DadosArquivoHabilitacao.Filiais
                    .Where(a => a.Empresa.SatConfigurado)
                    .Select(x => RetornarDadosEmpresaHabilitacaoSat(x.Empresa)));

                Sender.Tell(habilitacaoSatResponse, Self);
            });
        }

        /// <summary>
        /// Creates a new MunicipioValueObjectRepository on each call and looks up the municipality
        /// by IBGE code to read its state's Sigla.
        /// </summary>
        private DadosEmpresasHabilitacaoSat RetornarDadosEmpresaHabilitacaoSat(InformacaoEmpresa dadosEmpresa)
        {
            return DadosEmpresasHabilitacaoSat.Criar()
                .ComCnpj(dadosEmpresa.Cnpj)
                .ComAssinaturaSat(dadosEmpresa.AssinaturaDoAplicativoComercial)
                .ComSiglaUf(new MunicipioValueObjectRepository().PorCodigoIbge(dadosEmpresa.Endereco.CodigoIbgeMunicipio).Uf.Sigla)
                .Build();
        }
    }
}
