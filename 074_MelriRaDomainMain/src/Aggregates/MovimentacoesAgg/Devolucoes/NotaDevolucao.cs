/*
 * Holds the user name and the referenced movement id of a return note, built through Criar and the
 * Com methods. Criar returns an empty instance. Each Com method writes its value into the instance
 * it is called on, then Build copies both current values into a new instance and returns that.
 */
using MongoDB.Bson;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes
{
    public class NotaDevolucao
    {
        private string nomeUsuario;
        private ObjectId movimentacaoReferencia;
        [MethodImpl(MethodImplOptions.NoInlining)]
        private NotaDevolucao()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private NotaDevolucao(string nomeusuario, ObjectId movimentacaoreferencia)
        {
            // The constructor assigns through the virtual properties rather than the fields, so a
            // subclass override of the setters also runs here.
            NomeUsuario = nomeusuario;

            MovimentacaoReferencia = movimentacaoreferencia;
        }
        public virtual string NomeUsuario { get { return nomeUsuario; } protected set { nomeUsuario = value; } }
        public virtual ObjectId MovimentacaoReferencia { get { return movimentacaoReferencia; } protected set { movimentacaoReferencia = value; } }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual NotaDevolucao Build()
        {
            // After a.ComNomeUsuario(x), both a and the returned note hold x, but they are
            // separate objects, so later changes to one do not reach the other.
            return new NotaDevolucao(NomeUsuario, MovimentacaoReferencia);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static NotaDevolucao Criar()
        {
            return new NotaDevolucao();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual NotaDevolucao ComNomeUsuario(string nomeusuario)
        {
            NomeUsuario = nomeusuario;
            return Build();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual NotaDevolucao ComMovimentacaoReferencia(ObjectId movimentacaoreferencia)
        {
            MovimentacaoReferencia = movimentacaoreferencia;
            return Build();
        }
    }
}
