/*
 * Holds whether a record was entered manually and by which user, built either through the
 * two-argument constructor or fluently: Criar gives an empty instance, the Com methods set its
 * fields and return that same object, and Build copies them into a new one.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos
{
    public class RegistroManual
    {
        public virtual bool RegistradoManualmente { get; protected set; }
        public virtual string NomeUsuarioRegistrouManualmente { get; protected set; }

        private RegistroManual()
        {
        }

        public RegistroManual(bool registradoManualmente, string nomeUsuarioRegistrouManualmente)
        {
            RegistradoManualmente = registradoManualmente;
            NomeUsuarioRegistrouManualmente = nomeUsuarioRegistrouManualmente;
        }

        public static RegistroManual Criar()
        {
            return new RegistroManual();
        }

        /// <summary>
        /// This only ever sets the flag to true, and nothing in the fluent chain sets it back to
        /// false.
        /// </summary>
        public virtual RegistroManual ComRegistradoManualmente()
        {
            RegistradoManualmente = true;
            return this;
        }

        public virtual RegistroManual ComNomeUsuarioRegistrouManualmente(string nomeUsuario)
        {
            NomeUsuarioRegistrouManualmente = nomeUsuario;
            return this;
        }

        public virtual RegistroManual Build()
        {
            return new RegistroManual(RegistradoManualmente, NomeUsuarioRegistrouManualmente);
        }
    }
}
