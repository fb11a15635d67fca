/*
 * Collects a card administrator's networks, POS serial and establishment code through chained
 * calls that each return this same builder, then builds an AdministradoraCartao from whatever has
 * been set when Criar runs. Networks accumulate in one list from both SetarRedes and
 * AdicionarRede, and null input to either is ignored. The serial and establishment code are simply
 * overwritten by each call.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas
{
    public class AdministradoraCartaoFactory
    {
        private readonly List<Rede> _redes;
        private string _codigoEstabelecimento;
        private string _serialPos;

        public AdministradoraCartaoFactory()
        {
            _redes = new List<Rede>();
        }

        public virtual AdministradoraCartaoFactory SetarRedes(IEnumerable<Rede> redes)
        {
            if (HelperObject.IsNull(redes))
                return this;

            // Appends rather than replaces, so two calls with two networks each leave four in the
            // list.
            _redes.AddRange(redes);
            return this;
        }

        public virtual AdministradoraCartaoFactory AdicionarRede(Rede rede)
        {
            if (HelperObject.IsNull(rede))
                return this;

            _redes.Add(rede);
            return this;
        }

        public virtual AdministradoraCartaoFactory SetarSerialPos(string serialPos)
        {
            _serialPos = serialPos;
            return this;
        }

        public virtual AdministradoraCartaoFactory SetarCodigoEstabelecimento(string codigoEstabelecimento)
        {
            _codigoEstabelecimento = codigoEstabelecimento;
            return this;
        }

        public virtual AdministradoraCartao Criar()
        {
            return new AdministradoraCartao(_redes, _serialPos, _codigoEstabelecimento);
        }
    }
}
