/*
 * Creates tank read repositories and saves tank entities. TanqueRepositoryReadFactory picks one of
 * two read classes from VersaoSistemaOperacional.Is64Bit and gives each the same
 * IPessoaRepositoryRead and IBicoRepositoryRead. TanqueRepositoryWrite keeps a tank reader so it
 * can fetch the stored tank before an update, and has the Tanque entity set or check its ChavePaf
 * and rebuild its lacres before the inherited write runs.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class TanqueRepositoryReadFactory
    {
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IBicoRepositoryRead _bicoRepositoryRead;

        public TanqueRepositoryReadFactory(IPessoaRepositoryRead pessoaRepositoryRead, IBicoRepositoryRead bicoRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _bicoRepositoryRead = bicoRepositoryRead;
        }

        public ITanqueRepositoryRead Criar()
        {
            // When Is64Bit is false, TanqueRepositoryRead32 is returned, with identical
            // dependencies.
            if (VersaoSistemaOperacional.Is64Bit)
                return new TanqueRepositoryRead(_pessoaRepositoryRead, _bicoRepositoryRead);
            return new TanqueRepositoryRead32(_pessoaRepositoryRead, _bicoRepositoryRead);
        }
    }

    public class TanqueRepositoryWrite : RepositoryWrite<Tanque>, ITanqueRepositoryWrite
    {
        private readonly ITanqueRepositoryRead _tanqueRepositoryRead;

        public TanqueRepositoryWrite(ITanqueRepositoryRead tanqueRepositoryRead)
        {
            _tanqueRepositoryRead = tanqueRepositoryRead;

        }

        public override void Add(Tanque entity)
        {
            // SetarChavepaf runs before base.Add so the entity is stored with whatever it sets.
            entity.SetarChavepaf();
            base.Add(entity);
        }

        public void Update(Tanque entity, IUsuarioIdentity usuarioIdentity)
        {
            // Loads the stored version by Id so ValidarChavePaf can compare the incoming entity
            // with it before base.Update writes.
            var tanqueAtual = _tanqueRepositoryRead.GetOneBy(x => x.Id, entity.Id, usuarioIdentity);
            entity.ValidarChavePaf(tanqueAtual);
            base.Update(entity);
        }

        public void AtualizarLacres(int numeroBomba, IEnumerable<LacreBomba> lacres, ObjectId empresaReferencia)
        {
            // Takes the first tank of the given EmpresaReferencia whose Bombas list holds a pump
            // with this Numero.
            var tanque = _tanqueRepositoryRead.GetByListAndFields<Bomba>(x => x.Bombas, bomba => bomba.Numero == numeroBomba, t => t.EmpresaReferencia == empresaReferencia).FirstOrDefault();

            tanque = tanque.AtualizarLacres(lacres, numeroBomba);

            // This one-argument call resolves to the inherited Update, so ValidarChavePaf does not
            // run on this path.
            Update(tanque);
        }
    }
}
