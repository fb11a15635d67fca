/*
 * Holds a card-acquirer snapshot with a POS serial and an establishment code. An instance starts
 * empty from Criar. ComSerialPos and ComCodigoEstabelecimento each change that same object and
 * return it, so the calls can be chained.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico
{
    public class AdministradoraCartaoHistorico
    {
        /// <summary>
        /// Private, so outside code can get instances only through Criar.
        /// </summary>
        private AdministradoraCartaoHistorico()
        {
        }

        public virtual string SerialPos { get; protected set; }
        public virtual string CodigoEstabelecimento { get; protected set; }
        
        public static AdministradoraCartaoHistorico Criar()
        {
            return new AdministradoraCartaoHistorico();
        }

        public virtual AdministradoraCartaoHistorico ComSerialPos(string serialPos)
        {
            SerialPos = serialPos;
            return this;
        }
        public virtual AdministradoraCartaoHistorico ComCodigoEstabelecimento(string codigoEstabelecimento)
        {
            CodigoEstabelecimento = codigoEstabelecimento;
            return this;
        }
    }
}
