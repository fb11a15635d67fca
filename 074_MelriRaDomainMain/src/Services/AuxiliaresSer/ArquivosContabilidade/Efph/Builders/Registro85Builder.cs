/*
 * Builds one Registro85 record per nozzle of a fuel pump, stamping each with the nozzle number,
 * its product's internal code and a tank number. Callers start at Criar, set both values, then
 * call CriarRegistros85.
 */
using System.Collections.Generic;
using System.Linq;
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
    public class Registro85Builder
    {
        public virtual int NumeroTanque { get; protected set; }
        public virtual Bomba Bomba { get; protected set; }

        private Registro85Builder() { }
        private Registro85Builder(int numerotanque, Bomba bomba)
        {
            this.NumeroTanque = numerotanque;
            this.Bomba = bomba;
        }
        /// <summary>
        /// The Com methods assign to this instance before calling this, so the receiver changes too
        /// and the returned copy is a snapshot.
        /// </summary>
        protected virtual Registro85Builder Build()
        {
            return new Registro85Builder(this.NumeroTanque, this.Bomba);
        }
        public static Registro85Builder Criar()
        {
            return new Registro85Builder();
        }
        public virtual Registro85Builder ComNumeroTanque(int numerotanque)
        {
            this.NumeroTanque = numerotanque;
            return this.Build();
        }
        public virtual Registro85Builder ComBomba(Bomba bomba)
        {
            this.Bomba = bomba;
            return this.Build();
        }
        /// <summary>
        /// Bomba must be set first, since Bicos is read immediately. Records are built, and
        /// NumeroTanque read, only when the result is enumerated.
        /// </summary>
        public virtual IEnumerable<Registro85> CriarRegistros85()
        {
            return this.Bomba.Bicos
                .Select(a => Registro85.Criar()
                .ComNumeroBico(a.Numero)
                .ComCodigoProduto(a.ProdutoEmpresa.ProdutoServico.CodigoInterno)
                .ComNumeroTanque(this.NumeroTanque));
        }
    }
}
