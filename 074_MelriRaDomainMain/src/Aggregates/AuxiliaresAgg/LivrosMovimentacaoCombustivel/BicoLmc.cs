/*
 * Builds one nozzle's line of a fuel movement sheet: its EncerranteInicial and EncerranteFinal,
 * its VolumeVendido and VolumeAfericoes, and its price. The main constructor copies the tank and
 * nozzle data, then works out these values from the nozzle's RegistroAbastecimento records. If the
 * nozzle has no records, both readings carry forward from the previous sheet. The public Atualizar
 * instead copies four values from a matching BicoLmc in another list, such as ones built by the
 * string-based constructor.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel
{
    public class BicoLmc
    {
        /// <summary>
        /// Previous sheet. It is read only when the nozzle has no records, to carry its
        /// EncerranteFinal forward.
        /// </summary>
        private readonly Folha _folhaAnterior;

        #region Constructors

        public BicoLmc()
        {
        }

        public BicoLmc(Bico bico, IEnumerable<RegistroAbastecimento> abastecimentos, Tanque tanque, Folha folhaAnterior)
        {
            _folhaAnterior = folhaAnterior;
            NumeroTanque = tanque.Numero;
            BicoReferencia = bico.Id;
            Numero = bico.Numero;
            // The price table is set on the product before PrecoVendaVigente is read. That price
            // stays only when no records match, because Atualizar otherwise overwrites it with the
            // latest record's price.
            bico.ProdutoEmpresa.SetarTabelaPreco(bico.TabelaPrecoReferencia);
            PrecoUnitario = bico.ProdutoEmpresa.Preco.PrecoVendaVigente;
            // This must run after _folhaAnterior and BicoReferencia are set, because the private
            // Atualizar filters by BicoReferencia and falls back on _folhaAnterior.
            Atualizar(abastecimentos);
        }

        /// <summary>
        /// ObjectId.Parse throws if the string is not a valid ObjectId. PrecoUnitario stays zero
        /// here, so ValorVolumeVendasEfph is zero for such an instance.
        /// </summary>
        public BicoLmc(string bicoReferencia, decimal encerranteInicial, decimal encerranteFinal, decimal volumeVendido, decimal volumeAfericoes)
        {
            BicoReferencia = ObjectId.Parse(bicoReferencia);
            EncerranteInicial = encerranteInicial;
            EncerranteFinal = encerranteFinal;
            VolumeVendido = volumeVendido;
            VolumeAfericoes = volumeAfericoes;
        }

        #endregion

        #region Properties

        #region Persistent

        public virtual int NumeroTanque { get; protected set; }

        public virtual ObjectId BicoReferencia { get; protected set; }

        public virtual int Numero { get; protected set; }

        public virtual decimal PrecoUnitario { get; protected set; }

        public virtual decimal EncerranteInicial { get; protected set; }

        public virtual decimal EncerranteFinal { get; protected set; }

        public virtual decimal VolumeAfericoes { get; protected set; }

        public virtual decimal VolumeVendido { get; protected set; }

        /// <summary>
        /// This is set only by the private Atualizar when records exist; otherwise it stays zero.
        /// </summary>
        public virtual decimal ValorVolumeVendas { get; private set; }

        #endregion

        #region Transient

        public virtual decimal ValorVolumeVendasEfph
        {
            // For example, 100 litres at 5.50 gives 550. This can differ from ValorVolumeVendas,
            // which sums each record's ValorTotal instead.
            get { return VolumeVendido * PrecoUnitario; }
        }

        #endregion

        #endregion

        public virtual void Atualizar(IEnumerable<BicoLmc> bicos)
        {
            // If several entries share the reference, the first one wins. If none matches, nothing
            // changes. PrecoUnitario and ValorVolumeVendas are never copied.
            var bicoLmc = bicos.FirstOrDefault(x => x.BicoReferencia == BicoReferencia);

            if (HelperObject.IsNull(bicoLmc))
                return;

            EncerranteInicial = bicoLmc.EncerranteInicial;
            EncerranteFinal = bicoLmc.EncerranteFinal;
            VolumeAfericoes = bicoLmc.VolumeAfericoes;
            VolumeVendido = bicoLmc.VolumeVendido;
        }

        private void Atualizar(IEnumerable<RegistroAbastecimento> abastecimentos)
        {
            // IdBico is a string, so it is compared with the ObjectId's text form. Ordering by
            // DataInclusao makes the first and last records the earliest and latest.
            var abastecimentosBico = abastecimentos.Where(l => l.Abastecimento.IdBico.Equals(BicoReferencia.ToString())).OrderBy(x => x.DataInclusao).ToListEmptyWhenNull();

            if (!abastecimentosBico.Any())
            {
                // Both readings take the previous sheet's EncerranteFinal; for example, 1500 gives
                // 1500 and 1500. They fall back to zero if there is no previous sheet or no
                // matching nozzle in it. The volumes stay zero.
                EncerranteInicial = _folhaAnterior?.Bicos?.FirstOrDefault(x => x.BicoReferencia == BicoReferencia)?.EncerranteFinal ?? HelperNumeric.ZeroDecimal;
                EncerranteFinal = _folhaAnterior?.Bicos?.FirstOrDefault(x => x.BicoReferencia == BicoReferencia)?.EncerranteFinal ?? HelperNumeric.ZeroDecimal;
                return;
            }

            EncerranteInicial = abastecimentosBico.FirstOrDefault()?.Abastecimento.EncerranteInicial ?? HelperNumeric.ZeroDecimal;
            EncerranteFinal = abastecimentosBico.LastOrDefault()?.Abastecimento.EncerranteFinal ?? HelperNumeric.ZeroDecimal;
            VolumeAfericoes = abastecimentosBico.Where(x => x.RegistroC2.StatusDoAbastecimento == StatusDoAbastecimento.AbastecimentoNormalAfericao).Sum(x => x.Abastecimento.Litros);
            // Sales exclude both the calibration status counted above and the AbastecimentoAnulado
            // status.
            VolumeVendido = abastecimentosBico.Where(x => x.RegistroC2.StatusDoAbastecimento != StatusDoAbastecimento.AbastecimentoNormalAfericao &&
                                                          x.RegistroC2.StatusDoAbastecimento != StatusDoAbastecimento.AbastecimentoAnulado).Sum(x => x.Abastecimento.Litros);
            // The unit price comes from the most recent record.
            PrecoUnitario = abastecimentosBico.LastOrDefault().PrecoUnitario;
            ValorVolumeVendas = abastecimentosBico.Where(x => x.RegistroC2.StatusDoAbastecimento != StatusDoAbastecimento.AbastecimentoNormalAfericao &&
                                                          x.RegistroC2.StatusDoAbastecimento != StatusDoAbastecimento.AbastecimentoAnulado).Sum(x => x.Abastecimento.ValorTotal);
        }
    }
}
