/*
 * Hands out per-company ticket numbers by atomically incrementing a MongoDB counter, then using
 * the company's configured minimum and maximum to jump the counter up to the minimum or wrap it
 * after the maximum.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class ContadorSenhaRepositoryWrite : RepositoryBaseWrite<ContadorSenha>, IContadorSenhaRepositoryWrite
    {

        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;

        public ContadorSenhaRepositoryWrite(IConfiguracaoRepositoryRead configuracaoRepositoryRead)
        {
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
        }

        public int Proximo(string idEmpresa)
        {
            var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

            int numeroMaximo = configuracao.Saida.NumeroMaximoSenha.Valor;

            // A maximum of zero turns numbering off, so 0 is returned without touching the
            // counter.
            if (numeroMaximo == 0)
            {
                return numeroMaximo;
            }

            int numeroMinimo = configuracao.Saida.NumeroMinimoSenha.Valor;

            // An equal or inverted range falls back to starting at 0.
            if (numeroMinimo >= numeroMaximo)
            {
                numeroMinimo = 0;
            }

            // Upsert creates the counter on first use, and ReturnDocument.After yields the
            // incremented value.
            var contadorSenha = Collection.FindOneAndUpdate(
                x => x.EmpresaReferencia.Equals(configuracao.EmpresaReferencia),
                Builders<ContadorSenha>.Update.Inc(c => c.Contador, 1),
                new FindOneAndUpdateOptions<ContadorSenha> { IsUpsert = true, ReturnDocument = ReturnDocument.After });

            if (contadorSenha.Contador < numeroMinimo)
            {
                ReiniciarSequenciaBaseadaNoNumeroMinimoSenha(idEmpresa, numeroMinimo);
                return numeroMinimo;
            }

            // Storing minimum minus one makes the next call yield the minimum: with range 5..10,
            // returning 10 stores 4, and the next call returns 5.
            if (contadorSenha.Contador == numeroMaximo)
            {
                ReiniciarSequenciaBaseadaNoNumeroMinimoSenha(idEmpresa, numeroMinimo - 1);
            }

            return contadorSenha.Contador;

        }

        private void ReiniciarSequenciaBaseadaNoNumeroMinimoSenha(string idEmpresa, int numeroMinimo)
        {
            // Negative values are clamped to 0, so with minimum 0 the wrap stores 0 and the next
            // number is 1.
            Collection.FindOneAndUpdate(
                x => x.EmpresaReferencia.Equals(HelperObjectId.TryParseReferencia(idEmpresa)),
                Builders<ContadorSenha>.Update.Set(c => c.Contador, (numeroMinimo <= 0 ? 0 : numeroMinimo)));
        }
    }
}
