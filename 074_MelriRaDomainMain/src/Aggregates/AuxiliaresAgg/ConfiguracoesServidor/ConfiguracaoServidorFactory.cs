/*
 * Collects a company id and six configuration groups through chainable setters, then builds a
 * ConfiguracaoServidor from them in Criar. The setters may run in any order, and each overwrites
 * its field. Criar passes every field to the checked constructor, so any group left unset or of
 * the wrong type fails there.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor
{
    public class ConfiguracaoServidorFactory : FactoryEntityBase<ConfiguracaoServidorFactory>
    {
        private NFe _nFe;
        private Geral _geral;
        private Revenda _revenda;
        private Backup _backup;
        private Catraca _catraca;
        private RotinaAutomatizada _rotinaAutomatizada;

        private ObjectId _empresaReferencia;

        public virtual ConfiguracaoServidorFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            // If the string does not parse, ObjectId.TryParse leaves the field at
            // default(ObjectId). The constructor's HelperObjectId.IsDefaultOrEmpty check then
            // tests that value when Criar runs.
            ObjectId.TryParse(empresaReferencia, out _empresaReferencia);

            return this;
        }

        public virtual ConfiguracaoServidorFactory SetarNFe(GrupoConfiguracaoServidor nFe)
        {
            // The as cast yields null when the argument is a different group subtype; passing a
            // Geral here stores null, and Criar then fails the NFe not-null assertion.
            _nFe = nFe as NFe;

            return this;
        }

        public virtual ConfiguracaoServidorFactory SetarGeral(GrupoConfiguracaoServidor geral)
        {
            _geral = geral as Geral;

            return this;
        }

        public virtual ConfiguracaoServidorFactory SetarRevenda(GrupoConfiguracaoServidor revenda)
        {
            _revenda = revenda as Revenda;

            return this;
        }

        public virtual ConfiguracaoServidorFactory SetarBackup(GrupoConfiguracaoServidor backup)
        {
            _backup = backup as Backup;

            return this;
        }

        public virtual ConfiguracaoServidorFactory SetarCatraca(GrupoConfiguracaoServidor catraca)
        {
            _catraca = catraca as Catraca;

            return this;
        }

        public virtual ConfiguracaoServidorFactory SetarRotinaAutomatizada(GrupoConfiguracaoServidor rotinaAutomatizada)
        {
            _rotinaAutomatizada = rotinaAutomatizada as RotinaAutomatizada;

            return this;
        }

        public virtual ConfiguracaoServidor Criar()
        {
            // The Id inherited from the base factory becomes the entity id, and the constructor
            // applies all argument checks at this point.
            return new ConfiguracaoServidor(_empresaReferencia, _nFe, _geral, _revenda, _backup, _catraca, _rotinaAutomatizada, Id);
        }
    }
}
