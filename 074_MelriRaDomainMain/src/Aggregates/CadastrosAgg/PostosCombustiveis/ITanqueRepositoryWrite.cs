/*
 * Extends the IRepositoryPafWrite write repository for Tanque with an Update that also takes the
 * acting IUsuarioIdentity. It also adds a replacement of the LacreBomba list, which locates its
 * target by numeroBomba together with empresaReferencia.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis
{
    public interface ITanqueRepositoryWrite : IRepositoryPafWrite<Tanque>
    {
        void Update(Tanque entity, IUsuarioIdentity usuarioIdentity);
        void AtualizarLacres(int numeroBomba, IEnumerable<LacreBomba> lacres, ObjectId empresaReferencia);
    }
}
