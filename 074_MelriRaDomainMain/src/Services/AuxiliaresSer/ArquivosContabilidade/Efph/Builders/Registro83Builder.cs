/*
 * Turns a set of tanks into one Registro83 per pump and hands that list to the file being built by
 * ArquivoEfphBuilder. Callers start with Criar, pass tanks through ComTanques, then call
 * CriarRegistros83 on the builder it returns. Each pump's seal records come from
 * Registro84Builder, and its Registro85 list comes from Registro85Builder, which also gets the
 * owning tank's number.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro83Builder
    {
        #region Constructor

        private Registro83Builder()
        {
        }

        private Registro83Builder(IEnumerable<Tanque> tanques)
        {
            Tanques = tanques;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copies the current Tanques into a new builder, so ComTanques returns a new object while
        /// the instance it was called on keeps the tanks too.
        /// </summary>
        protected virtual Registro83Builder Build()
        {
            return new Registro83Builder(Tanques);
        }

        #endregion

        #region Behaviors

        public static Registro83Builder Criar()
        {
            return new Registro83Builder();
        }

        public virtual Registro83Builder ComTanques(IEnumerable<Tanque> tanques)
        {
            Tanques = tanques;

            return Build();
        }

        #endregion

        #region Properties

        public virtual IEnumerable<Tanque> Tanques { get; protected set; }

        #endregion

        #region Services

        public virtual void CriarRegistros83()
        {
            var registros83 = new List<Registro83>();

            // A null or empty tank set adds nothing to the file, because ComRegistros83 is reached
            // only when there is at least one tank.
            if (!HelperObject.IsNull(Tanques))
            {
                #region Section 83

                if (Tanques.Any())
                {
                    foreach (var tanque in Tanques)
                    {
                        // Each pump yields one record. For example, two tanks with two and three
                        // pumps give five Registro83 entries, each with its pump's seals and
                        // Registro85 records built from its own tank's number.
                        registros83.AddRange(tanque.Bombas.Select(bomba => 
                            Registro83.Criar()
                                .ComNumeroSerieBomba(bomba.NumeroSerie)
                                .ComNomeFabricante(bomba.Fabricante.Nome)
                                .ComModeloBomba(bomba.Modelo)
                                .ComIdentificadorMedicao(bomba.TipoMedicao)
                                .ComRegistros84(Registro84Builder.Criar()
                                    .ComBomba(bomba)
                                    .CriarRegistros84())
                                .ComRegistros85(Registro85Builder.Criar()
                                    .ComNumeroTanque(tanque.Numero)
                                    .ComBomba(bomba)
                                    .CriarRegistros85())));
                    }

                    // The list is passed once, after every tank has been walked.
                    ArquivoEfphBuilder.GetInstance().Arquivo().ComRegistros83(registros83);
                }

                #endregion
            }
        }

        #endregion
    }
}
