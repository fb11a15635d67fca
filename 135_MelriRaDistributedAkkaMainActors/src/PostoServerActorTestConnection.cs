/*
 * Answers a ConnectPostoTestRequest with two lookup lists read from the person repository. The
 * first holds active issuers keyed by Id, and the second holds active individuals keyed by
 * attendant code. The constructor registers the handler through Create.
 */
using System.Collections.Generic;
using System.Linq;
using Akka.Actor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Distributed.Akka.Main.Actors
{
    public class PostoServerActorTestConnection : ReceiveActor
    {
        private readonly IRepositoryRead<Pessoa> _pessoaRepositoryRead;
        public PostoServerActorTestConnection(IRepositoryRead<Pessoa> pessoaRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            Create();
        }

        public void Create()
        {
            Receive<ConnectPostoTestRequest>(x =>
            {
                // Each value joins the formatted CPF/CNPJ and the name with one space.
                var pessoaDictionary = _pessoaRepositoryRead
                    .Find(PessoaSpecifications.PorAtivo(PessoaSpecifications.PorEmitente()))
                    .Select(empresa => new KeyValuePair<string, string>(empresa.Id.ToString(), $"{empresa.CpfCnpjFormatado} {empresa.Nome}")).ToList();
                // Every result is cast to Fisica and keyed by Frentista.Codigo. The query must
                // therefore yield only Fisica entities that have a Frentista, or the handler
                // throws before replying.
                var pessoaFisicaDictionary = _pessoaRepositoryRead
                    .Find(PessoaSpecifications.AtivoPorTipoCadastro(true, TipoPessoaCadastro.Fisica))
                    .Select(frentista => new KeyValuePair<string, string>(((Fisica)frentista).Frentista.Codigo, $"{frentista.Nome}")).ToList();

                Sender.Tell(new ConnectPostoTestResponse(pessoaDictionary, pessoaFisicaDictionary), Self);
            });
        }
    }
}
