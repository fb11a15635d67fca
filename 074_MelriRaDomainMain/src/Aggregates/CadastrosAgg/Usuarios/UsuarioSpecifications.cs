/*
 * Builds reusable query filters over UsuarioBase. Each filter is a DirectSpecification wrapping
 * one predicate. Users are told apart in three ways: by the Ativo flag, by fixed AcessoAlternativo
 * texts, or by the runtime subtype of the user. The extension methods take an existing
 * specification and join it with their own predicate through AndSpecification, so calls can be
 * chained, for example Ativo().ExcetoUsuarioSuporte().ExcetoUsuarioRevenda(). Calls only build the
 * predicate; no user is tested until the specification is evaluated.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios
{
    public static class UsuarioSpecifications
    {
        /// <summary>
        /// This is the usual starting point for the chaining methods below.
        /// </summary>
        public static ISpecification<UsuarioBase> Ativo()
        {
            ISpecification<UsuarioBase> exp = new DirectSpecification<UsuarioBase>(x => x.Ativo);
            return exp;
        }

        /// <summary>
        /// The incoming specification goes on the left of the AndSpecification, so earlier
        /// conditions stay in place and the support exclusion is added to them.
        /// </summary>
        public static ISpecification<UsuarioBase> ExcetoUsuarioSuporte(this ISpecification<UsuarioBase> specification)
        {
            var exp1 = specification;
            var exp2 = new DirectSpecification<UsuarioBase>(x => !x.AcessoAlternativo.Equals("suporte"));
            exp1 = new AndSpecification<UsuarioBase>(exp1, exp2);
            return exp1;
        }

        /// <summary>
        /// This excludes by subtype (UsuarioRevenda), while ExcetoRevenda and the combined filters
        /// below exclude by the AcessoAlternativo text "revenda".
        /// </summary>
        public static ISpecification<UsuarioBase> ExcetoUsuarioRevenda(this ISpecification<UsuarioBase> specification)
        {
            var exp1 = specification;
            var exp2 = new DirectSpecification<UsuarioBase>(x => !(x is UsuarioRevenda));
            exp1 = new AndSpecification<UsuarioBase>(exp1, exp2);
            return exp1;
        }

        public static ISpecification<UsuarioBase> ExcetoUsuarioPedirMenu(this ISpecification<UsuarioBase> specification)
        {
            var exp1 = specification;
            var exp2 = new DirectSpecification<UsuarioBase>(x => !(x is UsuarioPedirMenu));
            exp1 = new AndSpecification<UsuarioBase>(exp1, exp2);
            return exp1;
        }

        public static ISpecification<UsuarioBase> AtivoExcetoUsuarioSuporteERevendaEPedirMenu()
        {
            // All four conditions sit in one predicate instead of a chain of AndSpecification.
            // Each exclusion uses AcessoAlternativo text, not subtype.
            ISpecification<UsuarioBase> exp = new DirectSpecification<UsuarioBase>(
                x => x.Ativo &&
                     !x.AcessoAlternativo.Equals("suporte") &&
                     !x.AcessoAlternativo.Equals("revenda") &&
                     !x.AcessoAlternativo.Equals("gerenciadorpedirmenu"));
            return exp;
        }

        public static ISpecification<UsuarioBase> InativoExcetoUsuarioSuporteERevenda()
        {
            // Unlike the active variant above, "gerenciadorpedirmenu" is not excluded here.
            ISpecification<UsuarioBase> exp = new DirectSpecification<UsuarioBase>(
                x => !x.Ativo &&
                     !x.AcessoAlternativo.Equals("suporte") &&
                     !x.AcessoAlternativo.Equals("revenda"));
            return exp;
        }

        /// <summary>
        /// This has the same predicate as ExcetoUsuarioSuporte, but it is a plain static method and
        /// is not an extension method.
        /// </summary>
        public static ISpecification<UsuarioBase> ExcetoSuporte(ISpecification<UsuarioBase> specification)
        {
            ISpecification<UsuarioBase> exp = new DirectSpecification<UsuarioBase>(x => !x.AcessoAlternativo.Equals("suporte"));
            exp = new AndSpecification<UsuarioBase>(specification, exp);
            return exp;
        }

        /// <summary>
        /// This matches on the "revenda" text, not on the UsuarioRevenda type.
        /// </summary>
        public static ISpecification<UsuarioBase> ExcetoRevenda(ISpecification<UsuarioBase> specification)
        {
            ISpecification<UsuarioBase> exp = new DirectSpecification<UsuarioBase>(x => !x.AcessoAlternativo.Equals("revenda"));
            exp = new AndSpecification<UsuarioBase>(specification, exp);
            return exp;
        }

        public static ISpecification<UsuarioBase> PorId(string id)
        {
            // ObjectId.Parse runs inside the predicate, so an id text that is not a valid ObjectId
            // fails when the specification is evaluated, not when it is built.
            ISpecification<UsuarioBase> exp = new DirectSpecification<UsuarioBase>(x => x.Id.Equals(MongoDB.Bson.ObjectId.Parse(id)));
            return exp;
        }

        public static ISpecification<UsuarioBase> PorNome(string nome)
        {
            // A user matches when either field equals the given text. For example, "suporte"
            // matches a user named "suporte" and also any user whose AcessoAlternativo is
            // "suporte".
            ISpecification<UsuarioBase> exp = new DirectSpecification<UsuarioBase>(x => x.Nome == nome || x.AcessoAlternativo == nome);
            return exp;
        }

        public static ISpecification<UsuarioBase> PorToken(string token)
        {
            ISpecification<UsuarioBase> exp = new DirectSpecification<UsuarioBase>(x => x.Token == token);
            return exp;
        }

        public static ISpecification<UsuarioBase> PorUsuarioAdministrador()
        {
            // This is a subtype test, so it also matches any subclass of UsuarioAdministrador.
            ISpecification<UsuarioBase> exp = new DirectSpecification<UsuarioBase>(x => x is UsuarioAdministrador);
            return exp;
        }

        public static ISpecification<UsuarioBase> PorUsuarioSuporte()
        {
            // This is the inverse of the exclusion used in ExcetoSuporte and ExcetoUsuarioSuporte.
            ISpecification<UsuarioBase> exp = new DirectSpecification<UsuarioBase>(x => x.AcessoAlternativo.Equals("suporte"));
            return exp;
        }

        public static ISpecification<UsuarioBase> PorUsuarioRevenda()
        {
            ISpecification<UsuarioBase> exp = new DirectSpecification<UsuarioBase>(x => x.AcessoAlternativo.Equals("revenda"));
            return exp;
        }

        public static ISpecification<UsuarioBase> PorUsuarioPedirMenu()
        {
            ISpecification<UsuarioBase> exp = new DirectSpecification<UsuarioBase>(x => x.AcessoAlternativo.Equals("gerenciadorpedirmenu"));
            return exp;
        }

        public static ISpecification<UsuarioBase> PorUsuarioFarmaciaPopular()
        {
            ISpecification<UsuarioBase> exp = new DirectSpecification<UsuarioBase>(x => x is UsuarioFarmaciaPopular);
            return exp;
        }

        /// <summary>
        /// Unlike the Exceto methods, this keeps only UsuarioDigiWeb instances among those the
        /// incoming specification already accepts.
        /// </summary>
        public static ISpecification<UsuarioBase> UsuarioDigiWeb(this ISpecification<UsuarioBase> specification)
        {
            var exp1 = specification;
            var exp2 = new DirectSpecification<UsuarioBase>(x => x is UsuarioDigiWeb);
            exp1 = new AndSpecification<UsuarioBase>(exp1, exp2);
            return exp1;
        }

   }
}
