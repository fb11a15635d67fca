/*
 * Builds a per-tank snapshot for a fuel movement book. The main constructor copies identity and
 * capacity from a tank and takes opening and closing volumes from the first matching volume
 * record, using zero when there is none. It also collects the quantity each incoming movement
 * delivered into that tank. The string-based constructor sets only the reference and volumes.
 * Atualizar later overwrites the volumes from a matching snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel
{
    public class TanqueLmc
    {
        public TanqueLmc(Tanque tanque, IEnumerable<TanqueVolume> volumes, IEnumerable<Movimentacao> movimentacoesEntrada)
        {
            TanqueReferencia = tanque.Id;
            Descricao = tanque.Descricao;
            Numero = tanque.Numero;

            // Only the first volume record for this tank counts, and any later duplicates are
            // ignored.
            var volume = volumes.FirstOrDefault(x => x.TanqueReferencia.Equals(tanque.Id));
            VolumeInicial = volume?.Volume ?? 0;
            VolumeFinal = volume?.VolumeFinal ?? 0;

            var volumesRecebidos = new List<VolumeRecebido>();

            foreach (var movimentacao in movimentacoesEntrada)
            {
                // Items flagged NaoEfetivar are skipped, so they never add to the received volume.
                var itensCombustiveis = movimentacao.Itens.OfType<IItemDocumentoFiscalEntradaCombustivel>().Where(x => !x.NaoEfetivar);

                foreach (var itemCombustivel in itensCombustiveis)
                {
                    foreach (var tanqueCombustivel in itemCombustivel.TanquesCombustivel)
                    {
                        // An item can split its quantity across several tanks, and only this
                        // tank's share is recorded with the movement number. For example, 5000
                        // split as 3000 and 2000 records 3000 here.
                        if (tanqueCombustivel.TanqueReferencia.Equals(tanque.Id))
                        {
                            volumesRecebidos.Add(new VolumeRecebido(movimentacao.Numero, tanqueCombustivel.Quantidade));
                        }
                    }
                }
            }

            VolumesRecebidos = volumesRecebidos;
            CapacidadeNominal = tanque.CapacidadeNominal;
        }

        public TanqueLmc(string tanqueReferencia, decimal volumeInicial, decimal volumeFinal)
        {
            // ObjectId.Parse throws if the string is not a valid ObjectId.
            TanqueReferencia = ObjectId.Parse(tanqueReferencia);
            VolumeInicial = volumeInicial;
            VolumeFinal = volumeFinal;
        }

        public TanqueLmc()
        {
        }

        public virtual void Atualizar(IEnumerable<TanqueLmc> tanques)
        {
            // The match is by tank id, and when nothing matches the current volumes stay as they
            // are.
            var tanque = tanques.FirstOrDefault(a => a.TanqueReferencia == TanqueReferencia);

            if (HelperObject.IsNull(tanque))
            {
                return;
            }

            VolumeInicial = tanque.VolumeInicial;
            VolumeFinal = tanque.VolumeFinal;
        }

        public virtual ObjectId TanqueReferencia { get; protected set; }

        public virtual string Descricao { get; protected set; }

        public virtual int Numero { get; protected set; }

        public virtual decimal VolumeInicial { get; protected set; }

        public virtual decimal VolumeFinal { get; protected set; }

        public virtual IEnumerable<VolumeRecebido> VolumesRecebidos { get; protected set; }

        public virtual decimal CapacidadeNominal { get; protected set; }

        /// <summary>
        /// Sums every recorded receipt and gives zero when the list is empty.
        /// </summary>
        public virtual decimal VolumeRecebido => VolumesRecebidos.Sum(x => x.Volume);

        /// <summary>
        /// Adds receipts to the opening volume without subtracting outflow, so 1000 plus 3000 gives
        /// 4000.
        /// </summary>
        public virtual decimal VolumeDisponivel => VolumeInicial + VolumeRecebido;
    }
}
