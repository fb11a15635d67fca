/*
 * Maps each Ecf to a Registro0300 and adds the list to the archive from
 * ArquivoDominioBuilder.GetInstance().GetArquivo(). Use Criar, then ComEcfs, then
 * CriarRegistro0300 on the builder ComEcfs returns, which carries the same Ecf sequence.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Services.AuxiliaresSer.Comum;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro0300Builder
    {
        private Registro0300Builder()
        {

        }

        private Registro0300Builder(IEnumerable<Ecf> ecfs)
        {
            this.Ecfs = ecfs;
        }

        protected virtual Registro0300Builder Build()
        {
            return new Registro0300Builder(this.Ecfs);
        }
        
        /// <summary>
        /// Este método inicia a criação da classe
        /// </summary>
        public static Registro0300Builder Criar()
        {
            return new Registro0300Builder();
        }

        public virtual Registro0300Builder ComEcfs(IEnumerable<Ecf> ecfs)
        {
            // This is set before Build because Build constructs the new builder from this
            // property.
            this.Ecfs = ecfs;
            return this.Build();
        }

        public virtual IEnumerable<Ecf> Ecfs { get; protected set; }

        public virtual void CriarRegistro0300()
        {
            // The serial number comes from NumeroFabricacao and the description from
            // HelperEnum.RetornarDescricao on Modelo. Ecfs must be set or Select throws, and an
            // empty sequence gives an empty list.
            List<Registro0300> indicadoresFiliais = this.Ecfs.Select(ecf =>
                Registro0300.Criar().ComNumeroSerie(ecf.NumeroFabricacao)
                    .ComDescricao(HelperEnum.RetornarDescricao(ecf.Modelo))).ToList();
            ArquivoDominioBuilder.GetInstance().GetArquivo()
                .ComRegistro0300(indicadoresFiliais);
        }
    }
}
