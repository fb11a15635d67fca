/*
 * Builds one Registro84 per seal of a single pump, carrying the seal's number and application
 * date. Call Criar, then ComBomba, then CriarRegistros84 on the builder that ComBomba returns.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro84Builder
    {
        #region Constructor

        private Registro84Builder()
        {
        }

        private Registro84Builder(Bomba bomba)
        {
            Bomba = bomba;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a new builder holding the same pump, so ComBomba's result is a separate object.
        /// </summary>
        protected virtual Registro84Builder Build()
        {
            return new Registro84Builder(Bomba);
        }

        #endregion

        #region Behaviors

        public static Registro84Builder Criar()
        {
            return new Registro84Builder();
        }

        public virtual Registro84Builder ComBomba(Bomba bomba)
        {
            Bomba = bomba;

            return Build();
        }

        #endregion

        #region Properties

        public virtual Bomba Bomba { get; protected set; }

        #endregion

        #region Services

        public virtual IEnumerable<Registro84> CriarRegistros84()
        {
            #region Section 84

            // Bomba.Lacres is read when this is called, but the records are made lazily. Each
            // enumeration creates new Registro84 objects, so a pump with three seals gives three
            // records per pass.
            return Bomba.Lacres.Select(lacre => Registro84.Criar().ComNumeroLacreAssociado(lacre.Numero).ComDataAplicacaoLacre(lacre.DataAplicacao));

            #endregion
        }

        #endregion
    }
}
