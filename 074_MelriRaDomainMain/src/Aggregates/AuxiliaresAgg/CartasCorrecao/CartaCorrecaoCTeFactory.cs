/*
 * Collects the constructor arguments for a CartaCorrecaoCTe through chained Setar and Adicionar
 * calls, each returning the same factory, and builds the entity in Criar. Ativo, Versao and Id
 * come from FactoryEntityBase. Any value never set reaches the constructor as its type default
 * (null, 0, false or the default ObjectId), and the constructor then validates it.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CartasCorrecao
{
    public class CartaCorrecaoCTeFactory : FactoryEntityBase<CartaCorrecaoCTeFactory>
    {
        private string FChaveAcessoCTe;
        private string FCnpj;
        private int FCodigoIbgeUf;
        private ObjectId FIdCte;
        private string FNomeUsuario;
        private int FSequencia;
        private bool FIsCteOs;
        private IEnumerable<CorrecaoCTe> FCorrecoes;

        public virtual CartaCorrecaoCTeFactory SetarNomeUsuario(string nomeUsuario)
        {
            FNomeUsuario = nomeUsuario;
            return this;
        }

        public virtual CartaCorrecaoCTeFactory SetarSequencia(int sequencia)
        {
            FSequencia = sequencia;
            return this;
        }

        public virtual CartaCorrecaoCTeFactory SetarCTeReferencia(string cteReferencia)
        {
            // The string is converted by HelperObjectId.TryParseReferencia, and the result is
            // stored as the CTe reference id.
            FIdCte = HelperObjectId.TryParseReferencia(cteReferencia);
            return this;
        }

        public virtual CartaCorrecaoCTeFactory SetarCnpj(string cnpj)
        {
            FCnpj = cnpj;
            return this;
        }

        public virtual CartaCorrecaoCTeFactory SetarCodigoIbgeUf(int codigoIbgeUf)
        {
            FCodigoIbgeUf = codigoIbgeUf;
            return this;
        }

        public virtual CartaCorrecaoCTeFactory SetarChaveAcessoCTe(string chaveAcesso)
        {
            FChaveAcessoCTe = chaveAcesso;
            return this;
        }

        public virtual CartaCorrecaoCTeFactory AdicionarCorrecoes(IEnumerable<CorrecaoCTe> correcoes)
        {
            // Replaces any earlier list rather than appending to it; null becomes an empty list,
            // which the entity constructor then rejects because at least one correction is
            // required.
            FCorrecoes = correcoes.ToListEmptyWhenNull();
            return this;
        }

        public virtual CartaCorrecaoCTeFactory SetarIsCteOs(bool isCteOs)
        {
            FIsCteOs = isCteOs;
            return this;
        }

        public virtual CartaCorrecaoCTe Criar()
        {
            // Each call builds a new entity from the current field values, so the factory can be
            // adjusted and reused.
            return new CartaCorrecaoCTe(FCnpj, FCodigoIbgeUf, FCorrecoes, FSequencia, FIdCte, FChaveAcessoCTe, FIsCteOs, FNomeUsuario, Ativo, Versao, Id);
        }
    }
}
