/*
 * Checks an entity's stored hash against text built by a layout type. IsValid builds a TLayout for
 * the entity, reads its Layout string and has the hash wrapper test that string against the
 * entity's Hash.
 */
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf;
using MelriRa.Infrastructure.Crosscutting.Wrapper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf
{
    public class ChavePaf<TEntity, TLayout>  where TEntity : IHash where TLayout : ChavePafLayout<TEntity>
    {
        private readonly TEntity _entity;
        private readonly IHashWrapper _hashWrapper;

        public virtual string Hash { get; protected set; }

        public virtual bool IsValid
        {
            get
            {
                // The layout is rebuilt on every read of IsValid. This call needs TLayout to have
                // a public constructor taking a TEntity; otherwise it fails at run time with a
                // missing-method exception.
                var layout = ((TLayout)Activator.CreateInstance(typeof(TLayout), _entity))
                    .Layout;
                return TestarChavePaf(layout, _entity.Hash);
            }
        }

        private string CriarChavePaf(string layout)
        {
            return _hashWrapper.CalcularECifrarMd5DaInformacao(layout);
        }

        private bool TestarChavePaf(string layout, string hash)
        {
            return _hashWrapper.DecifrarETestarMd5Informacao(layout, hash);
        }
    }
}
