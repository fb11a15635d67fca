/*
 * Holds the road-transport modal data of an electronic fiscal manifest behind the IModal
 * interface, built in two stages. Criar returns an empty, unvalidated instance, the Com… methods
 * set one property each on that same instance and return it so calls chain, and Build passes the
 * accumulated values to the full constructor, which checks that Rntrc and Veiculo are not null.
 * Collections are assigned by reference at every step, so the builder and the built instance share
 * the same sequence objects. AdicionarCondutor is the only behaviour, and it forwards drivers to
 * the traction vehicle.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Enum.ManifestosDocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal
{
    public class Rodoviario : IModal
    {
        #region Construtores

        /// <summary>
        /// Used only by Criar; it runs no checks, so a builder instance may hold null or default
        /// values until Build is called.
        /// </summary>
        private Rodoviario()
        {
        }

        /// <summary>
        /// Reached only through Build, so each value here is whatever the fluent methods left on
        /// the builder; the three booleans and the three counts default to false and 0 if their
        /// setters were never called.
        /// </summary>
        private Rodoviario(
            string rntrc,
            IEnumerable<ContaFrete> contasFrete,
            IEnumerable<ValePedagio> valesPedagio,
            IEnumerable<Contratante> contratantesNt2020001,
            VeiculoTracao veiculo,
            IEnumerable<Reboque> reboques,
            IEnumerable<string> lacres,
            TipoOperacao tipoOperacao,
            System.DateTime dataFimViagem,
            string destinatarioDocumento,
            int numeroEixosVeiculoTracao,
            int numeroEixosReboque,
            int distanciaPercorridaKm,
            bool indicadorOperacaoTransporteAltoDesempenho,
            bool retornoVazio,
            bool composicaoVeicular)
        {
            // Only Rntrc and Veiculo are checked for null here; the message is filled with the
            // property name and the runtime class name, e.g. "Rntrc" and "Rodoviario".
            AssertionConcern.AssertArgumentNotNull(rntrc, string.Format(Messages.exception_NaoPodeSerNulo, "Rntrc", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(veiculo, string.Format(Messages.exception_NaoPodeSerNulo, "Veiculo", GetType().Name));

            Rntrc = rntrc;
            ContasFrete = contasFrete;
            ValesPedagio = valesPedagio;
            ContratantesNT2020001 = contratantesNt2020001;
            Veiculo = veiculo;
            Reboques = reboques;
            Lacres = lacres;
            // The obsolete string list is always cleared on construction, so contracting parties
            // reach a built instance only through ContratantesNT2020001.
            Contratantes = null;
            TipoOperacao = tipoOperacao;
            DataFimViagem = dataFimViagem;
            DestinatarioDocumento = destinatarioDocumento;
            NumeroEixosVeiculoTracao = numeroEixosVeiculoTracao;
            NumeroEixosReboque = numeroEixosReboque;
            DistanciaPercorridaKm = distanciaPercorridaKm;
            IndicadorOperacaoTransporteAltoDesempenho = indicadorOperacaoTransporteAltoDesempenho;
            RetornoVazio = retornoVazio;
            ComposicaoVeicular = composicaoVeicular;
        }

        #endregion

        #region Propriedades

        public virtual string Rntrc { get; protected set; }
        public virtual IEnumerable<ContaFrete> ContasFrete { get; protected set; }
        public virtual IEnumerable<ValePedagio> ValesPedagio { get; protected set; }
        /// <summary>
        /// Set only by ComCategoriaCombinacaoVeicular; it has no constructor parameter.
        /// </summary>
        public virtual CategoriaCombinacaoVeicular CategoriaCombinacaoVeicular { get; protected set; }
        /// <summary>
        /// No fluent method writes this property, and the full constructor sets it to null.
        /// </summary>
        [System.Obsolete]
        public virtual IEnumerable<string> Contratantes { get; protected set; }

        public virtual IEnumerable<Contratante> ContratantesNT2020001 { get; protected set; }

        public virtual VeiculoTracao Veiculo { get; protected set; }
        public virtual IEnumerable<Reboque> Reboques { get; protected set; }
        public virtual IEnumerable<string> Lacres { get; protected set; }
        public virtual TipoOperacao TipoOperacao { get; protected set; }
        public virtual System.DateTime DataFimViagem { get; protected set; }
        public virtual string DestinatarioDocumento { get; protected set; }
        public virtual int NumeroEixosVeiculoTracao { get; protected set; }
        public virtual int NumeroEixosReboque { get; protected set; }
        public virtual int DistanciaPercorridaKm { get; protected set; }
        public virtual bool IndicadorOperacaoTransporteAltoDesempenho { get; protected set; }
        public virtual bool RetornoVazio { get; protected set; }
        public virtual bool ComposicaoVeicular { get; protected set; }

        #endregion

        #region Métodos de Criação

        /// <summary>
        /// Entry point of the fluent chain, e.g.
        /// Rodoviario.Criar().ComRntrc(r).ComVeiculo(v).Build().
        /// </summary>
        public static Rodoviario Criar()
        {
            return new Rodoviario();
        }

        #endregion

        #region Criação Fluente

        /// <summary>
        /// Like every Com… method, it overwrites the property without validation and returns the
        /// same instance, so calling it twice keeps the last value.
        /// </summary>
        public virtual Rodoviario ComRntrc(string rntrc)
        {
            Rntrc = rntrc;

            return this;
        }

        public virtual Rodoviario ComContasFrete(IEnumerable<ContaFrete> contasfrete)
        {
            ContasFrete = contasfrete;

            return this;
        }

        public virtual Rodoviario ComValesPedagio(IEnumerable<ValePedagio> valespedagio)
        {
            ValesPedagio = valespedagio;

            return this;
        }

        /// <summary>
        /// Writes ContratantesNT2020001, not the obsolete Contratantes property.
        /// </summary>
        public virtual Rodoviario ComContratantes(IEnumerable<Contratante> contratantes)
        {
            ContratantesNT2020001 = contratantes;

            return this;
        }

        /// <summary>
        /// A null vehicle is accepted here; it is rejected only later, when Build calls the full
        /// constructor.
        /// </summary>
        public virtual Rodoviario ComVeiculo(VeiculoTracao veiculo)
        {
            Veiculo = veiculo;

            return this;
        }

        public virtual Rodoviario ComReboques(IEnumerable<Reboque> reboques)
        {
            Reboques = reboques;

            return this;
        }

        /// <summary>
        /// The sequence is stored as given, so later changes to a mutable collection passed in are
        /// visible through this property.
        /// </summary>
        public virtual Rodoviario ComLacres(IEnumerable<string> lacres)
        {
            Lacres = lacres;

            return this;
        }

        public virtual Rodoviario ComCategoriaCombinacaoVeicular(CategoriaCombinacaoVeicular categoriaCombinacaoVeicular)
        {
            CategoriaCombinacaoVeicular = categoriaCombinacaoVeicular;

            return this;
        }

        public virtual Rodoviario ComTipoOperacao(TipoOperacao tipoOperacao)
        {
            TipoOperacao = tipoOperacao;

            return this;
        }

        public virtual Rodoviario ComDataFimViagem(System.DateTime dataFimViagem)
        {
            DataFimViagem = dataFimViagem;

            return this;
        }

        public virtual Rodoviario ComDestinatarioDocumento(string destinatarioDocumento)
        {
            DestinatarioDocumento = destinatarioDocumento;

            return this;
        }

        public virtual Rodoviario ComNumeroEixosVeiculoTracao(int numeroEixosVeiculoTracao)
        {
            NumeroEixosVeiculoTracao = numeroEixosVeiculoTracao;

            return this;
        }

        public virtual Rodoviario ComNumeroEixosReboque(int numeroEixosReboque)
        {
            NumeroEixosReboque = numeroEixosReboque;

            return this;
        }

        public virtual Rodoviario ComDistanciaPercorridaKm(int distanciaPercorridaKm)
        {
            DistanciaPercorridaKm = distanciaPercorridaKm;

            return this;
        }

        public virtual Rodoviario ComIndicadorOperacaoTransporteAltoDesempenho(bool indicadorOperacaoTransporteAltoDesempenho)
        {
            IndicadorOperacaoTransporteAltoDesempenho = indicadorOperacaoTransporteAltoDesempenho;

            return (Rodoviario)this;
        }

        public virtual Rodoviario ComRetornoVazio(bool retornoVazio)
        {
            RetornoVazio = retornoVazio;

            return (Rodoviario)this;
        }

        public virtual Rodoviario ComComposicaoVeicular(bool composicaoVeicular)
        {
            ComposicaoVeicular = composicaoVeicular;

            return (Rodoviario)this;
        }

        /// <summary>
        /// Creates a second, validated instance from the builder's current values; the builder
        /// itself stays usable and can be changed and built again.
        /// </summary>
        public virtual Rodoviario Build()
        {
            return new Rodoviario(
                Rntrc,
                ContasFrete,
                ValesPedagio,
                ContratantesNT2020001,
                Veiculo,
                Reboques,
                Lacres,
                TipoOperacao,
                DataFimViagem,
                DestinatarioDocumento,
                NumeroEixosVeiculoTracao,
                NumeroEixosReboque,
                DistanciaPercorridaKm,
                IndicadorOperacaoTransporteAltoDesempenho,
                RetornoVazio,
                ComposicaoVeicular);
        }
        #endregion

        #region Métodos de Comportamento

        /// <summary>
        /// Adds the driver to the traction vehicle; if Veiculo is null, which can happen only on an
        /// unbuilt builder instance, the call does nothing and raises no error.
        /// </summary>
        public virtual void AdicionarCondutor(Condutor condutor)
        {
            if (this.Veiculo == null)
                return;

            this.Veiculo.AdicionarCondutor(condutor);
        }

        #endregion
    }
}
